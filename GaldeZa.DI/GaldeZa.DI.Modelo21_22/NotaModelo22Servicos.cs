/*
 * Reads fiscal movements or invoice rows for models 21 and 22 and turns them into
 * NotaFiscalModelo21_22 objects. It then previews, prints, exports or emails each note through
 * either an uploaded Crystal layout or the standard print service, and records each action in
 * history. ObterNotasModelo22 stores its filter arguments in instance fields, which Filtrar, the
 * characteristic step and ConveterParaLista then read in that order. ObterNotasFiscaisModelo21_22
 * instead builds one SQL query over OINV and ODLN. ExecutarGeracaoPDFNotasModelo21_22 uses that
 * query for batch PDF generation, marks each exported document and stops early once the named
 * Windows service's private memory passes 600 MB.
 */
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.BusinessPartners;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Helpers;
using Obberel.DI.ReportManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using GaldeZa.DI.Convenio.Convenio201_2017;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.EstruturasDosLayouts;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Modelo21_22.Impressao;
using GaldeZa.DI.Modelo22;
using GaldeZa.DI.NotaModelo22;
using GaldeZa.DI.ReportLayouts.Managers;
using GaldeZa.DI.ReportLayouts.Managers.CrystalReports;
using GaldeZa.DI.Resources.Reports;
using GaldeZa.Dominio.Extensions;
using GaldeZa.Dominio.Sbo.Documentos;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Dominio.Sbo.Produtos;
using ItemPropriedade = GaldeZa.DI.Convenio.Convenio201_2017.ItemPropriedade;
using GaldeZa.DI.FiscalRepotsFormats;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Ecf.UI;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Management;

namespace GaldeZa.DI.Modelo21_22
{
    /// <summary>
    /// Instance fields keep the filter values of the last ObterNotasModelo22 call, so they persist
    /// between calls on the same instance.
    /// </summary>
    public class NotaModelo22Servicos
    {
        /// <summary>
        /// Used only by the standard (non-customized) layout path in ExecutarImpressaoPadrao.
        /// </summary>
        private NotaModelo21_22_ServicoImpressao _servicoImpressao;

        private const string modelo_22 = "22";
        private const string modelo_21 = "21";
        /// <summary>
        /// In Filtrar, a situation equal to "99" means no situation filter is applied; modelo_99 is
        /// a separate code for movements appended when the model-99 flag is set.
        /// </summary>
        private const string todasSituacoes = "99";
        private const string modelo_99 = "99";

        private const string _DocKay = "DocKey@";
        private const string _dbName = "DBName";
        private const string _dbTaxOne = "DBTaxOne";
        /// <summary>
        /// The model-99 flag is a string compared with Equals against "True", which is
        /// case-sensitive, so "true" or "TRUE" do not enable it.
        /// </summary>
        private const string verdadeiro = "True";
        private const string falso = "False";
        private readonly IMovimentoRepository _movimentoRepository;
        /// <summary>
        /// Static and shared by every instance; it maps a Windows service name to its last measured
        /// private memory in megabytes.
        /// </summary>
        public static ConcurrentDictionary<string, long> ConsumoDeMemoria { get; set; } = new ConcurrentDictionary<string, long>();

        private string _cardCode;
        private string _modelo;
        private string _situacao;
        private string _flagIncluirModelo99;
        private bool _flagIncluirPelasCaracteristicas;
        private Entidade _entidade;
        private ITodosOsProdutosDoSap _todosOsProdutosDoSap;
        /// <summary>
        /// Maps each DocEntry to the item codes that passed the characteristic filter; it is filled
        /// only when _flagIncluirPelasCaracteristicas is set and read by ConveterParaLista.
        /// </summary>
        private Dictionary<int, List<string>> _dicionarioDeNotaFiscalEItensValidosParaOFIltroPorCaracteristica = new Dictionary<int, List<string>>();
        /// <summary>
        /// Null dependencies are forwarded to the print service as they are; only the product
        /// repository is resolved from the container when null, and the movement repository is
        /// always a new MovimentoRepositorio.
        /// </summary>
        public NotaModelo22Servicos(
            IEmpresaDoSapConectada empresaDoSapConectada = null,
            ITodasExtensoesDosImpostosDoDocumento todasExtensoesDosImpostosDoDocumento = null,
            ITodosOsDocumentosDoSap todosOsDocumentosDoSap = null,
            ITodosOsImpostosDoDocumentoDoSap todosOsImpostosDoDocumentoDoSap = null,
            GaldeZa.Dominio.ConfiguracoesGerais.Entidades.ITodasAsEntidades todasAsEntidades = null,
            ITodosOsProdutosDoSap todosOsProdutosDoSap = null)
        {
            this._movimentoRepository = new MovimentoRepositorio();
            _servicoImpressao = new NotaModelo21_22_ServicoImpressao(empresaDoSapConectada, todasExtensoesDosImpostosDoDocumento, todosOsDocumentosDoSap, todosOsImpostosDoDocumentoDoSap, todasAsEntidades);
            _todosOsProdutosDoSap = todosOsProdutosDoSap ?? this.Resolve<ITodosOsProdutosDoSap>();
        }

        /// <summary>
        /// Movements of every operation in parametros.Operacao are concatenated before filtering,
        /// so an operation listed twice adds its movements twice; grouping by DocEntry later folds
        /// them into one note.
        /// </summary>
        public List<NotaFiscalModelo21_22> ObterNotasModelo22(MovimentoFiscalParametros parametros, string modelo, string flagIncluirNfseEFaturas = falso, bool flagIncluirPelasCaracteristicas = false, string situacao = todasSituacoes)
        {
            _cardCode = parametros.CodigoParceiro;
            _modelo = modelo;
            this._situacao = situacao;
            this._flagIncluirModelo99 = flagIncluirNfseEFaturas;
            this._flagIncluirPelasCaracteristicas = flagIncluirPelasCaracteristicas;
            // _entidade must be loaded here because the characteristic step reads its ID and
            // CompanyDb.
            _entidade = DBTaxOne.GetByKey<Entidade>(parametros.EntidadeId);
            var movimentos = new List<Movimento>();
            foreach (var operacao in parametros.Operacao)
            {
                var movimentoOperacao = this._movimentoRepository.GetAll(parametros.EntidadeId, operacao, parametros.DataInicio, parametros.DataFim);
                movimentos.AddRange(movimentoOperacao);
            }
            return this.ObtarNotasFiltradas(movimentos);
        }

        private List<NotaFiscalModelo21_22> ObtarNotasFiltradas(List<Movimento> movimentos)
        {
            var consultaAgrupada = Filtrar(movimentos);

            return ConveterParaLista(consultaAgrupada);
        }

        /// <summary>
        /// Filters in a fixed order: model and partner, then situation, then the model-99
        /// additions, then characteristics, then grouping by DocEntry so each group holds all lines
        /// of one document. Any model other than "21" or "22" (for example "00") keeps both 21 and
        /// 22; _modelo and _flagIncluirModelo99 must not be null because Equals is called on them.
        /// </summary>
        private IEnumerable<IGrouping<int, Movimento>> Filtrar(List<Movimento> movimentos)
        {
            List<Movimento> movimentosFiltrados = new List<Movimento>();

            if (String.IsNullOrEmpty(_cardCode))
            {
                if (_modelo.Equals(modelo_21))
                {
                    movimentosFiltrados = movimentos.Where(c => c.Model == modelo_21).ToList();
                }
                else if (_modelo.Equals(modelo_22))
                {
                    movimentosFiltrados = movimentos.Where(c => c.Model == modelo_22).ToList();
                }
                else
                {
                    movimentosFiltrados = movimentos.Where(c => c.Model == modelo_21 || c.Model == modelo_22).ToList();
                }
            }
            else
            {
                if (_modelo.Equals(modelo_21))
                {
                    movimentosFiltrados = movimentos.Where(c => c.Model == modelo_21 && c.CardCode == _cardCode).ToList();
                }
                else if (_modelo.Equals(modelo_22))
                {
                    movimentosFiltrados = movimentos.Where(c => c.Model == modelo_22 && c.CardCode == _cardCode).ToList();
                }
                else
                {
                    movimentosFiltrados = movimentos.Where(c => (c.Model == modelo_21 || c.Model == modelo_22) && c.CardCode == _cardCode).ToList();
                }
            }

            // Runs before the model-99 rows are appended, so those rows keep any situation.
            if (_situacao != todasSituacoes)
            {
                movimentosFiltrados = movimentosFiltrados.Where(c => c.Situacao == _situacao).ToList();
            }

            if (_flagIncluirModelo99.Equals(verdadeiro))
            {
                // Appended from the unfiltered list, so model-99 movements bypass the partner
                // filter as well as the model and situation filters.
                movimentosFiltrados.AddRange(movimentos.Where(c => c.Model == modelo_99).ToList());
            }

            if (_flagIncluirPelasCaracteristicas)
            {
                PreencherItensCodesValidosConformeLogicaDeItensCaracteristicas(movimentosFiltrados);
            }

            return movimentosFiltrados.GroupBy(c => c.DocEntry);
        }

        /// <summary>
        /// Keeps, for each document, only item codes whose product has "Y" in at least one QryGroup
        /// property named by the entity's ItemPropriedade rows. With characteristics of ItmsTypCod
        /// 3 and 7, a product with QryGroup3 "N" and QryGroup7 "Y" is kept, while one with both "N"
        /// is removed from every document's list. With no ItemPropriedade rows configured the array
        /// is empty, no "Y" is found and every product is removed.
        /// </summary>
        private void PreencherItensCodesValidosConformeLogicaDeItensCaracteristicas(List<Movimento> movimentos)
        {
            List<ItemPropriedade> listaDeCaracteristicasFiltro = DBTaxOne.GetAll<ItemPropriedade>(
                new KeyValuePair<string, object>(ItemPropriedade.FieldsName.EntidadeId, _entidade.ID)).ToList();

            EmpresaDoSap empresaDoSap = new EmpresaDoSap { CompanyDb = _entidade.CompanyDb };

            // Products are fetched from the entity's company database for all item codes of the
            // filtered movements, model 99 included.
            var produtosDoSap = _todosOsProdutosDoSap.ObterPor(empresaDoSap, movimentos.Select(x => x.ItemCode).ToArray());

            // Built from movement lines, so a document with two lines of the same item lists that
            // code twice.
            var dicionarioDeMovimentoItemCode = movimentos.Select(x => new { x.DocEntry, x.ItemCode })
                                                .GroupBy(z => z.DocEntry)
                                                .ToDictionary(g => g.Key, g => g.Select(x => x.ItemCode).ToList());

            List<String> itensNoContadosParaOFIltroPorCaracteristicas = new List<string>();

            foreach (var produto in produtosDoSap)
            {
                var valoresDosQryGroup = new string[listaDeCaracteristicasFiltro.Count];

                for (int i = 0; i < listaDeCaracteristicasFiltro.Count; i++)
                {
                    var itemPropriedade = listaDeCaracteristicasFiltro[i];

                    // Reads the property by name through reflection; a QryGroup property with that
                    // number must exist on the product type, or GetProperty yields null and
                    // GetValue fails.
                    var valorCampoQryGroup = ((string)produto.GetType().GetProperty($"QryGroup{itemPropriedade.ItmsTypCod}").GetValue(produto));
                    valoresDosQryGroup[i] = valorCampoQryGroup;

                    // The first "Y" is enough to keep the product, so later characteristics are
                    // not read and their array slots stay null.
                    if (valorCampoQryGroup == "Y")
                    {
                        break;
                    }
                }

                if (!valoresDosQryGroup.Any(x => x == "Y"))
                {
                    itensNoContadosParaOFIltroPorCaracteristicas.Add(produto.ItemCode);
                }
            }

            // When no product is excluded the lists are stored unchanged, duplicates included.
            if (itensNoContadosParaOFIltroPorCaracteristicas.Count > 0)
            {
                foreach (var docEntry in dicionarioDeMovimentoItemCode.Keys.ToList())
                {
                    dicionarioDeMovimentoItemCode[docEntry] = dicionarioDeMovimentoItemCode[docEntry].Except(itensNoContadosParaOFIltroPorCaracteristicas).ToList();
                }
            }
            this._dicionarioDeNotaFiscalEItensValidosParaOFIltroPorCaracteristica = dicionarioDeMovimentoItemCode;
        }

        /// <summary>
        /// Builds one note per DocEntry group, copying header data from the group's first movement;
        /// groups produced by GroupBy are never empty, so that movement is never null.
        /// </summary>
        private List<NotaFiscalModelo21_22> ConveterParaLista(IEnumerable<IGrouping<int, Movimento>> consultaAgrupada)
        {
            List<NotaFiscalModelo21_22> lista = new List<NotaFiscalModelo21_22>();

            foreach (var grupo in consultaAgrupada)
            {
                var nf = new NotaFiscalModelo21_22();
                var item = grupo.FirstOrDefault();
                nf.DocEntry = item.DocEntry;
                nf.Entidade = item.Entidade;
                nf.CardCode = item.CardCode;
                nf.CardName = item.CardName;
                nf.Model = item.Model;
                nf.ObjType = item.ObjType;
                nf.SeriesStr = item.SeriesStr;
                nf.DocLanc = item.DocLanc;
                nf.DocDate = item.DocDoc;
                nf.Serial = item.Serial;
                nf.TerminalTelefonico = item.NumeroTerminalTelefonico;
                nf.TerminalTelefonicoPrincipal = item.NumeroTerminalTelefonicoPrincipal;
                nf.ChaveDeAcesso = item.ChaveAutenticacao;
                nf.TipoDeUtilizacao = item.FaseTipoUtilizacao;
                nf.TipoCliente = item.TipoCliente;
                nf.Situacao = item.Situacao;
                nf.NumeroFiscalEletronico = item.NumeroFiscalEletronico;
                nf.DataCompetencia = item.DataCompetencia;
                nf.ValorTotalFaturaComercial = item.ValorTotalFaturaComercial;
                if (_flagIncluirPelasCaracteristicas)
                {
                    // The key is always present because the dictionary was built from the same
                    // filtered movements that were grouped.
                    var itensCodesDeLinhasValidasParaFiltroCaracteristicas = _dicionarioDeNotaFiscalEItensValidosParaOFIltroPorCaracteristica[item.DocEntry];

                    // Compares line count with valid codes: a document with 3 lines where 1 item
                    // was excluded leaves 2 codes, and 3 > 2 marks the note as mixing valid and
                    // invalid items.
                    if (grupo.Select(x => x.ItemCode).Count() > itensCodesDeLinhasValidasParaFiltroCaracteristicas.Count)
                    {
                        nf.NotaPossuiItemValidoEItemInvalidoParaFiltroPorCaracteristica = true;
                    }

                    // Set for every note whenever the characteristic flag is on, even when its
                    // list of valid codes is empty.
                    nf.NotaValidaParaFiltroPorCaracteristica = true;
                    nf.ItensCodesDeLinhasValidasParaFiltroCaracteristicas = itensCodesDeLinhasValidasParaFiltroCaracteristicas;
                }
                lista.Add(nf);
            }
            return lista;
        }

        /// <summary>
        /// Stores one history row per action, with the server's date and time rather than the
        /// client's; an error overrides the action's status.
        /// </summary>
        public void SalvarHistorico(bool erro, string mensagemErro, NotaFiscalModelo21_22 item, OpcoesDeArquivoEnum acao, string usuario)
        {
            var registro = DBTaxOne.CreateObject<NotaModelo22Hist>();
            registro.DocEntry = item.DocEntry;
            registro.Descricao = ObterDescricao(acao);
            registro.Status = ObterNovoStatus(erro, acao);
            registro.MensagemErro = mensagemErro;
            registro.DataHora = DataBaseAdapter.GetServerDate();
            registro.Usuario = usuario;
            registro.Add();
        }

        /// <summary>
        /// The error flag wins over the action; an action with no case here also yields Erro.
        /// </summary>
        private StatusHistEnum ObterNovoStatus(bool erro, OpcoesDeArquivoEnum acao)
        {

            if (erro)
            {
                return StatusHistEnum.Erro;
            }
            switch (acao)
            {
                case OpcoesDeArquivoEnum.Email:
                    return StatusHistEnum.Enviado;
                case OpcoesDeArquivoEnum.Imprimir:
                    return StatusHistEnum.Impresso;
                case OpcoesDeArquivoEnum.PDF:
                    return StatusHistEnum.Gerado;
                case OpcoesDeArquivoEnum.Preview:
                    return StatusHistEnum.Visualizado;

            }
            return StatusHistEnum.Erro;
        }

        /// <summary>
        /// Any action other than Imprimir, Email or PDF gets the Preview description.
        /// </summary>
        private string ObterDescricao(OpcoesDeArquivoEnum acao)
        {
            if (acao.Equals(OpcoesDeArquivoEnum.Imprimir))
            {
                return OpcoesDeArquivoEnum.Imprimir.GetDescription();
            }
            if (acao.Equals(OpcoesDeArquivoEnum.Email))
            {
                return OpcoesDeArquivoEnum.Email.GetDescription();
            }
            if (acao.Equals(OpcoesDeArquivoEnum.PDF))
            {
                return OpcoesDeArquivoEnum.PDF.GetDescription();
            }
            return OpcoesDeArquivoEnum.Preview.GetDescription();
        }

        /// <summary>
        /// Filters only by DocEntry, so documents with the same DocEntry in different entities
        /// share results.
        /// </summary>
        public List<NotaModelo22Hist> ObterHistorico(int docEntry)
        {
            return DBTaxOne.GetAll<NotaModelo22Hist>(new KeyValuePair<string, object>(NotaModelo22Hist.FieldsName.DocEntry, docEntry));
        }

        /// <summary>
        /// Reads the partner's contacts from the company database of the given entity.
        /// </summary>
        public List<BusinessPartnerContact> ObterListaDeContatosDePN(string cardCode, int entidadeId)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(entidadeId);
            var table = new BusinessPartnerContact(entidade.CompanyDb);
            var query = new TableQuery(table);

            query.Where.Add(new QueryParam(table.Collumns[BusinessPartnerContact.FieldsName.CardCode], cardCode));
            return table.FillCollection<BusinessPartnerContact>(query);
        }

        /// <summary>
        /// Drops every note whose DocEntry appears in a history row inside the filter's date range
        /// with the filter's status. If DocEntry 15 has a row with the chosen status inside the
        /// range, note 15 is removed; with no matching history, All is true for every note and all
        /// notes are kept.
        /// </summary>
        public List<NotaFiscalModelo21_22> RemoverNotasDoFiltro(List<NotaFiscalModelo21_22> _notas, FiltrosDeNotasMod21_22 filtro)
        {
            var _historico = BuscarHistorico(filtro);

            return _notas.Where(x => _historico.All(d => d.DocEntry != x.DocEntry)).ToList();
        }

        private static List<NotaModelo22Hist> BuscarHistorico(FiltrosDeNotasMod21_22 filtro)
        {
            var registroHist = DBTaxOne.CreateObject<NotaModelo22Hist>();
            var queryHist = new TableQuery(registroHist);
            // Between compares the full DataHora value with the given bounds.
            queryHist.Where.Add(new QueryParam(registroHist.Collumns[NotaModelo22Hist.FieldsName.DataHora], eCondition.Between, filtro.DataInicial, filtro.DataFinal));
            queryHist.Where.Add(new QueryParam(registroHist.Collumns[NotaModelo22Hist.FieldsName.Status], filtro.Status.To<int>()));
            List<NotaModelo22Hist> _historico = registroHist.FillCollection<NotaModelo22Hist>(queryHist);
            return _historico;
        }

        /// <summary>
        /// The contact phone is Phone1 and Phone2 joined by a single space.
        /// </summary>
        public Tomador ObterParceiro(string _cardCode, string companyDb)
        {
            var parceiro = B1Helper.GetBusinessPartner(_cardCode, companyDb);
            var fiscalId = B1Helper.GetBusinessPartnerFiscalId(_cardCode, companyDb);
            return new Tomador(fiscalId.TaxId0, fiscalId.TaxId1, parceiro.CardName, parceiro.Phone1 + " " + parceiro.Phone2, parceiro.E_Mail);
        }

        private NotaModelo22Config ObterConfiguracoesDaEntidade(int entidadeId)
        {
            // When the entity has no configuration row a new default configuration is returned, so
            // callers never get null.
            return DBTaxOne.GetAll<NotaModelo22Config>(new KeyValuePair<string, object>(NotaModelo22Config.FieldsName.EntidadeId, entidadeId)).FirstOrDefault() ?? new NotaModelo22Config();
        }

        /// <summary>
        /// A passed configuration takes precedence over the stored one. Only the standard layout
        /// path marks the document as PDF-generated here; ExecutarGeracaoPDFNotasModelo21_22 marks
        /// it again after this call, which writes the same value.
        /// </summary>
        public void ExecutarOpcaoArquivo(NotaFiscalModelo21_22 notaFiscalModelo21_22, OpcoesDeArquivoEnum acao, NotaModelo22Config configuracaoModelo22 = null, NotaModelo22Servicos notaModelo22Servicos = null)
        {
            var configuracoes = configuracaoModelo22 ?? ObterConfiguracoesDaEntidade(notaFiscalModelo21_22.Entidade);
            var entidade = DBTaxOne.GetByKey<Entidade>(notaFiscalModelo21_22.Entidade, nameof(Entidade));
            if (configuracoes.LayoutCustomizado)
            {
                var manager = ObterParametros(notaFiscalModelo21_22, configuracoes, entidade, notaModelo22Servicos);
                ExecutarImpressaoCustomizada(manager, acao);
            }
            else
            {
                ExecutarImpressaoPadrao(notaFiscalModelo21_22, acao, configuracoes);
                if (acao == OpcoesDeArquivoEnum.PDF)
                {
                    AtualizarStatusPDFNota(entidade.CompanyDb, notaFiscalModelo21_22);
                }
            }
        }

        /// <summary>
        /// Within this class it is reached only when LayoutCustomizado is true, so the uploaded
        /// layout is always chosen and an empty or missing upload throws with setup instructions.
        /// </summary>
        private CrystalReportManager ObterParametros(
            NotaFiscalModelo21_22 notaFiscalModelo2122,
            NotaModelo22Config notaModelo22Config,
            Entidade entidade, NotaModelo22Servicos notaModelo22Servicos)
        {
            List<ManagerReportParameter> parameters = new List<ManagerReportParameter>();
            var relatorioCrystal =
                 notaModelo22Config.LayoutCustomizado ?
                 notaModelo22Config.LayoutCrystalReports :
                 Connection.Instance.IsHana ? ModelosCrystal._028_NF_Model22_Hana : ModelosCrystal._028_NF_Model22;

            if ((relatorioCrystal == null || relatorioCrystal.Length == 0) && notaModelo22Config.LayoutCustomizado)
            {
                throw new Exception(
                    @"Layout customizado não encontrado. Faça o Upload do arquivo em 'Emissão de NF Modelo 21/22/Configurações' na aba 'Upload - Layout Customizado' ou desmarque a opção de layout customizado.");
            }

            var parameter = Connection.Instance.ConnectionParameter;
            // The report receives three named parameters: the document key, the entity's company
            // database and the name of the DBTaxOne database.
            var key = new ManagerReportParameter(_DocKay, notaFiscalModelo2122.DocEntry);
            var dbName = new ManagerReportParameter(_dbName, entidade.CompanyDb);
            var dbTaxOne = new ManagerReportParameter(_dbTaxOne, DBTaxOne.DBName());

            // The connection's company database is used when the entity has none; the DBName
            // report parameter above still takes the entity's value as it is.
            var cd = string.IsNullOrEmpty(entidade.CompanyDb) ? parameter.CompanyDb : entidade.CompanyDb;

            var password = parameter.DBPassword;
            var username = parameter.DBUser;
            var server = parameter.Server;
            // Prestador, Tomador and Configuracoes are set on the note before it is handed to the
            // manager together with the credentials.
            notaFiscalModelo2122.Prestador = DBTaxOne.GetByKey<Entidade>(notaFiscalModelo2122.Entidade);
            notaFiscalModelo2122.Tomador = ObterParceiro(notaFiscalModelo2122.CardCode, cd);
            notaFiscalModelo2122.Configuracoes = notaModelo22Config;
            parameters.Add(key);
            parameters.Add(dbName);
            parameters.Add(dbTaxOne);
            return new CrystalReportManager(relatorioCrystal, parameters, password, cd, username, server, notaFiscalModelo2122, notaModelo22Servicos);
        }

        /// <summary>
        /// Actions without a case do nothing.
        /// </summary>
        private void ExecutarImpressaoCustomizada(CrystalReportManager crystalReportManager, OpcoesDeArquivoEnum acao)
        {
            switch (acao)
            {
                case OpcoesDeArquivoEnum.Email:
                    crystalReportManager.EnviarEmail();
                    break;
                case OpcoesDeArquivoEnum.Imprimir:
                    crystalReportManager.Print();
                    break;
                case OpcoesDeArquivoEnum.PDF:
                    crystalReportManager.ExportPDF();
                    break;
                case OpcoesDeArquivoEnum.Preview:
                    crystalReportManager.Preview();
                    break;
                default:
                    break;
            }
        }

        private void ExecutarImpressaoPadrao(NotaFiscalModelo21_22 notaFiscalModelo21_22, OpcoesDeArquivoEnum acao, NotaModelo22Config notaModelo22Config)
        {
            notaFiscalModelo21_22.Prestador = DBTaxOne.GetByKey<Entidade>(notaFiscalModelo21_22.Entidade);
            // The partner is read from the Prestador's company database, so Prestador must be
            // loaded first.
            notaFiscalModelo21_22.Tomador = ObterParceiro(notaFiscalModelo21_22.CardCode, notaFiscalModelo21_22.Prestador.CompanyDb);
            notaFiscalModelo21_22.Configuracoes = notaModelo22Config;

            _servicoImpressao.ExecutarImpressaoPadrao(notaFiscalModelo21_22, acao);
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside an SQL string literal; for example
        /// O'Brien becomes O''Brien, and null stays null.
        /// </summary>
        private static string EscaparAspas(string valor)
        {
            return valor?.Replace("'", "''");
        }

        /// <summary>
        /// Builds a union of identical selects on OINV and ODLN of the given company database. The
        /// constant join on Entidade stamps the entity ID on each row. The outer query filters
        /// TaxDate between the dates, formatted yyyy-MM-dd. Placeholders 9 to 12 add model,
        /// situation, partner and branch filters only when given: model is skipped when empty or
        /// "00", situation when empty or "99", and branch when 0.
        /// </summary>
        private string ObterConsultaNotasModelo21_22(string companyDb, DateTime dataInicial, DateTime dataFinal, string modelo, string situacao, string cardCode, int bplId, bool campoUsuarioExiste, int entidadeId, bool apenasPDFNaoGerado = false)
        {
            // Situation is '02' only when DocStatus is 'C' and CANCELED is 'Y' or 'C', else '00';
            // since rows with Canceled 'C' are excluded by the WHERE, '02' comes only from
            // CANCELED 'Y'. SET DATEFORMAT YMD is prepended only when the connection is not HANA.
            // The "PDF not generated" condition is added to both selects only when the user field
            // exists and apenasPDFNaoGerado is true.
            var notasConsulta = string.Format(
                @"
{0}

select
    *
from (
    select 
		    T0.[DocEntry]
		    , T2.[ID]
		    , T0.[CardCode]
		    , T0.[CardName]
		    , T1.[ModeloFiscal]
		    , cast(T0.[ObjType] as integer) as ObjType
		    , T0.[SeriesStr]
		    , T0.[TaxDate]
		    , T0.[DocDate]
		    , T0.[Serial]
		    , T0.[U_TX_TermTelef] as [NumeroTerminalTelefonico]
		    , T0.[U_TX_TermTelPrinc] as [NumeroTerminalTelefonicoPrincipal]
		    , T0.[U_ChaveAutenticacao] as [ChaveAutenticacao]
		    , cast((isnull(T0.[U_TX_TipoUtilizacao], '0')) as integer ) as [FaseTipoUtilizacao]
		    , T0.[U_TX_TipoCliente] as [TipoCliente]
		    , (
                CASE 								
									When T0.[DocStatus] = 'C' and T0.[CANCELED] in ('Y','C') Then '02'
									else '00'
				END
                ) as [Situacao]
		    , T0.[U_TX_NDfe] as [NumeroFiscalEletronico]
		    , T0.[U_TX_DtComp] as [DataCompetencia]
		    , T0.[U_TX_TotFatCom] as [ValorTotalFaturaComercial]
            , T0.[BPLId]
        FROM [{1}]..OINV T0
        INNER JOIN [ModeloFiscalReferencia] T1 on T1.[Referencia] = T0.[Model]
        INNER JOIN [Entidade] T2 on T2.[ID] = {2}

        where T1.[ModeloFiscal] in ('21', '22') and Canceled <> 'C'

        {3}

        union all

        select 
		    T0.[DocEntry]
		    , T2.[ID]
		    , T0.[CardCode]
		    , T0.[CardName]
		    , T1.[ModeloFiscal]
		    , cast(T0.[ObjType] as integer) as ObjType
		    , T0.[SeriesStr]
		    , T0.[TaxDate]
		    , T0.[DocDate]
		    , T0.[Serial]
		    , T0.[U_TX_TermTelef] as [NumeroTerminalTelefonico]
		    , T0.[U_TX_TermTelPrinc] as [NumeroTerminalTelefonicoPrincipal]
		    , T0.[U_ChaveAutenticacao] as [ChaveAutenticacao]
		    , cast((isnull(T0.[U_TX_TipoUtilizacao], '0')) as integer ) as [FaseTipoUtilizacao]
		    , T0.[U_TX_TipoCliente] as [TipoCliente]
		    , (
                CASE 								
									When T0.[DocStatus] = 'C' and T0.[CANCELED] in ('Y','C') Then '02'
									else '00'
				END
                ) as [Situacao]
		    , T0.[U_TX_NDfe] as [NumeroFiscalEletronico]
		    , T0.[U_TX_DtComp] as [DataCompetencia]
		    , T0.[U_TX_TotFatCom] as [ValorTotalFaturaComercial]
            , T0.[BPLId]
        FROM [{4}]..ODLN T0
        INNER JOIN [ModeloFiscalReferencia] T1 on T1.[Referencia] = T0.[Model]
        INNER JOIN [Entidade] T2 on T2.[ID] = {5}

        where T1.[ModeloFiscal] in ('21', '22') and Canceled <> 'C'

        {6}

    ) MOV

    where MOV.[TaxDate] between '{7:yyyy-MM-dd}' and '{8:yyyy-MM-dd}'

    {9}

    {10}

    {11}

    {12}

    ", !Connection.Instance.IsHana ? "SET DATEFORMAT YMD;" : string.Empty, companyDb, entidadeId, campoUsuarioExiste && apenasPDFNaoGerado ? "and isnull(T0.[U_TX_PDV_NF_21_22_Gerado], '0') = '0'" : string.Empty, companyDb, entidadeId,
        campoUsuarioExiste && apenasPDFNaoGerado ? "and isnull(T0.[U_TX_PDV_NF_21_22_Gerado], '0') = '0'" : string.Empty, dataInicial, dataFinal,
        !string.IsNullOrEmpty(modelo) && modelo != "00" ? "and MOV.[ModeloFiscal] = '" + EscaparAspas(modelo) + "'" : string.Empty,
        !string.IsNullOrEmpty(situacao) && situacao != "99" ? "and MOV.[Situacao] = '" + EscaparAspas(situacao) + "'" : string.Empty,
        !string.IsNullOrEmpty(cardCode) ? "and MOV.[CardCode] = '" + EscaparAspas(cardCode) + "'" : string.Empty,
        bplId != 0 ? string.Format("and MOV.[BPLId] = {0}", bplId) : string.Empty);
            return notasConsulta.ConvertSql();
        }

        /// <summary>
        /// The user field is checked on OINV only. apenasPDFNaoGerado keeps its default false here,
        /// so notes are returned whether or not their PDF was already generated.
        /// </summary>
        public List<NotaFiscalModelo21_22> ObterNotasFiscaisModelo21_22(ParametrosNotaModelo21_22 parametrosNotaModelo21_22)
        {
            var campostipoPDFExiste = TaxAuxiliar.ExisteCampoDeUsuario("OINV", "TX_PDV_NF_21_22_Gerado", parametrosNotaModelo21_22.Entidade.CompanyDb);
            var consultaNotas = ObterConsultaNotasModelo21_22(parametrosNotaModelo21_22.Entidade.CompanyDb, parametrosNotaModelo21_22.DataInicial, parametrosNotaModelo21_22.DataFinal, parametrosNotaModelo21_22.Modelo, parametrosNotaModelo21_22.Situacao, parametrosNotaModelo21_22.CardCode, parametrosNotaModelo21_22.Entidade.BusinessPlaceId, campostipoPDFExiste, parametrosNotaModelo21_22.Entidade.ID);
            var dataTable = ObterNotasApartirDeUmDataTable(consultaNotas);

            return ObterNotasFiscaisModelo21_22APartirDataTable(dataTable, parametrosNotaModelo21_22);
        }

        /// <summary>
        /// The query runs inside a TransManager transaction on "default", and Complete is called
        /// before the scope is disposed.
        /// </summary>
        private DataTable ObterNotasApartirDeUmDataTable(string query)
        {
            DataTable consulta;

            using (var trans = TransManager.GetTrans("default", true))
            {
                consulta = Connection.Instance.SqlServerQuery(query);

                trans.Complete();
            }

            return consulta;
        }

        /// <summary>
        /// DocLanc and DocDate are both filled from the DocDate column, and Entidade comes from the
        /// parameters rather than from the row.
        /// </summary>
        private List<NotaFiscalModelo21_22> ObterNotasFiscaisModelo21_22APartirDataTable(DataTable dataTable, ParametrosNotaModelo21_22 parametrosNotaModelo21_22)
        {
            var listaDeNotasFiscais = new List<NotaFiscalModelo21_22>();

            foreach (DataRow linha in dataTable.Rows)
            {
                var nota = new NotaFiscalModelo21_22();

                nota.Serial = linha.ObterValorInt(GaldeZa.DI.TabelasTemporarias.MovFiscal.FieldsName.Serial);
                nota.DocEntry = linha.ObterValorInt(GaldeZa.DI.TabelasTemporarias.MovFiscal.FieldsName.DocEntry);
                nota.Model = linha.ObterValorString("ModeloFiscal");
                nota.SeriesStr = linha.ObterValorString(GaldeZa.DI.TabelasTemporarias.MovFiscal.FieldsName.SeriesStr);
                nota.ObjType = linha.ObterValorInt(GaldeZa.DI.TabelasTemporarias.MovFiscal.FieldsName.ObjType);
                nota.DocDate = linha.ObterValorData(GaldeZa.DI.TabelasTemporarias.MovFiscal.FieldsName.DocDate);
                nota.DocLanc = linha.ObterValorData(GaldeZa.DI.TabelasTemporarias.MovFiscal.FieldsName.DocDate);
                nota.CardCode = linha.ObterValorString(GaldeZa.DI.TabelasTemporarias.MovFiscal.FieldsName.CardCode);
                nota.CardName = linha.ObterValorString(GaldeZa.DI.TabelasTemporarias.MovFiscal.FieldsName.CardName);
                nota.Entidade = parametrosNotaModelo21_22.Entidade.ID;
                nota.TerminalTelefonico = linha.ObterValorString("NumeroTerminalTelefonico");
                nota.TerminalTelefonicoPrincipal = linha.ObterValorString("NumeroTerminalTelefonicoPrincipal");
                nota.ChaveDeAcesso = linha.ObterValorString("ChaveAutenticacao");
                nota.TipoDeUtilizacao = linha.ObterValorInt("FaseTipoUtilizacao");
                nota.TipoCliente = linha.ObterValorString("TipoCliente");
                nota.Situacao = linha.ObterValorString(GaldeZa.DI.TabelasTemporarias.MovFiscal.FieldsName.Situacao);
                nota.NumeroFiscalEletronico = linha.ObterValorString("NumeroFiscalEletronico");
                nota.DataCompetencia = linha.ObterValorData("DataCompetencia");
                nota.ValorTotalFaturaComercial = linha.ObterDecimal("ValorTotalFaturaComercial");

                listaDeNotasFiscais.Add(nota);
            }

            return listaDeNotasFiscais;
        }

        /// <summary>
        /// Processes every stored configuration. It skips entities whose OINV lacks the PDF user
        /// field and exports each note not yet marked. An error on one note is logged and the loop
        /// goes on to the next note; an error on a configuration is logged and the loop moves to
        /// the next configuration.
        /// </summary>
        public void ExecutarGeracaoPDFNotasModelo21_22(ILog log, NotaModelo22Servicos notaModelo22Servicos)
        {
            var configuracoes = DBTaxOne.GetAll<NotaModelo22Config>().ToList();

            foreach (var configuracao in configuracoes)
            {
                try
                {
                    var parametrosNotas = ObterParametrosGeracaoPDF(configuracao);
                    var campostipoPDFExiste = TaxAuxiliar.ExisteCampoDeUsuario("OINV", "TX_PDV_NF_21_22_Gerado", parametrosNotas.Entidade.CompanyDb);
                    if (!campostipoPDFExiste)
                    {
                        continue;
                    }

                    var consultaNotas = ObterConsultaNotasModelo21_22(parametrosNotas.Entidade.CompanyDb, parametrosNotas.DataInicial, parametrosNotas.DataFinal, parametrosNotas.Modelo, parametrosNotas.Situacao, parametrosNotas.CardCode, parametrosNotas.Entidade.BusinessPlaceId, campostipoPDFExiste, parametrosNotas.Entidade.ID, true);
                    log.Info($"Obtendo notas modelo 21/22 no banco - Entidade [{parametrosNotas.Entidade.ID}]-[{parametrosNotas.Entidade.RazaoSocial}].");
                    var dataTable = ObterNotasApartirDeUmDataTable(consultaNotas);
                    var listaDeNotasFiscais = ObterNotasFiscaisModelo21_22APartirDataTable(dataTable, parametrosNotas);
                    log.Info($"Notas para gerar o PDF [{listaDeNotasFiscais.Count}] - Entidade [{parametrosNotas.Entidade.ID}]-[{parametrosNotas.Entidade.RazaoSocial}].");

                    foreach (var nf in listaDeNotasFiscais)
                    {
                        log.Info($"Gerando PDF para a nota {nf.Serial} - Entidade [{parametrosNotas.Entidade.ID}]-[{parametrosNotas.Entidade.RazaoSocial}].");
                        try
                        {
                            // A null configuration makes ExecutarOpcaoArquivo load the entity's
                            // configuration for each note.
                            this.ExecutarOpcaoArquivo(nf, OpcoesDeArquivoEnum.PDF, null, notaModelo22Servicos);
                            // Marking the document means the next run's query skips it; a failed
                            // note stays unmarked and is picked up again.
                            AtualizarStatusPDFNota(parametrosNotas.Entidade.CompanyDb, nf);
                        }
                        catch (Exception exNota)
                        {
                            log.Fatal($"Erro ao gerar PDF da nota {nf.Serial} modelo 21/22 - Entidade [{parametrosNotas.Entidade.ID}]-[{parametrosNotas.Entidade.RazaoSocial}].", exNota);
                        }

                        // Checked after each note, failed or not; returning ends the whole run, so
                        // remaining notes and configurations wait for a later run.
                        if (AtingiuConsumo())
                        {
                            log.Info("Aguardando análise do Consumo de Memória");
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.Fatal($"Erro ao gerar de PDF notas modelo 21/22", ex);
                }
            }
        }

        /// <summary>
        /// The period ends on the last day of the server date's month and starts on the first of
        /// that month minus DiasAnterioresPeriodoAtual days, or minus 45 when that is 0. With 10
        /// days and a 30-day previous month, the start is day 21 of that previous month. A negative
        /// value moves the start forward into the month.
        /// </summary>
        private ParametrosNotaModelo21_22 ObterParametrosGeracaoPDF(NotaModelo22Config configuracao)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(configuracao.EntidadeId, nameof(Entidade));

            var dataServidor = DataBaseAdapter.GetServerDate();
            dataServidor = dataServidor.AddMonths(1);
            var dataFinal = new DateTime(dataServidor.Year, dataServidor.Month, 1);
            dataFinal = dataFinal.AddDays(-1);

            var dataInicial = new DateTime(dataFinal.Year, dataFinal.Month, 1);
            if (configuracao.DiasAnterioresPeriodoAtual != 0)
            {
                dataInicial = dataInicial.AddDays(configuracao.DiasAnterioresPeriodoAtual * -1);
            }
            else
            {
                dataInicial = dataInicial.AddDays(-45);
            }

            // Modelo, Situacao and CardCode are left unset, so the query adds no model, situation
            // or partner filter; the branch filter comes from the entity's BusinessPlaceId.
            return new ParametrosNotaModelo21_22
            {
                Entidade = entidade,
                DataInicial = dataInicial,
                DataFinal = dataFinal,
                ApenasPDFNaoGerado = true
            };
        }

        private void AtualizarStatusPDFNota(string companyDB, NotaFiscalModelo21_22 notaModelo21_22)
        {
            using (var trans = TransManager.GetTrans("default", true))
            {
                // The table name is "O" plus the suffix for the note's ObjType, which must map to
                // a document object type; the flag is set to '1' for that DocEntry only.
                var comando = ($"UPDATE [{companyDB}]..O{DocumentObjectType.GetTableNameSufix((eDocumentObjectType)notaModelo21_22.ObjType)} set [U_TX_PDV_NF_21_22_Gerado] = '1' where [DocEntry] = {notaModelo21_22.DocEntry}").ConvertSql();

                Connection.Instance.SqlServerExecute(comando);
                trans.Complete();
            }
        }

        /// <summary>
        /// Calls SP_NF22 with CALL and parentheses when the connection is HANA and with exec
        /// otherwise; only the company database is quote-escaped, while the three integers are
        /// inserted as they are.
        /// </summary>
        public void ExecutarProcedureGeracaoHashcode(string companyDb, int docEntry, int gerarNF, int tipoDeDocumento)
        {
            string procedure;
            if(Connection.Instance.IsHana)
            {
                 procedure = "CALL \"SP_NF22\"('{0}', \n{1}, \n{2}, \n{3}) \n".Fmt
                    (
                     EscaparAspas(companyDb),
                     docEntry,
                     gerarNF,
                     tipoDeDocumento
                    );

            }
            else
            {
                procedure = "exec \"SP_NF22\"'{0}', \n{1}, \n{2}, \n{3} \n".Fmt
                    (
                     EscaparAspas(companyDb),
                     docEntry,
                     gerarNF,
                     tipoDeDocumento
                    );
            }

            Connection.Instance.SqlServerExecute(procedure);
        }

        /// <summary>
        /// The limit is 600 because the stored value is in megabytes.
        /// </summary>
        private bool AtingiuConsumo()
        {
            const string servicoNomeDoServico = "BrineNiaServicoDeGeracaoPDFNota21_22";

            AtualizarConsumoDoServico(servicoNomeDoServico);

            var consumo = ObterConsumoDoServico(servicoNomeDoServico);

            return consumo > 600;
        }

        internal static long ObterConsumoDoServico(string servicoNomeDoServico)
        {
            // A service that was never measured reads as 0.
            if (!ConsumoDeMemoria.TryGetValue(servicoNomeDoServico, out long consumoMemoria))
                return 0;

            return consumoMemoria;
        }

        /// <summary>
        /// Looks up the service's ProcessId through WMI's Win32_Service and reads that process's
        /// private memory. Integer division turns bytes into whole megabytes, so 734,003,200 bytes
        /// becomes 700 MB, which is over the 600 MB limit. AddOrUpdate replaces any earlier value
        /// for the same service name.
        /// </summary>
        public static void AtualizarConsumoDoServico(string servicoNomeDoServico)
        {
            ManagementObject objetoGerenciado = new ManagementObject("Win32_Service.Name='" + servicoNomeDoServico + "'");
            objetoGerenciado.Get();
            Process servicoWin32EmExecucao = Process.GetProcessById(Convert.ToInt32(objetoGerenciado["ProcessId"]));
            var memorySize = servicoWin32EmExecucao.PrivateMemorySize64 / 1024 / 1024;
            ConsumoDeMemoria.AddOrUpdate(servicoNomeDoServico, memorySize, (key, valye) => memorySize);
        }
    }
}
