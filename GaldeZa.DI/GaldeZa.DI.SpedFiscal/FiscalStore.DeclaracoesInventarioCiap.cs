/*
 * Loads into the partial FiscalStore the export declarations, disabled-document ranges, inventory,
 * Bloco G, CIAP and apuração adjustment data for the current entity and the period
 * DataInicio–DataFinal. Each Load method fills one or more store properties. Most are guarded by a
 * flag such as Registro1100, BlocoH or ConsiderarDocumentosInutilizadosPorFaixa and fall back to
 * empty collections. Some loads depend on earlier ones: LoadPaisesBacen reads the Declaracoes
 * filled by LoadDeclaracao, and LoadPrecosListaH010 reads the items filled by LoadInventarioItem.
 * ObterDataDocumento resolves a document date through three lookups in turn, with
 * DateTime.MinValue meaning not found.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Diagnostics.Eventing.Reader;
using System.Dynamic;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml.Serialization;
using LinqToDB.Tools;
using Obberel.DI;
using TaxOne.Tipos;
using TaxOne.Infra;
using GaldeZa.Dominio.Sbo.Produtos.Precos;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.DI.Infra;
using GaldeZa.DI.Ciap;
using GaldeZa.DI.Entidades;
using System.Data.SqlClient;

namespace GaldeZa.DI.SpedFiscal
{
    public partial class FiscalStore : IFiscalStore
    {
        /// <summary>
        /// Declaracoes always ends non-null. With Registro1100 off it keeps its previous or empty
        /// value, and DeclaracoesItemChave is not touched.
        /// </summary>
        private void LoadDeclaracao()
        {
            if (Declaracoes == null)
            {
                Declaracoes = new List<DeclaracaoExportacaoDocumento>();
            }

            var entidade = Entidade;

            var repository = new DeclaracaoExportacaoRepositorio();

            // Both lists are loaded only when the 1100 record is enabled, filtered by entity and
            // by the period bounds.
            if (Registro1100)
            {
                Declaracoes = repository.ObterDeclaracaoExportacaoDocumento(entidade, DataInicio, DataFinal);
                DeclaracoesItemChave = repository.ObterDeclaracaoExportacaoDocumentoDeclaracaoExportacaoItensChave(entidade, DataInicio, DataFinal);
            }
        }

        /// <summary>
        /// Tries three sources in order: the document found through the process lookup, then the
        /// date stored in a user field for the key, and finally a date derived from the access key
        /// itself. The last step falls back to the declaration's DataNotaEntrada when the key is
        /// missing or short.
        /// </summary>
        public DateTime ObterDataDocumento(DeclaracaoExportacaoDocumento declaracao, DeclaracaoExportacaoDocumentoItemChave declaracaoExportacaoItem)
        {
            var dataEmissaoPelaChave = ObterPelaProcess(declaracaoExportacaoItem);

            if (dataEmissaoPelaChave == DateTime.MinValue)
            {
                dataEmissaoPelaChave = ObterDataPeloCampoUsuario(declaracaoExportacaoItem.ChaveNfe);
            }

            return dataEmissaoPelaChave != DateTime.MinValue ? dataEmissaoPelaChave : ObterDataEmissaoNotaAPartirDaChave(declaracaoExportacaoItem.ChaveNfe, declaracao.DataNotaEntrada);
        }

        private DateTime ObterPelaProcess(DeclaracaoExportacaoDocumentoItemChave declaracaoExportacaoItem)
        {
            var repository = new DeclaracaoExportacaoRepositorio();

            // All three tuple parts can be null. Only when all three are present is the document
            // date read; otherwise MinValue tells the caller to try the next source.
            var (numeroDocumento, idEntidade, objectType) = repository.PegarNotaNaProcess(Entidade, declaracaoExportacaoItem.ChaveNfe);

            if (numeroDocumento != null && idEntidade != null && objectType != null)
            {
                return repository.DocDateTabelaSap((string)objectType, (int)idEntidade, (int)numeroDocumento);
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// The repository's result is passed through unchanged, and the caller treats
        /// DateTime.MinValue as meaning no date.
        /// </summary>
        private DateTime ObterDataPeloCampoUsuario(string chave)
        {
            var repository = new DeclaracaoExportacaoRepositorio();
            var consulta = repository.PegarDocDatePorCampoUsuario(Entidade, chave);

            return consulta;
        }
        /// <summary>
        /// Derives the first day of the issue month from the access key. Characters 2–3 are added
        /// to _ano as the year and characters 4–5 give the month. For a key with "2403" at those
        /// positions the result is year _ano + 24, month 3, day 1. A null key, or one shorter than
        /// TamanhoChaveNfe, returns dataNota unchanged. A month outside 1–12 makes the DateTime
        /// constructor throw.
        /// </summary>
        public DateTime ObterDataEmissaoNotaAPartirDaChave(string chaveNfe, DateTime dataNota)
        {
            if (chaveNfe == null)
                return dataNota;

            if (chaveNfe.Length < Sped.Consts.TamanhoChaveNfe)
                return dataNota;

            var mes = chaveNfe.Substring(4, 2).To<int>();

            return new DateTime(_ano + chaveNfe.Substring(2, 2).To<int>(), mes, 1);

        }

        /// <summary>
        /// Follows the same pattern as LoadDeclaracao. DocumentosInutilizados is never left null,
        /// and the repository is queried only when ConsiderarDocumentosInutilizadosPorFaixa is set.
        /// </summary>
        private void LoadDocumentosInutilizadosPorFaixa()
        {
            if (DocumentosInutilizados == null)
            {
                DocumentosInutilizados = new List<DocumentosInutilizadosPorFaixa>();
            }

            var entidade = Entidade;

            if (ConsiderarDocumentosInutilizadosPorFaixa)
            {
                var repository = new DocumentosInutilizadosPorFaixaRepositorio();
                DocumentosInutilizados = repository.ObterDocumentosInutilizadosPorFaixa(entidade, DataInicio, DataFinal);
            }
        }

        /// <summary>
        /// Needs Declaracoes filled first by LoadDeclaracao; if it were null, the Select below
        /// would throw.
        /// </summary>
        private void LoadPaisesBacen()
        {
            if (PaisesDoBacen == null)
            {
                PaisesDoBacen = new List<BacenCountry>();
            }

            // A deferred sequence of each declaration's destination country, used as the IN list
            // of the query below. Repeated countries are passed as they are.
            var paises = Declaracoes.Select(c => c.PaisDestino);

            BacenCountry pais = DBTaxOne.CreateObject<BacenCountry>();
            TableQuery query = new TableQuery(pais, false);
            query.Where.Add(new QueryParam(pais.Collumns[BacenCountry.FieldsName.Id], Obberel.DI.eCondition.IN, paises));
            // The ?? new() keeps PaisesDoBacen non-null when FillCollection returns null.
            PaisesDoBacen = pais.FillCollection<BacenCountry>(query, null) ?? new(); // Tratativa po paises nulos;
        }

        /// <summary>
        /// With BlocoH on, loads the item rows of both the main and the additional inventory by
        /// their ids. Otherwise both lists are set empty, so they are never null afterwards.
        /// </summary>
        private void LoadInventarioItem()
        {
            LogMemory("Inicio - LoadInventarioItem");

            if (this.BlocoH)
            {
                var listInvent = _inventarioFiscalItemRepository.GetById(InventarioId);
                InventarioItens = listInvent;

                var listInventAdc = _inventarioFiscalItemRepository.GetById(InventarioAdicionalId);
                InventarioAdicionalItens = listInventAdc;
            }
            else
            {
                InventarioItens = new List<InventarioFiscalItem>();
                InventarioAdicionalItens = new List<InventarioFiscalItem>();
            }

            LogMemory("Fim - LoadInventarioItem");
        }

        /// <summary>
        /// Returns a price per item code from the entity's H010 price list. It returns null when
        /// BlocoH is off, the entity is missing, ConsiderarListaPrecoH010 is off, the list id is 0,
        /// or no inventory item has a code. Run it after LoadInventarioItem; null item lists are
        /// treated as empty.
        /// </summary>
        public Dictionary<string, decimal>? LoadPrecosListaH010()
        {
            LogMemory("Inicio - LoadPrecosListaH010");

            if (!this.BlocoH || Entidade == null || !Entidade.ConsiderarListaPrecoH010 || Entidade.IdListaPrecoH010 == 0)
            {
                LogMemory("Fim - LoadPrecosListaH010 (condição não satisfeita)");
                return null;
            }

            // Merges both inventories, drops empty codes and removes duplicates. For example,
            // items A, A and B across the two lists yield the query list A, B.
            var itensInventario = (InventarioItens ?? new List<InventarioFiscalItem>())
                .Concat(InventarioAdicionalItens ?? new List<InventarioFiscalItem>())
                .Where(c => !string.IsNullOrEmpty(c.Item))
                .Select(c => c.Item)
                .Distinct()
                .ToList();

            if (!itensInventario.Any())
            {
                LogMemory("Fim - LoadPrecosListaH010 (sem itens)");
                return null;
            }

            // Only CompanyDb is copied into the EmpresaDoSap passed to the price query.
            var entidade = new EmpresaDoSap { CompanyDb = Entidade.CompanyDb };

            // Grouping by ItemCode and taking the first price keeps ToDictionary from throwing
            // when the query returns more than one row for the same item.
            var precos = _todosOsPrecosDosProdutosDoSap
                .ObterPor(entidade, itensInventario, Entidade.IdListaPrecoH010)
                .GroupBy(c => c.ItemCode)
                .ToDictionary(c => c.Key, c => c.First().Price);

            LogMemory($"Fim - LoadPrecosListaH010 ({precos.Count} itens)");

            return precos;
        }

        /// <summary>
        /// Loads the inventory headers for InventarioId and InventarioAdicionalId when BlocoH is
        /// on, or empty lists otherwise, matching LoadInventarioItem.
        /// </summary>
        private void LoadInventario()
        {
            LogMemory("Início - LoadInventario");

            if (this.BlocoH)
            {
                Inventario = DBTaxOne.GetAll<InventarioFiscal>(new KeyValuePair<string, object>(InventarioFiscal.FieldsName.Id, this.InventarioId));
                InventarioAdicional = DBTaxOne.GetAll<InventarioFiscal>(new KeyValuePair<string, object>(InventarioFiscal.FieldsName.Id, this.InventarioAdicionalId));
            }
            else
            {
                Inventario = new List<InventarioFiscal>();
                InventarioAdicional = new List<InventarioFiscal>();
            }

            LogMemory("Fim - LoadInventario");
        }

        private void LoadBlocoG()
        {
            LoadBlocoGImportacao();
        }

        /// <summary>
        /// Looks up the Bloco G period whose entity, start and end equal this store's, but only if
        /// none was set already. If found, it loads the period's items, cost centres, chart of
        /// accounts and each item's movements; a missing period is replaced by an empty one.
        /// </summary>
        private void LoadBlocoGImportacao()
        {
            if (BlocoGPeriodo == null)
            {
                BlocoGPeriodo = DBTaxOne.GetAll<BlocoGImport.BlocoGPeriodo>(
                    new KeyValuePair<string, object>(BlocoGImport.BlocoGPeriodo.FieldsName.EntidadeId, EntidadeId),
                    new KeyValuePair<string, object>(BlocoGImport.BlocoGPeriodo.FieldsName.DataInicio, this.DataInicio),
                    new KeyValuePair<string, object>(BlocoGImport.BlocoGPeriodo.FieldsName.DataFim, this.DataFinal)).FirstOrDefault();
            }

            if (BlocoGPeriodo != null)
            {
                BlocoGPeriodo.LoadItems();
                BlocoGPeriodo.LoadCentroCustos();
                BlocoGPeriodo.LoadPlanoContas();
                BlocoGPeriodo.Items.ForEach(v => v.LoadMovimentos());
            }
            else
            {
                BlocoGPeriodo = new BlocoGImport.BlocoGPeriodo();
            }

            // BlocoGMovimentos is created only when null, so movements are appended to whatever it
            // already holds.
            if (BlocoGMovimentos == null)
            {
                BlocoGMovimentos = new List<GaldeZa.DI.SpedFiscal.BlocoGImport.BlocoGMovimento>();
            }

            // Gathers the movements of every item of the period into the flat BlocoGMovimentos
            // list.
            foreach (var bItem in BlocoGPeriodo.Items)
            {
                bItem.LoadMovimentos();
                BlocoGMovimentos.AddRange(bItem.Movimentos);
            }


        }

        /// <summary>
        /// Loads the entity's CIAP closings that fall inside the period and have status id 1. It
        /// then loads each closing's details with their children, then the entity's assets linked
        /// to those details, and finally every CiapBemMov row.
        /// </summary>
        private void LoadCiap()
        {
            LogMemory("Inicio LoadCiap");
            var encCiap = DBTaxOne.CreateObject<CiapEncerramento>();
            TableQuery query = new TableQuery(encCiap, false);
            // The start reference must be on or after DataInicio and the end reference on or
            // before DataFinal, so a closing that crosses a period boundary is left out.
            query.Where.Add(new QueryParam(CiapEncerramento.FieldsName.DataRefIn, DbType.DateTime, DataInicio, eCondition.MajorEqual));
            query.Where.Add(new QueryParam(CiapEncerramento.FieldsName.DataReffn, DbType.DateTime, DataFinal, eCondition.MinorEqual));
            query.Where.Add(new QueryParam(CiapEncerramento.FieldsName.EntidadeId, DbType.Int32, EntidadeId, eCondition.Equals));
            query.Where.Add(new QueryParam(CiapEncerramento.FieldsName.EncerramentoStatusId, DbType.Int32, 1));
            CiapEncerramentos = encCiap.FillCollection<CiapEncerramento>(query, null);

            var encDetalhe = DBTaxOne.CreateObject<CiapEncerramentoDetalhe>();
            TableQuery queryDetalhe = new TableQuery(encDetalhe, false);

            CiapEncerramentosDetalhe = new List<CiapEncerramentoDetalhe>();
            CiapEncerramentosG126 = new List<CiapEncerramentoG126>();
            foreach (var ciapEncerramento in CiapEncerramentos)
            {
                // The same query object is reused for each closing, so its conditions are cleared
                // before the new closing id is added. Without this, the filters would accumulate
                // from one closing to the next.
                queryDetalhe.Where.Clear();
                queryDetalhe.Where.Add(new QueryParam(CiapEncerramentoDetalhe.FieldsName.CiapEncerramentoId, DbType.Int32, ciapEncerramento.Id));
                var detalhes = encDetalhe.FillCollection<CiapEncerramentoDetalhe>(queryDetalhe, null);
                CiapEncerramentosDetalhe.AddRange(detalhes);
                PreencherCiapEncerramentoG126(detalhes);
            }

            var ciapbem = DBTaxOne.CreateObject<CiapBem>();
            TableQuery querybem = new TableQuery(ciapbem, false);
            querybem.Where.Add(new QueryParam(CiapBem.FieldsName.EntidadeId, DbType.Int32, EntidadeId));
            var bens = ciapbem.FillCollection<CiapBem>(querybem, null);

            List<CiapEncerramentoDetalhe> ciapbemencerramento = CiapEncerramentosDetalhe.ToList();

            Func<CiapBem, bool> BemComEncerramento = (ciapabem) =>
            {
                return ciapbemencerramento.Any(m => m.CiapBemId == ciapabem.ID);
            };

            // Selects the assets whose CodigoBemPrincipal equals some detail's CodBem, with
            // duplicates removed by ID.
            var BensComponente = (from bemEntidade in bens
                                  join bemEncerramento in ciapbemencerramento
                                  on bemEntidade.CodigoBemPrincipal equals bemEncerramento.CodBem
                                  select new
                                  {
                                      ID = bemEntidade.ID,
                                  }).Distinct();

            Func<CiapBem, bool> BemComCompoente = (ciapabem) =>
            {
                return BensComponente.Any(m => m.ID == ciapabem.ID);
            };

            // An asset is kept when a detail refers to its ID directly, or when it appears in
            // BensComponente. An asset with no detail of its own is still kept if its
            // CodigoBemPrincipal matches a detail's CodBem. The filter runs in parallel through
            // PLINQ, so the resulting list need not keep the order of bens.
            var listaBensFiltrados = (from ciapbem_item in bens.AsParallel()
                                      where BemComEncerramento(ciapbem_item) || BemComCompoente(ciapbem_item)
                                      select ciapbem_item)
                                  .ToList();

            this.CiapBens = listaBensFiltrados;

            this.CiapBensMov = new List<CiapBemMov>();

            // CiapBensMov receives every movement row in the table, with no entity or period
            // filter.
            this.CiapBensMov.AddRange(DBTaxOne.GetAll<CiapBemMov>());

            LogMemory("Fim LoadCiap");
        }



        /// <summary>
        /// Calls CarregarFilhos on each detail of one closing.
        /// </summary>
        private void PreencherCiapEncerramentoG126(List<CiapEncerramentoDetalhe> detalhes)
        {
            foreach (var detalhe in detalhes)
            {
                detalhe.CarregarFilhos();
            }
        }

        /// <summary>
        /// Loads all taxes, adjustment codes and per-UF adjustment codes, then the establishment's
        /// adjustment movements for the period. It builds the lookups below before the ICMS, IPI,
        /// ICMS-ST, DIFAL, FCP and sub-apuração steps run.
        /// </summary>
        private void LoadApuracaoPeriodoResumo()
        {
            LogMemory("Início - LoadApuracaoPeriodoResumo");
            this.Impostos = DBTaxOne.GetAll<Impostos.Imposto>();
            AjusteDaApuracao = DBTaxOne.GetAll<ApuracaoAjustes.AjusteApuracao>();
            AjusteApuracaoUfs = DBTaxOne.GetAll<ApuracaoAjustes.AjusteApuracaoUF>();
            // The entity counts as consolidating when its ID equals MatrizConsolidadora, and this
            // flag is passed to the branch movement query.
            var consolidadora = Entidade.ID == Entidade.MatrizConsolidadora;
            AjusteDaApuracaoMov = DBTaxOne.CreateObject<ApuracaoAjustes.AjusteApuracaoMovimento>().BuscarAjusteApuracaoMovimentoFiliais(Estabelecimento.Codigo, DataInicio, DataFinal, consolidadora, null);
            int[] IMPOSTO_ICMS = { 1, 3, 8 };

            // Keyed by adjustment ID; a duplicate ID would make ToDictionary throw.
            AjusteDaApuracaoAgrupado = AjusteDaApuracao.ToDictionary(c => c.ID, (x) => x);
            // Keeps movements whose CodigoAjusteSefaz is longer than 8 characters, whose UF is the
            // establishment's UF and whose tax type is 1, 3 or 8. It keys them by ObjType followed
            // by DocEntry, so ObjType "13" with DocEntry 45 gives "1345". Each document's
            // movements are then subgrouped by CodigoComplemento. A null CodigoAjusteSefaz would
            // throw on Length.
            AjusteDaApuracaoMovAgrupado = AjusteDaApuracaoMov.Where(x => x.CodigoAjusteSefaz.Length > 8 && x.UF == Estabelecimento.UF && x.TipoImposto.In(IMPOSTO_ICMS)).GroupBy(x => $"{x.ObjType}{x.DocEntry}").ToDictionary(x => x.Key, x => x.GroupBy(c => c.CodigoComplemento));
            MovimentosAjustesVinculados = ObterMovimentosAjustesVinculados();
            GetApuracaoICMS();
            GetApuracaoIPI();
            GetApuracaoICMST();
            GetApuracaoDIFAL();
            GetApuracaoFCP();
            GetSubApuracao();

            LogMemory("Fim - LoadApuracaoPeriodoResumo");
        }

        /// <summary>
        /// Copies each domain movement field by field into the ApuracaoAjustes type, keeping input
        /// order, and an empty list yields an empty list. DataDocumento, DataDocumentoVinculado and
        /// DataVencimentoObrigacao get DateTime.Now when null, so the result depends on when the
        /// conversion runs.
        /// </summary>
        public List<ApuracaoAjustes.AjusteApuracaoMovimento> ConverterAjusteApuracaoMovimento(List<GaldeZa.Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento> origem)
        {
            var lstMovimentosAjustes = new List<ApuracaoAjustes.AjusteApuracaoMovimento>();

            foreach (var c in origem)
            {
                var ajuste = new ApuracaoAjustes.AjusteApuracaoMovimento
                {
                    ID = c.ID,
                    ModeloFiscal = c.ModeloFiscal,
                    ObjType = c.ObjType,
                    DocEntry = c.DocEntry,
                    BaseImposto = c.BaseImposto,
                    AliqImposto = c.AliqImposto,
                    ValorOutros = c.ValorOutros,
                    PeriodoApuracao = c.PeriodoApuracao,
                    Entidade = c.Entidade,
                    Imposto = c.Imposto,
                    TipoImposto = c.TipoImposto,
                    AjusteApuracao = c.AjusteApuracao,
                    NumeroDeclaracao = c.NumeroDeclaracao,
                    ProcessoNumero = c.ProcessoNumero,
                    Serie = c.Serie,
                    SubSerie = c.SubSerie,
                    NumeroDocumento = c.NumeroDocumento,
                    DataDocumento = c.DataDocumento ?? DateTime.Now, // Valor padrão
                    DataDocumentoVinculado = c.DataDocumentoVinculado ?? DateTime.Now,
                    Item = c.Item,
                    ProcessoComplemento = c.ProcessoComplemento,
                    Complemento = c.Complemento,
                    Valor = c.Valor,
                    GIA = c.GIA,
                    ValorIcmsDevido = c.ValorIcmsDevido,
                    OrigemMovimentoAjuste = c.OrigemMovimentoAjuste,
                    IECentralizadora = c.IECentralizadora,
                    CodigoAutorizacao = c.CodigoAutorizacao,
                    CodigoComplemento = c.CodigoComplemento,
                    UF = c.UF,
                    IndApuracaoICMSid = c.IndApuracaoICMSid,
                    IndicadorOperacao = c.IndicadorOperacao,
                    ChaveAcesso = c.ChaveAcesso,
                    TipoDado1 = c.TipoDado1,
                    TipoDado2 = c.TipoDado2,
                    TipoDado3 = c.TipoDado3,
                    BPCode = c.BPCode,
                    Participante = c.Participante,
                    CardName = c.CardName,
                    CNPJ = c.CNPJ,
                    CPF = c.CPF,
                    SUFRAMA = c.SUFRAMA,
                    IE = c.IE,
                    BPUF = c.BPUF,
                    Municipio = c.Municipio,
                    Endereco = c.Endereco,
                    Numero = c.Numero,
                    ComplementoEndereco = c.ComplementoEndereco,
                    Bairro = c.Bairro,
                    Cep = c.Cep,
                    Pais = c.Pais,
                    CodIBGE = c.CodIBGE,
                    TipoDeducaoApuracaoIssId = c.TipoDeducaoApuracaoIssId,
                    TipoObrigacaoIssId = c.TipoObrigacaoIssId,
                    OrigemProcessoFiscalId = c.OrigemProcessoFiscalId,
                    CodigoMotivoEstornoDAPI = c.CodigoMotivoEstornoDAPI,
                    TipoProcessoFiscalId = c.TipoProcessoFiscalId,
                    VIVInt = c.VIVInt,
                    VTB = c.VTB,
                    BaseEntradas = c.BaseEntradas,
                    BCO = c.BCO,
                    VCV = c.VCV,
                    CodigoAjusteSefaz = c.CodigoAjusteSefaz,
                    CodInfAdicional = c.CodInfAdicional,
                    DescInfAdicional = c.DescInfAdicional,
                    Cfop = c.Cfop,
                    UsageId = c.UsageId,
                    CodigoReceita = c.CodigoReceita,
                    NumDocArrecadacaoEstadual = c.NumDocArrecadacaoEstadual,
                    TipoDocArrecadacao = c.TipoDocArrecadacao,
                    DataVencimentoObrigacao = c.DataVencimentoObrigacao ?? DateTime.Now,
                    CodigoObrigacao = c.CodigoObrigacao,
                    NaoGerarDebEspec = c.NaoGerarDebEspec,
                    TipoAjuste = c.TipoAjuste
                };

                lstMovimentosAjustes.Add(ajuste);
            }

            return lstMovimentosAjustes;
        }


    }
}
