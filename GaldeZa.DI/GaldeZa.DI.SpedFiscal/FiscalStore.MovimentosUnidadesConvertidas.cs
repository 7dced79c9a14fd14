/*
 * Builds the per-establishment data that SPED Fiscal generation reads: converted units per item,
 * resale goods inside product structures, accountants, Z reductions and the movement-related
 * record sets. Most loaders run a repository or TableQuery lookup filtered by establishment code
 * and the DataInicio–DataFinal period, then store the result in a property of this partial class.
 * LoadMovimentos fixes the order of the movement-dependent loaders, because the
 * referenced-document steps filter the Movimentos list. Conversion and structure results depend on
 * Movimentos, ItemsDoBlocoK and SAP product lookups being in place beforehand. Progress is written
 * to the log and the progress reporter through LogMemory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Obberel.DI;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Correcoes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Entidades.ComunicacaoSefaz.Homologacao;
using GaldeZa.DI.EnquadramentoLegal;
using GaldeZa.DI.GNRE;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.ImpressoraFiscal;
using GaldeZa.DI.ImpressoraFiscal.Vendas;
using GaldeZa.DI.ModeloDocumentoFiscal;
using GaldeZa.DI.NFEntrada;
using GaldeZa.DI.Produtos;
using GaldeZa.DI.Produtos.Inventarios;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Blocks;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedCFOP;
using GaldeZa.DI.SpedFiscal.Bloco0;
using GaldeZa.DI.SpedFiscal.Bloco9;
using GaldeZa.DI.SpedFiscal.Utils;
using GaldeZa.DI.SpedOficina;
using GaldeZa.DI.TaxVencimento;
using GaldeZa.DI.Veiculos;
using GaldeZa.DI.Vendedores;
using GaldeZa.DI.Veterinaria;
using GaldeZa.Dominio.Sbo;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Dominio.Sbo.EmissaoDocumentos;
using GaldeZa.Dominio.Sbo.Produtos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal
{
    public partial class FiscalStore : IFiscalStore
    {

        /// <summary>
        /// Fills UnidadesConvertidasPorItem with each item code mapped to its distinct unit and
        /// conversion-factor pairs, taken from the movements that pass DeveGerarUnidadeConvertida.
        /// </summary>
        private void LoadUnidadesConvertidas()
        {
            LogMemory($"Inicio do Carregamento das Unidades Convertidas");
            // The dictionary is replaced before the early return, so callers get an empty map
            // rather than a stale or null one when there are no movements or Block K items.
            UnidadesConvertidasPorItem = new Dictionary<string, List<UnidadeConvertida>>();

            if (Movimentos == null || ItemsDoBlocoK == null || !ItemsDoBlocoK.Any())
            {
                LogMemory($"Fim do Carregamento das Unidades Convertidas. Total de itens: 0");
                return;
            }

            // Items with an empty code are dropped, and when a code repeats only the first item is
            // kept, so the later lookup by code cannot fail on duplicate keys.
            var itensPorCodigo = ItemsDoBlocoK
                .Where(item => !string.IsNullOrEmpty(item.Codigo))
                .GroupBy(item => item.Codigo)
                .ToDictionary(grupo => grupo.Key, grupo => grupo.First());

            // Entries issued by third parties are always checked; outgoing documents are added
            // only when the C177 record is enabled.
            var movimentosParaVerificar = Movimentos
                .SomenteEntradas().EmisaoTerceiros().ToList();

            if (RegistroC177)
            {
                movimentosParaVerificar
                    .AddRange(
                        Movimentos
                            .SomenteSaidas()
                            .SomenteSituacoes(Registro0220.SituacaoDocumentosRegulares)
                            .SomenteModelos(Registro0220.ModelosC177ComplementoItem)
                            .SomenteComCodigoInfAdicional().ToList());
            }

            // Example: item A moved twice as CX with factor 12 and once as UN with factor 0 yields
            // A → [CX/12, UN/1]; a zero factor is stored as 1 so it can be used as a multiplier.
            UnidadesConvertidasPorItem = movimentosParaVerificar
                .Where(movimento => DeveGerarUnidadeConvertida(movimento, itensPorCodigo))
                .GroupBy(movimento => movimento.Item)
                .ToDictionary(grupoItem => grupoItem.Key,
                    grupoItem => grupoItem.GroupBy(movimento => new
                        {
                            UnidadeMovimento = movimento.UnitMsr,
                            FatorConversao = movimento.NumPerMsr
                        })
                        .Select(grupoUnidade => new UnidadeConvertida
                        {
                            CodigoItem = grupoItem.Key,
                            Unidade = grupoUnidade.Key.UnidadeMovimento,
                            FatorConversao = grupoUnidade.Key.FatorConversao == 0
                                ? 1
                                : grupoUnidade.Key.FatorConversao
                        })
                        .ToList());

            LogMemory($"Fim do Carregamento das Unidades Convertidas. Total de itens: {UnidadesConvertidasPorItem.Count}");
        }

        /// <summary>
        /// Returns false for a null movement, one with no item code, or an item absent from the
        /// Block K map. Otherwise returns true when quantity and inventory quantity differ (for
        /// example 2 boxes against 24 units) or when the item's unit differs from the movement's
        /// unit.
        /// </summary>
        private bool DeveGerarUnidadeConvertida(Movimento movimento, Dictionary<string, Item> itensPorCodigo)
        {
            if (movimento == null || string.IsNullOrEmpty(movimento.Item))
            {
                return false;
            }

            if (!itensPorCodigo.TryGetValue(movimento.Item, out var item))
            {
                return false;
            }

            return movimento.Qtd != movimento.InvQty || item.Unidade != movimento.UnitMsr;
        }

        private List<ItemComercializadoEstrutura> ObterItensEstruturadosComMercadoriaParaRevenda(List<Item> itensComMovimentacao, List<Item> todosOsItens)
        {
            LogMemory($"Inicio - ObterItensEstruturadosComMercadoriaParaRevenda");
            var itensEstruturadosComercializados = new List<ItemComercializadoEstrutura>();
            IEmpresaDoSap empresaDoSap = new EmpresaDoSap { CompanyDb = Entidade.CompanyDb };

            var itensParaAnalisar = itensComMovimentacao.Where(x => x.TreeType != "N").ToList();

            LogMemory($"Quantidade [{itensParaAnalisar.Count}]");

            foreach (var itemPai in itensParaAnalisar)
            {
                var quantidadesEstruturas = new Dictionary<string, decimal>();
                List<ProdutoDeEstruturaDoSap> itensDeEstrutura = ObterProdutosDeEstruturaDoSap(empresaDoSap.CompanyDb, itemPai.ItemCode);

                var codigosComQuantidade = new Dictionary<string, decimal>();
                // The expansion starts with a production quantity of 1, so the stored values are
                // component quantities per single unit of the parent.
                codigosComQuantidade = BuscarItensSubEstruturas(codigosComQuantidade, itensDeEstrutura, 1, empresaDoSap);

                var itensFilhosComMercadoriaDeRevenda = new List<Item>();
                foreach (var item in codigosComQuantidade)
                {
                    // A product missing from SAP is replaced by an empty ProdutoDoSap, whose null
                    // MatType makes the resale check false, so the component is skipped instead of
                    // throwing.
                    var itemDoSap = _todosOsProdutosDoSap.ObterProdutoPor(empresaDoSap, item.Key) ?? new ProdutoDoSap();
                    if (VerificarSeProdutoEhMercadoriaRevenda(itemDoSap))
                    {
                        var itemFilho = todosOsItens.FirstOrDefault(x => x.Codigo.Equals(item.Key));
                        if (itemFilho != null)
                        {
                            // Keys come from a dictionary, so each component code is added at most
                            // once per parent and this Add does not collide.
                            quantidadesEstruturas.Add(item.Key, item.Value);
                            itensFilhosComMercadoriaDeRevenda.Add(itemFilho);
                        }
                    }
                }

                if (itensFilhosComMercadoriaDeRevenda.Count != 0)
                {
                    var itensFilhosComMercadoriaDeRevendaEstruturados = itensFilhosComMercadoriaDeRevenda.Select(itemFilho => new ItemComercializadoEstrutura
                    {
                        CodigoItemPai = itemPai.ItemCode,
                        QtdUnidade = itemFilho.QtdUnidade,
                        Codigo = itemFilho.Codigo,
                        Descricao = itemFilho.Descricao,
                        CodigoBarras = itemFilho.CodigoBarras,
                        Unidade = itemFilho.Unidade,
                        TipoItem = itemFilho.TipoItem,
                        CodigoNcm = itemFilho.CodigoNcm,
                        AliquotaIcms = itemFilho.AliquotaIcms,
                        CodigoExIpi = itemFilho.CodigoExIpi,
                        Genero = itemFilho.Genero,
                        CodigoServicoFornecimento = itemFilho.CodigoServicoFornecimento,
                        Cest = itemFilho.Cest,
                        CodigoAnterior = itemFilho.CodigoAnterior,
                        QtdUnidadeEstrutura = quantidadesEstruturas.FirstOrDefault(x => x.Key == itemFilho.Codigo).Value,
                        EstabelecimentoId = Entidade.ID
                    }).ToList();

                    itensEstruturadosComercializados.AddRange(itensFilhosComMercadoriaDeRevendaEstruturados);
                }
            }

            LogMemory($"FIM - ObterItensEstruturadosComMercadoriaParaRevenda");
            return itensEstruturadosComercializados;
        }

        private List<ProdutoDeEstruturaDoSap> ObterProdutosDeEstruturaDoSap(string companyDb, string codigoItemPai)
        {
            var empresa = new EmpresaDoSap { CompanyDb = companyDb };
            return _todosOsProdutosDeEstruturaDoSap.ObterPor(empresa, codigoItemPai);
        }

        /// <summary>
        /// A null MatType counts as not resale because of the null-conditional and the false
        /// fallback.
        /// </summary>
        private bool VerificarSeProdutoEhMercadoriaRevenda(ProdutoDoSap produto)
        {
            return produto.MatType?.Equals("0") ?? false;
        }

        private Dictionary <string, decimal> BuscarItensSubEstruturas(Dictionary <string, decimal> itens, List < ProdutoDeEstruturaDoSap > itensDeEstrutura
                                                                        , decimal quantidadeProducao, IEmpresaDoSap empresaDoSap)
        {
            foreach(var itemEstruturaLinha in itensDeEstrutura)
            {
                var quantidadeLinhaEstrutura = _todosAsEstruturasDeProdutosDoSap.ObterPor( empresaDoSap, itemEstruturaLinha.Father );
                var quantidadeLinha = itemEstruturaLinha.Quantity;
                // When the parent's structure header or its PlAvgSize is missing, the division
                // yields null and the factor falls back to 1, so the inherited quantity is used
                // unchanged and the line quantity is ignored.
                var quantidade = ( ( quantidadeLinha / quantidadeLinhaEstrutura?.PlAvgSize ) ?? 1 ) * quantidadeProducao;
                //Busca mais itens em sub-estruturas
                var subItensDeEstrutura = ObterProdutosDeEstruturaDoSap( empresaDoSap.CompanyDb, itemEstruturaLinha.Code );

                // A component that has its own structure is expanded further instead of being
                // recorded, so only leaves reach the dictionary.
                if ( subItensDeEstrutura.Any() )
                {
                    BuscarItensSubEstruturas( itens, subItensDeEstrutura, quantidade, empresaDoSap );
                }
                else
                {
                    // A leaf reached through several paths is summed: the existing value is
                    // removed and re-added plus the new quantity, for example 1.5 then 0.5 gives
                    // 2.
                    if(itens.Any(c => c.Key == itemEstruturaLinha.Code))
                    {
                        var quantidadeDict = itens.Where(c => c.Key == itemEstruturaLinha.Code).FirstOrDefault();
                        var valor = quantidadeDict.Value;
                        
                        itens.Remove( itemEstruturaLinha.Code );
                        itens.Add( itemEstruturaLinha.Code, quantidade + valor );
                    }
                    else
                    {
                        itens.Add( itemEstruturaLinha.Code, quantidade );
                    }
                }
            }
            return itens;
        }

        /// <summary>
        /// Memory is taken from GC.GetTotalMemory without forcing a collection, and integer
        /// division truncates bytes to whole megabytes. The message goes both to the log and to the
        /// progress reporter with zero counters.
        /// </summary>
        private void LogMemory(string message)
        {
            // Memory [514 MB] ::: [MSG]

            var msg = $"Memory [{GC.GetTotalMemory(false) / 1024 / 1024} MB] ::: [{message}] ";
            _log.Info(msg);

            ProgressoUtilsSingleton.Instance.ReportarProgresso("Arquivo Magnético", msg, 0, 0);
        }

        /// <summary>
        /// Accountants are appended to Contabilistas and de-duplicated by CRC, keeping the first
        /// one found for each registration.
        /// </summary>
        private void LoadContadores()
        {
            LogMemory($"Inicio do Carregamento do Contadores");
            var lsT = new List<Contabilista>();
            var ct  = _estabelecimentoRepositorio.GetContadoresByEstabelecimento( new int[] { Estabelecimento.Codigo } );
            // A null repository result is tolerated and treated as no accountants.
            if ( ct != null )
            {
                lsT.AddRange( ct );
            }

            if ( Contabilistas == null )
                Contabilistas = new List<Contabilista>();

            foreach ( var grp in lsT.GroupBy( c => c.Crc ) )
            {
                Contabilistas.Add( grp.First() );
            }
            
            // Generation cannot continue without an accountant, so an empty list ends the load
            // with an exception.
            if ( !Contabilistas.Any() )
                throw new Exception( "Não encontrado contadores configurados na(s) entidades(s)" );
            
            LogMemory($"Fim do Carregamento do Contadores");
        }

        /// <summary>
        /// Loads fiscal equipment for the establishment, their Z reductions within the period, and
        /// the items and taxes of those reductions.
        /// </summary>
        private void LoadReduzoesZ()
        {
            _log.Info( "Inicio do Carregamento das Reduções Z" );

            EquipamentosEcfs = _equipamentoRepository.GetBy( "2D", new int[] { Estabelecimento.Codigo } );

            // Reductions are queried with the IDs of every equipment item loaded, before the
            // equipment list is narrowed.
            var equipIds = EquipamentosEcfs.Select( c => c.Codigo ).ToArray();

            ReducoesZ         = _reducaoZRepository.GetByPeriodo( DataInicio, DataFinal, equipIds ).ToList();

            var reduceIds     = ReducoesZ.Select( c => c.Codigo ).ToArray();
            ItensDaReducao    = _itensDaReducaoRepository.ObterPor( reduceIds ).ToList();
            ImpostosDaReducao = _impostosDaReducaoRepository.ObterPor( reduceIds ).ToList();

            // Keeps only equipment that has at least one Z reduction in the period, so equipment
            // with no reductions is not carried forward.
            EquipamentosEcfs = EquipamentosEcfs.Where( equi => ReducoesZ.Any( reducao => reducao.EquipamentoId == equi.Codigo ) ).ToList();

            _log.InfoFormat( "Fim do Carregamento das Reduções Z : Linhas {0}", ReducoesZ.Count );
        }

        /// <summary>
        /// The order matters: the movement list is populated first, and the referenced-document and
        /// coupon loaders that follow filter Movimentos.
        /// </summary>
        private void LoadMovimentos()
        {
            // The list is reset only when IsEmpty reports it empty; otherwise the movements
            // already loaded are kept and new ones are added to them.
            if ( Movimentos.IsEmpty() ) 
                Movimentos = new List<Movimento>();
            AddMovimenteIfNotNull( Estabelecimento );
            LoadAlteracaoItem0205( Estabelecimento );
            LoadAlteracaoParticipante( Estabelecimento );
            LoadSpedFiscal1200( Estabelecimento );
            LoadDocumentosReferenciados();
            LoadCuponsFiscaisEletronicosReferenciados();
            LoadMovGnre( Estabelecimento );
            AtualizaCnpjEstrangeiro();
            CarregarRegistros1601();
        }

        /// <summary>
        /// Appends participant change records for the establishment, filtered by the period's start
        /// and end dates. FillLines then runs on every record in the list, including ones that were
        /// present before this call.
        /// </summary>
        private void LoadAlteracaoParticipante( Estabelecimento estabelecimento )
        {
            _log.InfoFormat( "Inicio - LoadAlteracaoParticipante" );

            if ( AlteracaoParticipantePeriodoList == null ) AlteracaoParticipantePeriodoList = new List<AlteracaoParticipantePeriodo>();
            var apTable = DBGaldeZa.CreateObject<AlteracaoParticipantePeriodo>();
            var execQr  = new TableQuery( apTable );
            execQr.Where.Add( new QueryParam( apTable.Collumns[AlteracaoParticipantePeriodo.FieldsName.EntidadeId], estabelecimento.Codigo ) );
            execQr.Where.Add( new QueryParam( apTable.Collumns[AlteracaoParticipantePeriodo.FieldsName.DataInicial], DataInicio ) );
            execQr.Where.Add( new QueryParam( apTable.Collumns[AlteracaoParticipantePeriodo.FieldsName.DataFinal], DataFinal ) );

            AlteracaoParticipantePeriodoList.AddRange( apTable.FillCollection( execQr ) );
            AlteracaoParticipantePeriodoList.ForEach( c => c.FillLines() );

            _log.InfoFormat( "Fim - LoadAlteracaoParticipante" );
        }

        /// <summary>
        /// Appends GNRE movements for the establishment whose GNRE date lies in the period, using a
        /// two-value parameter for the range.
        /// </summary>
        private void LoadMovGnre( Estabelecimento estabelecimento )
        {
            _log.InfoFormat( "Inicio - LoadMovGnre" );

            if ( MovGnres == null ) MovGnres = new List<MovGNRE>();

            var gnreTable = DBGaldeZa.CreateObject<MovGNRE>();
            var execQr    = new TableQuery( gnreTable );

            execQr.Where.Add( new QueryParam( gnreTable.Collumns[MovGNRE.FieldsName.Entidade], estabelecimento.Codigo ) );
            execQr.Where.Add( new QueryParam( gnreTable.Collumns[MovGNRE.FieldsName.DataGNRE], DataInicio, DataFinal ) );

            MovGnres.AddRange( gnreTable.FillCollection( execQr ) );

            _log.InfoFormat( "Fim - LoadMovGnre" );
        }

        private void LoadDocumentosReferenciados()
        {
            _log.InfoFormat( "Inicio - LoadDocumentosReferenciados" );

            // The local variable shadows the property of the same name and is what gets passed to
            // the repository.
            var Entidade = this.Entidade;

            var Repositorio = new DocumentosReferenciadosDoSapRepositorio();

            // Runs only when the C113 record is enabled. The movements used have a
            // referenced-document model, are not model 65, are not cancelled and carry
            // complementary observations.
            if ( RegistroC113 )
            {
                var movimentos = Movimentos
                    .SomenteModelos( ConstantesSPEDFiscal.ModeloDocReferenciado )
                    .SomenteSemModelos( "65" ) 
                    .SomenteNaoCancelados()
                    .SomenteComObservacoesComplementar()
                    .ToList();
                DocumentosReferenciados = Repositorio.ObterDocumentosReferenciados( movimentos, Entidade,DataInicio,DataFinal );
            }
            else
            {
                // An empty list is assigned so later steps read a non-null collection when C113 is
                // disabled.
                DocumentosReferenciados = new List<DocumentoReferenciadoDoSap>();
            }

            _log.InfoFormat( "Fim - LoadDocumentosReferenciados" );
        }

        private void LoadCuponsFiscaisEletronicosReferenciados()
        {
            _log.InfoFormat( "Inicio - LoadCuponsFiscaisEletronicosReferenciados" );

            // Runs only when the C116 record is enabled, limited to Block C models, non-cancelled
            // movements and those with complementary observations, with the registro set to C116
            // for the repository query.
            if ( RegistroC116 )
            {
                
                var Repositorio = new DocumentosReferenciadosDoSapRepositorio();
                var parametros = new ParametrosConsultaDocumentosReferenciados(
                    movimentos: Movimentos.SomenteModelos(ConstantesSPEDFiscal.ModelosBlocoC)
                        .SomenteNaoCancelados()
                        .SomenteComObservacoesComplementar()
                        .ToList(),
                    entidade: this.Entidade,
                    dataInicial: DataInicio,
                    dataFinal: DataFinal,
                    registro: RegistroParaConsultaDeDocumentoReferenciadoEnum.C116);

                CuponsFiscaisEletronicosReferenciados =
                    Repositorio.ObterCuponsFiscaisEletronicosReferenciados(parametros);

            }
            else
            {
                // An empty list is assigned so later steps read a non-null collection when C116 is
                // disabled.
                CuponsFiscaisEletronicosReferenciados = new List<DocumentoReferenciadoDoSap>();
            }

            _log.InfoFormat( "Fim - LoadDocumentosReferenciados" );
        }

        /// <summary>
        /// Appends 1200 records for the establishment whose posting date falls in the period, loads
        /// their 1210 lines, and then loads the UF apportionment adjustments.
        /// </summary>
        private void LoadSpedFiscal1200( Estabelecimento estabelecimento )
        {
            _log.InfoFormat( "Inicio - LoadSpedFiscal1200" );

            if ( SpedFiscal1200S == null ) SpedFiscal1200S = new List<SpedFiscal1200>();

            var spedFiscalTable = DBGaldeZa.CreateObject<SpedFiscal1200>();
            var execQr          = new TableQuery( spedFiscalTable );

            execQr.Where.Add( new QueryParam( spedFiscalTable.Collumns[SpedFiscal1200.FieldsName.EntidadeId], estabelecimento.Codigo ) );
            execQr.Where.Add( new QueryParam( spedFiscalTable.Collumns[SpedFiscal1200.FieldsName.DataLancamento], DataInicio, DataFinal ) );

            SpedFiscal1200S.AddRange( spedFiscalTable.FillCollection( execQr ) );

            SpedFiscal1200S.ForEach( c => c.LoadList1210() );

            if ( AjusteApuracaoUfs == null ) AjusteApuracaoUfs = new List<AjusteApuracaoUF>();
            // Adjustment IDs are grouped so that each distinct ID referenced by the loaded 1200
            // records forms one group.
            var ids = SpedFiscal1200S.Select( x => x.AjusteApuracaoId ).GroupBy( x => x ).ToArray();
            var apuracaoUFTable = DBGaldeZa.CreateObject<AjusteApuracaoUF>();
            var execApuracaoQr = new TableQuery( apuracaoUFTable );
            execQr.Where.Add( new QueryParam( apuracaoUFTable.Collumns[AjusteApuracaoUF.FieldsName.ID], eCondition.In,ids ) );
            // The assignment replaces AjusteApuracaoUfs rather than appending to it, so the list
            // created above is discarded.
            AjusteApuracaoUfs = apuracaoUFTable.FillCollection( execApuracaoQr );

            _log.InfoFormat( "Fim - LoadSpedFiscal1200" );
        }
    }
}
