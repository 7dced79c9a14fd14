/*
 * Builds, stores and writes the header and detail records of a REST declaration for one
 * RESTApuracao. The constructor that takes an apuracao loads its Entidade and Estabelecimento.
 * CarregarRegistros then clears the saved headers and reads the payable headers for the period. It
 * turns their type-18 lines into DocEntry values, fetches the matching service entry lines with
 * TipoImposto "ISS" and their withheld taxes, builds one header with its detail records and saves
 * the apuracao. ItensDeServicoDemonstradosPorLinha decides whether there is one detail per
 * document line or one per grouped document, and GerarArquivo writes the file named from the first
 * saved header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using Obberel.DI;
using GaldeZa.Ecf.UI;
using GaldeZa.Tipos;
using GaldeZa.Dominio;
using GaldeZa.Dominio.ConfiguracoesGerais.Entidades;
using GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.DocumentosFiscaisDeServico;
using GaldeZa.Dominio.Sbo.ContasAPagar;
using GaldeZa.Dominio.Sbo.ContasAReceber;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.DeclaracaoREST.Dominio;
using GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP;
using GaldeZa.Infra.FonteDeDadosFiscais.ImpostosRetidos;
using System.Collections;

namespace GaldeZa.DI.DeclaracaoREST.Infra
{
    public class RESTServico : GaldeZa.DI.DeclaracaoREST.Dominio.IRESTServico
    {
        /// <summary>
        /// The apuracao that supplies the period, entity and record collections to every loading
        /// and saving method. It stays null when only the parameterless constructor runs, so those
        /// methods need the other constructor.
        /// </summary>
        private readonly RESTApuracao _apuracao;

        private readonly ITodasAsEntidades _todasAsEntidades;
        private readonly ITodasAsContasAPagar _todasAsContasAPagar;
        private readonly IEstabelecimentoRepository _estabelecimentosRepository;
        private readonly ITodasNotasDeEntradaDeServico _todasNotasDeEntradaDeServico;
        private readonly ITodosOsImpostosRetidosDoDocumento _todosOsImpostosRetidosDoDocumento;

        /// <summary>
        /// Resolves the data-access services through the container, except the establishment
        /// repository, which is created directly. No apuracao is set here.
        /// </summary>
        public RESTServico()
        {

            _todasAsEntidades = this.Resolve<ITodasAsEntidades>();
            _todasAsContasAPagar = this.Resolve<ITodasAsContasAPagar>();
            _estabelecimentosRepository = new Sped.Repositories.EstabelecimentoRepositorio();
            _todasNotasDeEntradaDeServico = this.Resolve<ITodasNotasDeEntradaDeServico>();
            _todosOsImpostosRetidosDoDocumento = this.Resolve<ITodosOsImpostosRetidosDoDocumento>();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the services exist before
        /// CarregarDados uses them to load Entidade and Estabelecimento for the apuracao's
        /// EntidadeId.
        /// </summary>
        public RESTServico(RESTApuracao apuracao) : this()
        {
            _apuracao = apuracao;
            CarregarDados();
        }

        public Entidade Entidade { get; set; }
        public GaldeZa.DI.Sped.Models.Estabelecimento Estabelecimento { get; set; }

        public List<CabecalhoContasAPagar> CabecalhosContasAPagar { get; private set; }
        public List<LinhaContasAPagar> LinhasContasAPagar { get; private set; }

        public List<LinhaCabecalhoDocumentoSAP> DocumentosDeEntradaDoSap { get; set; }

        /// <summary>
        /// Reads Estabelecimento, so it needs CarregarEstabelecimentos to have run.
        /// </summary>
        public string Computador { get => Estabelecimento.Codigo.PrefixoComUsuarioEMaquina(); }

        /// <summary>
        /// Returns every apuracao of the entity, newest DataInicial first. Each is marked
        /// Unmodified, so the loaded list starts with no pending changes.
        /// </summary>
        public List<RESTApuracao> ObterRESTApuracoesPorEntidade(int entidadeId)
        {
            var registro = DBGaldeZa.CreateObject<RESTApuracao>();
            var qtb = new TableQuery(registro, false);

            qtb.Where.Add(new QueryParam(registro.Collumns[RESTApuracao.FieldsName.EntidadeId], eCondition.Equal, entidadeId));
            qtb.OrderBy.Add(new OrderBy(new QueryParam(registro.Collumns[RESTApuracao.FieldsName.DataInicial]), eOrder.Desc));

            var listaEntity = registro.FillCollection(qtb).ToList();
            listaEntity.ForEach(c => { c.StateRecord = eState.Unmodified; });

            return listaEntity;
        }

        /// <summary>
        /// The order matters. Old headers are cleared before the new one joins the same collection,
        /// and the payable data and documents must exist before the header and its details are
        /// built. Salvar persists everything at the end.
        /// </summary>
        public void CarregarRegistros()
        {
            RemoverRegistrosAnteriores();
            CarregarDocumentosDeEntradaDoSAPAPartirDoPagamento();
            CarregarRegistroHeaderIdentificacaoPrestadorServico();
            Salvar();
        }
        public void CarregarRegistrosSalvos()
        {
            _apuracao.PreencherRegistrosHeaderIdentificacaoPrestadorServicos();
        }
        /// <summary>
        /// Loads the saved headers first so there is something to remove and calls Remove on each.
        /// It then marks the apuracao as modified before the later save.
        /// </summary>
        private void RemoverRegistrosAnteriores()
        {
            CarregarRegistrosSalvos();
            _apuracao.RegistrosHeaderIdentificacaoPrestadorServicos.ForEach(c=>
            {
                c.Remove();
            });

            _apuracao.SetModifyState();
        }

        private void CarregarDados()
        {
            CarregarEntidade();
            CarregarEstabelecimentos();
        }

        private void CarregarEstabelecimentos()
        {
            // Looks the establishment up by the apuracao's EntidadeId, the same key used for
            // Entidade.
            Estabelecimento = _estabelecimentosRepository.GetByKey(_apuracao.EntidadeId);
        }


        private void CarregarEntidade()
        {
            Entidade = _todasAsEntidades.ObterPorId(_apuracao.EntidadeId);
        }
        public void CarregarDocumentosDeEntradaDoSAPAPartirDoPagamento()
        {      
            CarregarCabecalhoContasAPagar();

            // DocEntry values of the filtered payable lines; only the documents they name are
            // fetched.
            var docEntrys = LinhasContasAPagar.Select(c => c.DocEntry).ToList();       
            // ObjType 18 matches the InvType kept in CarregarLinhaContasAPagar. The entity code
            // and business place come from Estabelecimento.
            var parametros = new ParametrosDocumentosSAP {
                DocEntrys = docEntrys,
                EntidadeId = Estabelecimento.Codigo,
                DBGaldeZa = new DBGaldeZa().DataBaseName,
                BPLId = Estabelecimento.BusinessPlaceId, 
                ObjType = 18
            };

         

            // Only lines with TipoImposto "ISS" are kept. Withheld taxes are attached to them
            // here, before the detail builders read them.
            DocumentosDeEntradaDoSap = _todasNotasDeEntradaDeServico.ObterNotasDEEntradaDeServicoPorDocEntry(parametros, false).Where(c => c.TipoImposto == "ISS").ToList();


            CarregarImpostosRetidosDosDocumentos(DocumentosDeEntradaDoSap);
        }

        /// <summary>
        /// Reuses one parameter object, overwriting the document key, type and line number for each
        /// line. It appends that line's withheld taxes to LinhasImpostosRetidos, where
        /// TipoRecolhimento later reads the ISSRF value.
        /// </summary>
        private void CarregarImpostosRetidosDosDocumentos(List<LinhaCabecalhoDocumentoSAP> documentosDeEntradaDoSap)
        {
            var parametros = new ParametrosDocumentosSAP();
            documentosDeEntradaDoSap.ForEach(c => {
                parametros.DocEntryDocumento = c.DocEntry;
                parametros.ObjType = c.ObjType;
                parametros.NumeroDaLinhaDoDocumento = c.NumeroDaLinha;

                c.LinhasImpostosRetidos.AddRange(_todosOsImpostosRetidosDoDocumento.TodosOsImpostosDoDocumentoPorDocEntryELinhaDoDocumento(parametros));
            });


        }

        public void CarregarCabecalhoContasAPagar()
        {      
            // The period bounds come from the apuracao, but the business place here comes from
            // Entidade, not Estabelecimento.
            CabecalhosContasAPagar = _todasAsContasAPagar.ObterTodasContasAPagarPorPeriodo(_apuracao.DataInicial, _apuracao.DataFinal, Entidade.BusinessPlaceId.To<int>());
            CarregarLinhaContasAPagar();
        }

        public void CarregarLinhaContasAPagar()
        {
            // Keeps only payable lines with InvType 18 and InstId 1 and groups them. Only each
            // group's key is kept, so the result holds lines that carry just DocEntry, DocNum,
            // InvType and InstId, which is all the later lookups use.
            LinhasContasAPagar = CabecalhosContasAPagar.SelectMany(c => c.LinhasContasAPagar).Where(c => c.InvType == 18 && c.InstId == 1).GroupBy(c => new LinhaContasAPagar() { DocEntry = c.DocEntry, DocNum = c.DocNum, InvType = c.InvType, InstId = c.InstId }).Select(c => c.Key).ToList();
        }
        public void CarregarRegistroHeaderIdentificacaoPrestadorServico()
        {
            // Text fields go through NoSimbols and are cut to fixed widths with
            // SubstringInicioAte. CNPJ is used when filled, otherwise CPF. Both the reference
            // period and the generation date take the apuracao's DataFinal.
            var registro = new RegistroHeaderIdentificacaoPrestadorServico()
            {
                IdentificadorTipoRegistro = "H",
                InscricaoMunicipalTomador = Entidade.IM.NoSimbols().SubstringInicioAte(7),
                PeriodoReferenciaREST = _apuracao.DataFinal,
                IdentificacaoTomador = Entidade.RazaoSocial.NoSimbols().SubstringInicioAte(50),
                CnpjCpfTomador = string.IsNullOrWhiteSpace(Entidade.CNPJ) ? Entidade.CPF.NoSimbols().SubstringInicioAte(14) : Entidade.CNPJ.NoSimbols().SubstringInicioAte(14),
                RestNegativa = "N",
                DataGeracaoArquivo = _apuracao.DataFinal,
                EmailContato = Entidade.Email.SubstringInicioAte(35),
                VersaoLayout = "2.9.7",
                ContribuinteSubstitutoNomeadoPorDecreto = "N",

                RegistrosDetalheRelacaoServicosTomados = 
                _apuracao.ItensDeServicoDemonstradosPorLinha
                ? this.ObterDetalheRelacaoServicosTomados().ToList()
                : this.ObterDetalheRelacaoServicosTomadosAgrupado().ToList()
            };

            // Added to the collection RemoverRegistrosAnteriores cleared, before Salvar stores it.
            _apuracao.RegistrosHeaderIdentificacaoPrestadorServicos.Add(registro);
        }

        /// <summary>
        /// Lazy iterator: NumeroServico restarts at 1 on each enumeration and rises by one per
        /// yielded record, so the header's ToList fixes the numbering.
        /// </summary>
        public IEnumerable<RegistroDetalheRelacaoServicosTomados> ObterDetalheRelacaoServicosTomados()
        {
            var numeroDoServico = 0;
            foreach (LinhaCabecalhoDocumentoSAP item in DocumentosDeEntradaDoSap.SomentePNsForaDeGoiania().SomenteComSequenciaExternas())
            {
                var configuracaoNFSE = this.ObterConfiguracaoNFSE(Entidade.ID);

                // Example: ValorAntesDoDesconto 1000 and DiscSum 100 give 900, which is used as
                // both the ISS base and the invoice value.
                decimal baseCalculo = item.ValorAntesDoDesconto - item.DiscSum;

                // AliquotaImposto falls back to 5.0 when the line's rate is zero or negative.
                // TipoRecolhimento is 0 when the withheld ISSRF value is above zero, else 1.
                // TipoPessoa is J with a CNPJ and F without one.
                var registro = new RegistroDetalheRelacaoServicosTomados() { DocEntry = item.DocEntry, ObjType = item.ObjType, IdentificadorTipoRegistro = "D", NumeroServico = ++numeroDoServico, InscricaoMunicipalTerceiroPrestador = item.IM.NoSimbols().SubstringInicioAte(12), NomeTerceiroPrestador = item.CardName.NoSimbols().SubstringInicioAte(50), CnpjCpfTerceiroPrestador = string.IsNullOrWhiteSpace(item.CNPJ) ? item.CPF.NoSimbols().SubstringInicioAte(14) : item.CNPJ.NoSimbols().SubstringInicioAte(14), NumeroNotaFiscalTerceiroPrestador = item.Serial, NumeroReciboTerceiroPrestador = 0, DataPagamentoServico = this.ObterDataPagamento(item), TipoPessoa = string.IsNullOrWhiteSpace(item.CNPJ) ? "F" : "J", AliquotaImposto = item.AliqImposto <= 0 ? 5.0M : item.AliqImposto, DataEmissaoNotaFiscalRecibo = item.DocDate, PrestadorCadastradoPrefeituraGoiania = item.Municipio.ObterSePrestadorEhDeGoiania(), CodigoCidadeDoPrestadorServico = CodigosMunicipiosINGSF302.CodigoMunicipioINGSF302.ObterCodigoMunicipioPorCodigoIBGE(item.Estado, item.CodigoIBGE.NoSimbols()).NoSimbols().SubstringInicioAte(6), ValorBaseCalculoISS = baseCalculo, ValorNotaFiscal = baseCalculo, TipoRecolhimento = item.LinhasImpostosRetidos.ObterValorISSRF() > 0 ? 0 : 1, NumeroAIDFNotaFiscal = string.Empty, AnoAIDFNotaFiscal = 0, TipoServicoDoPrestador = item.ObterTipoServicoDoPrestador(), AtividadeBaseCalculoReduzida = "00" };

                yield return registro;
            }
        }

        /// <summary>
        /// Groups the same filtered lines by document and partner fields, so each record stands for
        /// a document rather than a line.
        /// </summary>
        public IEnumerable<RegistroDetalheRelacaoServicosTomados> ObterDetalheRelacaoServicosTomadosAgrupado()
        {
            var numeroDoServico = 0;

            var movimentos = DocumentosDeEntradaDoSap.SomentePNsForaDeGoiania().SomenteComSequenciaExternas().GroupBy(m => new { m.DocEntry, m.ObjType, m.IM, m.CardName, m.CNPJ, m.CPF, m.Serial, m.DocDate, m.Municipio, m.Estado, m.CodigoIBGE });

            foreach (var item in movimentos)
            {
                var configuracaoNFSE = this.ObterConfiguracaoNFSE(Entidade.ID);

                // Amounts, rate, payment date, withheld taxes and service type come from the
                // group's first line only. Example: two lines of 600 and 400 with no discount give
                // a base of 600.
                decimal baseCalculo = item.FirstOrDefault().ValorAntesDoDesconto - item.FirstOrDefault().DiscSum;

                var registro = new RegistroDetalheRelacaoServicosTomados() { DocEntry = item.Key.DocEntry, ObjType = item.Key.ObjType, IdentificadorTipoRegistro = "D", NumeroServico = ++numeroDoServico, InscricaoMunicipalTerceiroPrestador = item.Key.IM.NoSimbols().SubstringInicioAte(12), NomeTerceiroPrestador = item.Key.CardName.NoSimbols().SubstringInicioAte(50), CnpjCpfTerceiroPrestador = string.IsNullOrWhiteSpace(item.Key.CNPJ) ? item.Key.CPF.NoSimbols().SubstringInicioAte(14) : item.Key.CNPJ.NoSimbols().SubstringInicioAte(14), NumeroNotaFiscalTerceiroPrestador = item.Key.Serial, NumeroReciboTerceiroPrestador = 0, DataPagamentoServico = this.ObterDataPagamento(item.FirstOrDefault()), TipoPessoa = string.IsNullOrWhiteSpace(item.Key.CNPJ) ? "F" : "J", AliquotaImposto = item.FirstOrDefault().AliqImposto <= 0 ? 5.0M : item.FirstOrDefault().AliqImposto, DataEmissaoNotaFiscalRecibo = item.Key.DocDate, PrestadorCadastradoPrefeituraGoiania = item.Key.Municipio.ObterSePrestadorEhDeGoiania(), CodigoCidadeDoPrestadorServico = CodigosMunicipiosINGSF302.CodigoMunicipioINGSF302.ObterCodigoMunicipioPorCodigoIBGE(item.Key.Estado, item.Key.CodigoIBGE.NoSimbols()).NoSimbols().SubstringInicioAte(6), ValorBaseCalculoISS = baseCalculo, ValorNotaFiscal = baseCalculo, TipoRecolhimento = item.FirstOrDefault().LinhasImpostosRetidos.ObterValorISSRF() > 0 ? 0 : 1, NumeroAIDFNotaFiscal = string.Empty, AnoAIDFNotaFiscal = 0, TipoServicoDoPrestador = item.FirstOrDefault().ObterTipoServicoDoPrestador(), AtividadeBaseCalculoReduzida = "00" };

                yield return registro;
            }
        }

        /// <summary>
        /// Finds the first payable line with the document's DocEntry, then the payable header whose
        /// DocEntry equals that line's DocNum, and returns that header's DocDate. Both lookups
        /// expect a match.
        /// </summary>
        public DateTime ObterDataPagamento(LinhaCabecalhoDocumentoSAP movimento)
        {

            var linhaPaga = LinhasContasAPagar.Where(c => c.DocEntry == movimento.DocEntry).FirstOrDefault();  

            return CabecalhosContasAPagar.Where(c => c.DocEntry == linhaPaga.DocNum).FirstOrDefault().DocDate;
        }

        /// <summary>
        /// Reads the first NFSE setting for the entity, or a new empty setting when none exists, so
        /// the result is never null.
        /// </summary>
        private Nfse.SettingEntityEnv ObterConfiguracaoNFSE(int entidadeId)
        {
            var settingEntity = DBGaldeZa.CreateObject<Nfse.SettingEntityEnv>();
            var qtb = new TableQuery(settingEntity, false);

            qtb.Where.Add(new QueryParam(settingEntity.Collumns[Nfse.SettingEntityEnv.FieldsName.EntityId], eCondition.Equal, entidadeId));

            return settingEntity.FillCollection(qtb).FirstOrDefault() ?? new Nfse.SettingEntityEnv();
        }

        public void GerarArquivo(string caminho)
        {
            // Refills the headers through the apuracao before writing. With none present, the
            // check below throws NullReferenceException.
            _apuracao.PreencherRegistrosHeaderIdentificacaoPrestadorServicos();
            
            var registroHeaderIdentificacaoPrestadorServico = new Arquivo.Individual.Registros.RHeaderIdentificacaoPrestadorServico(_apuracao);

            var dados = _apuracao.RegistrosHeaderIdentificacaoPrestadorServicos.FirstOrDefault();
            if (dados == null) { throw new NullReferenceException("Não há registros carregados!!!"); }
            // The name is InscricaoMunicipalTomador through
            // SubstringInicioAteComZerosAEsquerda(6), then the two-digit year of DataInicial, ".R"
            // and the two-digit month. Example: month 3 with year digits 24 gives that prefix
            // followed by "24.R03".
            string nomeArquivo = $"{dados.InscricaoMunicipalTomador.SubstringInicioAteComZerosAEsquerda(6)}{_apuracao.DataInicial:yy}.R{_apuracao.DataInicial.Month:D2}";
            var nome = registroHeaderIdentificacaoPrestadorServico.ObterNomeArquivo(caminho, nomeArquivo);
            registroHeaderIdentificacaoPrestadorServico.Escrever(nome);
        }

        /// <summary>
        /// Both overloads persist through DBGaldeZa.Save. The parameterless one saves the apuracao
        /// given to the constructor.
        /// </summary>
        public void Salvar() => DBGaldeZa.Save(_apuracao);
        public void Salvar(RESTApuracao apuracao) => DBGaldeZa.Save(apuracao);
    }
}
