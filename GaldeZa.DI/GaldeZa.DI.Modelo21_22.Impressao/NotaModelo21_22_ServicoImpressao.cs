/*
 * Loads one outgoing SAP document (type code 13) with its tax extensions and per-line taxes, turns
 * it into a single header row and one row per document line, and feeds both into a FastReport
 * layout for preview, printing, PDF export or e-mail. ExecutarImpressaoPadrao is the entry point:
 * it calls DefinirInformacoesFormulario first, which fills the shared fields _entidade,
 * _notaFiscalSaida and _dadosDoRelatorio. Only then does it call one output method. The output
 * methods read those fields for layout data, file names and SAP lookups, so calling them before
 * the loading step leaves empty data sources or null fields. E-mail sending calls ExportarPDF
 * itself to get the attachment path.
 */
using FastReport;
using FastReport.Data;
using FastReport.Export;
using FastReport.Export.Pdf;
using LinqToDB.Common;
using Obberel.DI;
using Obberel.DI.B1.BusinessPartners;
using Obberel.DI.B1.Counties;
using Obberel.DI.B1.PaymentTerms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Modelo22;
using GaldeZa.DI.NotaModelo22;
using GaldeZa.Dominio.ConfiguracoesGerais.Entidades;
using GaldeZa.Dominio.Sbo.Documentos;
using GaldeZa.Dominio.Sbo.Empresas;
using TaxOne.Ecf.UI;
using TaxOne.Tipos;

namespace GaldeZa.DI.Modelo21_22.Impressao
{
    /// <summary>
    /// Holds state for one note at a time: the fields set while loading are read later by the
    /// naming, layout and e-mail steps, so one instance should not load two notes and interleave
    /// their outputs.
    /// </summary>
    public class NotaModelo21_22_ServicoImpressao : EFDContribuicoes.Relatorios.RelatorioServico
    {
        private IEmpresaDoSapConectada _empresaDoSapConectada;
        private ITodasExtensoesDosImpostosDoDocumento _extensoesDosImpostosRepo;
        private ITodosOsDocumentosDoSap _documentoRepo;
        private ITodosOsImpostosDoDocumentoDoSap _todosOsImpostosDocumentoRepo;
        private GaldeZa.Dominio.ConfiguracoesGerais.Entidades.ITodasAsEntidades _entidadeRepo;
        /// <summary>
        /// Maps a data source name to its row collection; the keys must match the data source names
        /// that the .frx layouts expect, because each key is looked up with GetDataSource.
        /// </summary>
        private Dictionary<string, IEnumerable> _dadosDoRelatorio;
        /// <summary>
        /// Entity loaded by DefinirirPropriedades; its CompanyDb selects the SAP database for every
        /// later business object and SQL lookup.
        /// </summary>
        private Entidade _entidade;
        /// <summary>
        /// Document loaded by DefinirirPropriedades, with ExtensoesDosImpostos and each line's
        /// ImpostosDaLinha already attached.
        /// </summary>
        private DocumentoDoSap _notaFiscalSaida;
        /// <summary>
        /// Every dependency is optional; any argument left null is filled from the container by
        /// InjetarCasoNulo, and a supplied instance is kept as given.
        /// </summary>
        public NotaModelo21_22_ServicoImpressao(IEmpresaDoSapConectada empresaDoSapConectada = null,
                                      ITodasExtensoesDosImpostosDoDocumento todasExtensoesDosImpostosDoDocumento = null,
                                      ITodosOsDocumentosDoSap todosOsDocumentosDoSap = null,
                                      ITodosOsImpostosDoDocumentoDoSap todosOsImpostosDoDocumentoDoSap = null,
                                      GaldeZa.Dominio.ConfiguracoesGerais.Entidades.ITodasAsEntidades todasAsEntidades = null
        )
        {
           
            _empresaDoSapConectada = empresaDoSapConectada;
            _extensoesDosImpostosRepo = todasExtensoesDosImpostosDoDocumento;
            _documentoRepo = todosOsDocumentosDoSap;
            _entidadeRepo = todasAsEntidades;
            _todosOsImpostosDocumentoRepo = todosOsImpostosDoDocumentoDoSap;
            // Starts empty so an output method called before loading registers no data sources
            // instead of failing when it loops over a null dictionary.
            _dadosDoRelatorio = new Dictionary<string, IEnumerable>();
            // Must run after the assignments above, because it only resolves the fields that are
            // still null.
            InjetarCasoNulo();
        }

        private void InjetarCasoNulo()
        {
            // The ?? keeps a dependency passed to the constructor and asks the container only for
            // a missing one.
            _empresaDoSapConectada = _empresaDoSapConectada ?? this.Resolve<IEmpresaDoSapConectada>();
            _extensoesDosImpostosRepo = _extensoesDosImpostosRepo ?? this.Resolve<ITodasExtensoesDosImpostosDoDocumento>();
            _documentoRepo = _documentoRepo ?? this.Resolve<ITodosOsDocumentosDoSap>();
            _entidadeRepo = _entidadeRepo ?? this.Resolve<GaldeZa.Dominio.ConfiguracoesGerais.Entidades.ITodasAsEntidades>();
            _todosOsImpostosDocumentoRepo = _todosOsImpostosDocumentoRepo ?? this.Resolve<ITodosOsImpostosDoDocumentoDoSap>();
        }

        /// <summary>
        /// Does not load the note's data; it saves a prepared report using whatever
        /// _dadosDoRelatorio holds at that moment, which is empty unless
        /// DefinirInformacoesFormulario ran earlier.
        /// </summary>
        public void CriarNovoRelatorio(GaldeZa.DI.Modelo22.NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            MemoryStream bytesDoArquivoDoRelatorio = ObterLayoutPadrao(notaFiscalModelo21_22);
            CrirNovoRelatorioParaDesenhar(bytesDoArquivoDoRelatorio,_dadosDoRelatorio);
        }

        /// <summary>
        /// Esse método prepara o relatório com as fontes de dados e salva o layout em um arquivo .frx
        /// </summary>
        /// <param name="bytesDoArquivoDoRelatorio">representação binária de um arquivo .frx</param>
        /// <param name="dadosDoRelatorio">Fonte d edados para o relatório</param>
        public string CrirNovoRelatorioParaDesenhar(MemoryStream bytesDoArquivoDoRelatorio, Dictionary<string, IEnumerable> dadosDoRelatorio, Dictionary<string,object> variaveis = null)
        {

            // Each call builds its own Report from the layout stream, so no FastReport state is
            // shared between calls.
            Report _relatorio = new Report();
            _relatorio.Load(bytesDoArquivoDoRelatorio);

            foreach (var item in dadosDoRelatorio)
            {
                // First pass: every collection is registered under its dictionary key so the
                // layout can bind to it by name.
                _relatorio.RegisterData(item.Value, item.Key);
            }
            // Second pass enables each registered source so the report actually reads its rows
            // when preparing.
            foreach (var item in dadosDoRelatorio)
            {
                _relatorio.GetDataSource(item.Key).Enabled = true;
            }

            // Prepares the report before saving, so the saved file contains the data that was
            // registered above.
            _relatorio.Report.Prepare();
            // Fixed output path; the method returns it so the caller can open the saved file.
            string resultado = "C:\\Relatorio\\NotaModelo21_22.frx";
            _relatorio.Save(resultado);
            return resultado;
        
        }

        /// <summary>
        /// Opens an on-screen preview of the layout chosen by the note's configuration, filled with
        /// the currently loaded data.
        /// </summary>
        public void VisualizarRelatorio(GaldeZa.DI.Modelo22.NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            MemoryStream bytesDoArquivoDoRelatorio = ObterLayoutPadrao(notaFiscalModelo21_22);
            AbrirRelatorio(bytesDoArquivoDoRelatorio);
        }

        /// <summary>
        /// Order matters: DefinirirPropriedades must run first because the header and line builders
        /// read _entidade and _notaFiscalSaida, which it sets.
        /// </summary>
        private void DefinirInformacoesFormulario(GaldeZa.DI.Modelo22.NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            DefinirirPropriedades(notaFiscalModelo21_22);
            CabecalhoNota21_22 cabecalhoNota21_22 = ObterCabecalhoNota21_22(notaFiscalModelo21_22);
            List<LinhaNota21_22> linhaNota21_22 = ObterLinhasNota2122();
            // The header is wrapped in a one-element list because a data source needs a
            // collection, so the layout sees exactly one header row.
            List<CabecalhoNota21_22> listaCabecalhoNota21_22 = new List<CabecalhoNota21_22> { cabecalhoNota21_22 };

            // Replaces the whole dictionary, so data from a previous note does not remain; the two
            // keys are the source names the layouts bind to.
            _dadosDoRelatorio = new Dictionary<string, IEnumerable>
            {
                { "CabecalhoNota21_22", listaCabecalhoNota21_22 },
                { "LinhasNota21_22", linhaNota21_22 },

            };
        }

        public void ImprimirRelatorio(GaldeZa.DI.Modelo22.NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            var bytesDoArquivoDoRelatorio = ObterLayoutPadrao(notaFiscalModelo21_22);
            Imprimir(bytesDoArquivoDoRelatorio,notaFiscalModelo21_22);
        }

        /// <summary>
        /// Fills the header in three parts, from the issuing entity, from the document itself and
        /// from the business partner; each part writes its own header fields.
        /// </summary>
        private CabecalhoNota21_22 ObterCabecalhoNota21_22(GaldeZa.DI.Modelo22.NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            CabecalhoNota21_22 cabecalhoNota21_22 = new CabecalhoNota21_22();
            DefinirInformacoesEntidade(cabecalhoNota21_22, notaFiscalModelo21_22);
            DefinirInformacoesCabecalhoNota(cabecalhoNota21_22, notaFiscalModelo21_22);
            DefinirInformacoesParceiroNegocio(cabecalhoNota21_22);
            return cabecalhoNota21_22;
        }

        /// <summary>
        /// Builds one report row per document line, in the order of _notaFiscalSaida.Linhas.
        /// </summary>
        private List<LinhaNota21_22> ObterLinhasNota2122()
        {
            List<LinhaNota21_22> linhasNota_21_22 = new List<LinhaNota21_22>();
            DefinirInformacoesLinhaNota(linhasNota_21_22);
            return linhasNota_21_22;
        }

        /// <summary>
        /// Loads the entity and the document, then attaches taxes to each line; everything else in
        /// the class depends on the fields set here.
        /// </summary>
        private void DefinirirPropriedades(GaldeZa.DI.Modelo22.NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            _entidade = _entidadeRepo.ObterPorId(notaFiscalModelo21_22.Entidade);

            // When the connected company has no database name, the entity's is copied into the
            // shared connected-company object, so later repository calls and SQL that read it use
            // the entity's database.
            if (_empresaDoSapConectada.CompanyDb.IsNullOrEmpty())
            {
                _empresaDoSapConectada.CompanyDb = _entidade.CompanyDb;
            }
            
            // The same type code 13 is passed to the document, extension and line-tax repositories
            // so all three refer to the same document.
            _notaFiscalSaida = _documentoRepo.ObterDocumentoDoSapPor(_empresaDoSapConectada, notaFiscalModelo21_22.DocEntry, 13);
            _notaFiscalSaida.ExtensoesDosImpostos = _extensoesDosImpostosRepo.ObterPorDocumento(_empresaDoSapConectada, 13, notaFiscalModelo21_22.DocEntry);
           
            // Taxes for all lines come back from one query and are distributed by LineNum below;
            // the trailing null argument is passed through unchanged.
            var impostosDasLinhas = _todosOsImpostosDocumentoRepo.ObterPor(_empresaDoSapConectada, new[] { new IdDoDocumento { DocEntry = _notaFiscalSaida.DocEntry, TipoDoDocumento = 13 } }, null);

            foreach (var linha in _notaFiscalSaida.Linhas)
            {
                linha.ImpostosDaLinha = impostosDasLinhas
                    .Where(x => x.LineNum == linha.LineNum)
                    .ToArray();
            }
        }

        /// <summary>
        /// Issuer block of the header; the address type is read from the TaxOne database and the
        /// city from the SAP county table.
        /// </summary>
        private void DefinirInformacoesEntidade(CabecalhoNota21_22 cabecalhoNota21_22,GaldeZa.DI.Modelo22.NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            var _tipoEndereco = DBTaxOne.GetByKey<General.AddressType>(_entidade.TipoEndereco, "AddressType");
            var municipio = ObterMunicipio(_entidade.Municipio);

            cabecalhoNota21_22.NomeEntidade = _entidade.RazaoSocial;                                                                                 
            // Parts are joined with single spaces even when empty: type "Rua", street "A", number
            // "10", district "Centro" and an empty complement give "Rua A 10 Centro ".
            cabecalhoNota21_22.EnderecoEntidade = _tipoEndereco.Name + " " + _entidade.Endereco + " " + _entidade.Numero + " " + _entidade.Bairro + " " + _entidade.Complemento;
            // With a municipality code of 0 the county is empty, so the city shows as "-" followed
            // by the state.
            cabecalhoNota21_22.CidadeEntidade = municipio.Name + "-" + _entidade.UF;
            cabecalhoNota21_22.CNPJEntidade = _entidade.CNPJ;
            cabecalhoNota21_22.IEEntidade = _entidade.IE;
            cabecalhoNota21_22.IMEntidade = _entidade.IM;
            cabecalhoNota21_22.CEPEntidade = _entidade.CEP;
            // DDD "11" and phone "5555-0000" give "(11) 5555-0000".
            cabecalhoNota21_22.FoneEntidade = "(" + _entidade.FoneDDD + ") " +  _entidade.Fone;
        }

        /// <summary>
        /// Returns an empty County instead of null in both the "no code" and "not found" cases, so
        /// callers can read Name without a null check.
        /// </summary>
        private Obberel.DI.B1.Counties.County ObterMunicipio(int codigoMunicipio)
        {
            County municipio = new County(_entidade.CompanyDb);
            // Code 0 means no municipality, and the query is skipped entirely.
            if (codigoMunicipio == 0)
            {
                return municipio;
            }
            TableQuery consulta = new TableQuery(municipio, false);
            consulta.Where.Add(new QueryParam(municipio.Collumns[County.FieldsName.AbsId], eCondition.EQ, codigoMunicipio));
            // The first county with a matching AbsId is used, with the empty county as the
            // fallback when none matches.
            return municipio.FillCollection(consulta).FirstOrDefault() ?? municipio;
        }

        /// <summary>
        /// Reads the description of the first line's CFOP code from the company's OCFP table; on a
        /// document with no lines, First() throws InvalidOperationException.
        /// </summary>
        private string GetCfopName()
        {
            var sqlQuery = ConvertExtension.ConvertSql($@"

                select
                    [Descrip]
                from [{_entidade.CompanyDb}]..[OCFP]
                where [Code] = {_notaFiscalSaida.Linhas.First().CFOPCode}

            ");

            return Connection.Instance.SqlExecuteScalar<string>(sqlQuery);
        }

        /// <summary>
        /// Document block of the header: number, dates, series, CFOP, authentication key, notes,
        /// title, model, logo and payment term.
        /// </summary>
        private void DefinirInformacoesCabecalhoNota(CabecalhoNota21_22 cabecalhoNota21_22, GaldeZa.DI.Modelo22.NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            cabecalhoNota21_22.NumeroNota = _notaFiscalSaida.Serial;
            cabecalhoNota21_22.DataEmissao = _notaFiscalSaida.DocDate;
            // The due date is preformatted as text, while DataEmissao keeps the date value for the
            // layout to format.
            cabecalhoNota21_22.DataVencimento = _notaFiscalSaida.DocDueDate.ToString("dd/MM/yyyy");
            cabecalhoNota21_22.Serie = _notaFiscalSaida.SeriesStr;
            // Only the first line's CFOP is shown, so a document whose lines carry different codes
            // prints the first one.
            cabecalhoNota21_22.CFOP = _notaFiscalSaida.Linhas.First().CFOPCode;
            cabecalhoNota21_22.CFOPDescrip = GetCfopName();
            cabecalhoNota21_22.ChaveHash = ObterHashCode();
            cabecalhoNota21_22.Observacoes = ObterObservacoes(notaFiscalModelo21_22);
            cabecalhoNota21_22.ObservacoesFiscais = _notaFiscalSaida.Comments;

            // Only SaidaComunicacao gives the "COMUNICAÇÃO" title and "Modelo 21"; every other
            // model value gives "TELECOMUNICAÇÃO" and "Modelo 22".
            cabecalhoNota21_22.Titulo = (_notaFiscalSaida.ModelEnum == eDocumentModelID.SaidaComunicacao) ? "COMUNICAÇÃO" : "TELECOMUNICAÇÃO";
            cabecalhoNota21_22.Modelo = (_notaFiscalSaida.ModelEnum == eDocumentModelID.SaidaComunicacao) ? "Modelo 21" : "Modelo 22";
            cabecalhoNota21_22.Situacao = notaFiscalModelo21_22.Situacao;

            // An image id of 0 means no logo; otherwise the archive is written out and the
            // returned path is stored for the layout to load.
            if (notaFiscalModelo21_22.Configuracoes.ImageArchiveId != 0)
            {
                string logo = GaldeZa.DI.Archives.ArchiveService.SaveFileAt(notaFiscalModelo21_22.Configuracoes.ImageArchiveId);
                cabecalhoNota21_22.Logotipo = logo;
            }

            // The payment term is loaded by GroupNum from the entity's company database, and its
            // name is printed as the payment form.
            PaymentTerm paymentTerm = new PaymentTerm(_entidade.CompanyDb)
            {
                GroupNum = _notaFiscalSaida.GroupNum,
            };
            paymentTerm.GetByKey();
            cabecalhoNota21_22.FormaPagamento = paymentTerm.PymntGroup;
        }

        /// <summary>
        /// Concatenates the configured text, then the document header, footer and comments, each
        /// only when its flag is on and the text is non-empty, with a "\n" before each added part.
        /// </summary>
        private string ObterObservacoes(GaldeZa.DI.Modelo22.NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            string observacoes = string.Empty;
            NotaModelo22Config config = notaFiscalModelo21_22.Configuracoes;

            if (!string.IsNullOrEmpty(config.Observacoes))
            {
                observacoes += config.Observacoes;
            }

            if (config.ConcatenarObsAberturaNoPdf && !string.IsNullOrEmpty(_notaFiscalSaida.Header))
            {
                // Lone "\r" becomes "\r\n": with config "A" and header "x\ry", the result is
                // "A\nx\r\ny". With no config text the result starts with "\n".
                observacoes += "\n" + _notaFiscalSaida.Header.Replace("\r", "\r\n");
            }

            if (config.ConcatenarObsEncerramentoNoPdf && !string.IsNullOrEmpty(_notaFiscalSaida.Footer))
            {
                observacoes += "\n" + _notaFiscalSaida.Footer.Replace("\r", "\r\n");
            }

            if (config.ConcatenarObsObservacoesNoPdf && !string.IsNullOrEmpty(_notaFiscalSaida.Comments))
            {
                // The same comments also go to ObservacoesFiscais, so with this flag on they
                // appear in both header fields.
                observacoes += "\n" + _notaFiscalSaida.Comments.Replace("\r", "\r\n");
            }

            return observacoes;
        }
        /// <summary>
        /// Recipient block of the header, taken mostly from the document's tax extensions; the
        /// business partner object is loaded only for its phone numbers.
        /// </summary>
        private void DefinirInformacoesParceiroNegocio(CabecalhoNota21_22 cabecalhoNota21_22)
        {
            BusinessPartner parceiro = new BusinessPartner(_entidade.CompanyDb);
            parceiro.GetByKey(_notaFiscalSaida.CardCode);

            // An empty CountyS becomes code 0, which ObterMunicipio turns into an empty county
            // without querying.
            int codigoMunicipio = string.IsNullOrEmpty(_notaFiscalSaida.ExtensoesDosImpostos.CountyS) ? 0 : _notaFiscalSaida.ExtensoesDosImpostos.CountyS.To<int>();
            var municipio = ObterMunicipio(codigoMunicipio);
            cabecalhoNota21_22.NomeTomador = _notaFiscalSaida.CardName;
            cabecalhoNota21_22.EnderecoTomador = _notaFiscalSaida.ExtensoesDosImpostos.AddrTypeS.PrimeiraLetraMaiuscula() + " " + _notaFiscalSaida.ExtensoesDosImpostos.StreetS + " " + _notaFiscalSaida.ExtensoesDosImpostos.StreetNoS + " " + _notaFiscalSaida.ExtensoesDosImpostos.BuildingS + " " +  _notaFiscalSaida.ExtensoesDosImpostos.BlockS;
            cabecalhoNota21_22.CidadeTomador = municipio.Name.PrimeiraLetraMaiuscula() + " " + _notaFiscalSaida.ExtensoesDosImpostos.State;
            cabecalhoNota21_22.CEPTomador = _notaFiscalSaida.ExtensoesDosImpostos.ZipCodeS;
            cabecalhoNota21_22.IETomador = _notaFiscalSaida.ExtensoesDosImpostos.TaxId1;
            // Null tax ids are turned into empty strings so the Equals check below cannot throw.
            string tithoo00 = _notaFiscalSaida.ExtensoesDosImpostos.TaxId0 != null ? _notaFiscalSaida.ExtensoesDosImpostos.TaxId0 : string.Empty;
            string tithoo04 = _notaFiscalSaida.ExtensoesDosImpostos.TaxId4 != null ? _notaFiscalSaida.ExtensoesDosImpostos.TaxId4 : string.Empty;
            // TaxId0 wins when non-empty: TaxId0 null and TaxId4 "X" give "X", and both empty give
            // an empty string.
            cabecalhoNota21_22.CFFCNPJTomador = (!tithoo00.Equals(string.Empty)) ? tithoo00 : tithoo04 ;
            cabecalhoNota21_22.FoneTomador = ObterTelefone(parceiro);
        }

        /// <summary>
        /// The entity's PartnerTelephoneId chooses how the two partner phone fields are combined.
        /// </summary>
        private string ObterTelefone(BusinessPartner parceiro)
        {
            switch (_entidade.PartnerTelephoneId)
            {
                case 0:
                    return parceiro.Phone1;

                // Phone1 is treated as the area code: Phone1 "11" and Phone2 "5555-0000" give
                // "(11) 5555-0000".
                case 1:
                    return "(" + parceiro.Phone1 + ") " + parceiro.Phone2;

                // Same format with the fields swapped, for partners whose area code is kept in
                // Phone2.
                case 2:
                    return "(" + parceiro.Phone2 + ") " + parceiro.Phone1;
            }

            // Any value other than 0, 1 or 2 falls back to Phone1 alone.
            return parceiro.Phone1;
        }

        /// <summary>
        /// Reads U_ChaveAutenticacao from the company's OINV row with the document's DocEntry; the
        /// result is stored as the header's ChaveHash.
        /// </summary>
        private string ObterHashCode()
        {
            var sqlQuery = ConvertExtension.ConvertSql($@"

                select
                    [U_ChaveAutenticacao]
                from [{_entidade.CompanyDb}]..[OINV]
                where [DocEntry] = {_notaFiscalSaida.DocEntry}

            ");

            return Connection.Instance.SqlExecuteScalar<string>(sqlQuery);
        }

        /// <summary>
        /// Returns the staType of the line tax row whose tax category is linked in the TaxOne
        /// database to this entity with TipoImpostoId 1; the connected company's database is used
        /// for the SAP tables.
        /// </summary>
        private int ObterIdIcms(int docEntry, int entidadeId, int lineNum)
        {
          
            // The TaxOne database name is needed because EntidadeCategoriaImposto lives there, not
            // in the SAP company database.
            var baseDados = DBTaxOne.DBName();  
            var sqlQuery = ConvertExtension.ConvertSql(
               $@"SELECT
	                    [T0].[staType]
                        FROM [{_empresaDoSapConectada.CompanyDb}]..[INV4] T0  INNER JOIN [{_empresaDoSapConectada.CompanyDb}]..[OSTT] T1  ON 	[T0].[staType] =[T1].[AbsId]
                         INNER JOIN [{_empresaDoSapConectada.CompanyDb}]..[ONFT] T2  ON 	[NfTaxId] = [T2].[AbsId]
                         INNER JOIN [{baseDados}]..[EntidadeCategoriaImposto] T3  ON 	[T2].[AbsId] = [T3].[CategoriaImpostoId]
                         WHERE
                        ( 	[T0].[DocEntry] ={docEntry}
	                         AND [T0].[LineNum] ={lineNum}
	                         AND [T3].[TipoImpostoId] =1
	                         AND [T3].[EntidadeId] ={entidadeId}
                        )");

            // The scalar is read as int; the staType found here is then matched against the line's
            // tax rows.
            return Connection.Instance.SqlExecuteScalar<int>(sqlQuery);
        }

        /// <summary>
        /// Builds the report rows; a line with no matching tax row gets zero for both the base and
        /// the rate.
        /// </summary>
        private void DefinirInformacoesLinhaNota(List<LinhaNota21_22> linhasNota_21_22)
        {
            foreach (var linhaNotaFiscal in _notaFiscalSaida.Linhas)
            {
                // ObterIdIcms sits inside the predicate, so its query runs once for each tax row
                // checked, until one matches.
                var impostoIcms = linhaNotaFiscal.ImpostosDaLinha.FirstOrDefault(x => x.staType == ObterIdIcms(linhaNotaFiscal.DocEntry, _entidade.ID, linhaNotaFiscal.LineNum));
                    
                var linhaNota21_22 = new LinhaNota21_22
                {
                    CodigoItem = linhaNotaFiscal.ItemCode,
                    DescricaoItem = linhaNotaFiscal.Dscription,
                    TotalLinha = linhaNotaFiscal.LineTotal,
                    BaseICMS = impostoIcms == null  ? decimal.Zero: impostoIcms.BaseSum,
                    AliquotaICMS = impostoIcms == null? decimal.Zero: impostoIcms.TaxRate / 100
                };

                linhasNota_21_22.Add(linhaNota21_22);
            }
        }

        /// <summary>
        /// Same registration as CrirNovoRelatorioParaDesenhar but from the field, with null
        /// collections replaced by string.Empty; it leaves preparation to the caller.
        /// </summary>
        private Report ObterRelatorioFastReport(MemoryStream bytesDoArquivoDoRelatorio)
        {
            Report _relatorio = new Report();
            _relatorio.Load(bytesDoArquivoDoRelatorio);
            foreach (var item in _dadosDoRelatorio)
            {
                _relatorio.RegisterData(item.Value ?? string.Empty, item.Key);
            }

            foreach (var item in _dadosDoRelatorio)
            {
                _relatorio.GetDataSource(item.Key).Enabled = true;
            }

            return _relatorio;
        }

        public void AbrirRelatorio(MemoryStream bytesDoArquivoDoRelatorio)
        {
            Report _relatorio = ObterRelatorioFastReport(bytesDoArquivoDoRelatorio);
            // Prepare must come before Show so the preview contains rendered pages.
            _relatorio.Prepare();
            _relatorio.Show();
        }

        public void Imprimir(MemoryStream bytesDoArquivoDoRelatorio, GaldeZa.DI.Modelo22.NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            Report _relatorio = ObterRelatorioFastReport(bytesDoArquivoDoRelatorio);
            _relatorio.Prepare();
            // Prints the prepared pages to the printer named in the note's configuration.
            _relatorio.PrintPrepared(new PrinterSettings {PrinterName = notaFiscalModelo21_22.Configuracoes.Impressora }  );
        }

        /// <summary>
        /// LayoutPadrao 2 selects the layout with ICMS values; any other value selects the default
        /// layout.
        /// </summary>
        public MemoryStream ObterLayoutPadrao(NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            if (notaFiscalModelo21_22.Configuracoes.LayoutPadrao == 2)
            {
                return ObterArquivoRelatorio("NotaModelo21_22_ValorICMS.frx");
            }

            return ObterArquivoRelatorio("NotaModelo21_22.frx");
        }

        /// <summary>
        /// Returns the PDF path; when a file with that path already exists, it is returned without
        /// being exported again.
        /// </summary>
        public string ExportarPDF(NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            var bytesDoArquivoDoRelatorio=  ObterLayoutPadrao(notaFiscalModelo21_22);
            Report _relatorio = ObterRelatorioFastReport(bytesDoArquivoDoRelatorio);
            // The report is prepared even when the file already exists, so the database-backed
            // data has to be loaded either way.
            _relatorio.Prepare(false);

            PDFExport pdfExport = new PDFExport
            {
                OpenAfterExport = false
            };
            string caminhoCompletoComNomeDoArquivo = Path.Combine(ObterCaminhoArquivo(notaFiscalModelo21_22), ObterNomeAquivo(notaFiscalModelo21_22) + ".pdf");
            // The name depends only on the branch, serial and series, so a second export of the
            // same note reuses the earlier file instead of overwriting it.
            if (File.Exists(caminhoCompletoComNomeDoArquivo))
            {
                return caminhoCompletoComNomeDoArquivo;
            }

            pdfExport.Export(_relatorio, caminhoCompletoComNomeDoArquivo);
            // Clears the exporter and the report after writing, so the prepared pages are not kept
            // in memory.
            pdfExport.Clear();
            _relatorio.Clear();
            return caminhoCompletoComNomeDoArquivo;
        }

        /// <summary>
        /// Throws when no directory is configured; this aborts both PDF export and e-mail, because
        /// e-mail exports first.
        /// </summary>
        private string ObterCaminhoArquivo(NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            if (string.IsNullOrEmpty(notaFiscalModelo21_22.Configuracoes.CaminhoDoDiretorio))
            {
                throw new Exception("Não existe um diretorio configurado para esta entidade. Escolha um diretório em Notas Fiscais modelos 21/22 - Configurações");
            }
            return notaFiscalModelo21_22.Configuracoes.CaminhoDoDiretorio;
        }

        /// <summary>
        /// BusinessPlaceId 3, serial 120 and series "A" give "Nota_Nr3_120_A"; with no branch the
        /// result is "Nota_Nr120_A".
        /// </summary>
        private string ObterNomeAquivo(NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            if (MultiFilial(notaFiscalModelo21_22))
            {
                return $"Nota_Nr{_entidade.BusinessPlaceId}_{_notaFiscalSaida.Serial}_{_notaFiscalSaida.SeriesStr}";
            }
            return $"Nota_Nr{_notaFiscalSaida.Serial}_{_notaFiscalSaida.SeriesStr}";
        }

        private bool MultiFilial(NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {

            // decimal.Zero.To<int>() is 0, so any positive BusinessPlaceId counts as multi-branch.
            return _entidade.BusinessPlaceId > decimal.Zero.To<int>();
        }

        /// <summary>
        /// Requires a recipient e-mail; the message, with the exported PDF attached, is fully built
        /// before the SMTP client is created and the message is sent.
        /// </summary>
        public void EnviarEmail(NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            if (string.IsNullOrEmpty(notaFiscalModelo21_22.Tomador.Email))
            {
                throw new Exception("E-mail do tomador " + notaFiscalModelo21_22.Tomador.RazaoSocial + " não informado");
            }

            MailMessage mensagemEmail = ObterMensagemEmail(notaFiscalModelo21_22);

            SmtpClient servidor = ObterClienteSmpt(notaFiscalModelo21_22);
            servidor.Send(mensagemEmail);
        }

        /// <summary>
        /// Host, port and TLS come from the note's configuration; the sender address doubles as the
        /// login user.
        /// </summary>
        private SmtpClient ObterClienteSmpt(NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            return new SmtpClient
            {
                Host = notaFiscalModelo21_22.Configuracoes.ServidorSMTP,
                UseDefaultCredentials = false,
                Credentials = ObterCretenciais(notaFiscalModelo21_22),
                Port = notaFiscalModelo21_22.Configuracoes.Porta,
                EnableSsl = notaFiscalModelo21_22.Configuracoes.AtivarTLS
            };
        }

        private MailMessage ObterMensagemEmail(NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            // The recipient's e-mail is the first To address; the partner's contacts are added to
            // it below.
            MailMessage email = new MailMessage(notaFiscalModelo21_22.Configuracoes.EmailRemetente, notaFiscalModelo21_22.Tomador.Email)
            {
                Subject = ObterAssunto(notaFiscalModelo21_22).Replace('\r', ' ').Replace('\n', ' '),
                Body = notaFiscalModelo21_22.Configuracoes.Mensagem,
                IsBodyHtml = true
            };
            // Each contact becomes an extra To address; the PDF is exported here, so a missing
            // directory stops the e-mail.
            DefinirEnviarParaContatos(email, notaFiscalModelo21_22);
            AdicionarAnexos(ObterAnexos(notaFiscalModelo21_22), email);

            if (!string.IsNullOrEmpty(notaFiscalModelo21_22.Configuracoes.CopiaPara))
            {
                // CopiaPara is passed as a single string, which MailAddressCollection.Add parses
                // and which may hold several comma-separated addresses.
                email.CC.Add(notaFiscalModelo21_22.Configuracoes.CopiaPara);
            }

            return email;
        }

        private NetworkCredential ObterCretenciais(NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            return new NetworkCredential
            {
                UserName = notaFiscalModelo21_22.Configuracoes.EmailRemetente,
                Password = notaFiscalModelo21_22.Configuracoes.Senha
            };
        }

        /// <summary>
        /// With a custom subject, the configured template is filled using the keyword map from
        /// CamposCustomizados; otherwise the PDF file name is used as the subject.
        /// </summary>
        private string ObterAssunto(NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            if (notaFiscalModelo21_22.Configuracoes.AssuntoPersonalizado)
            {
                StringTamplate stringTamplate = new StringTamplate(CamposCustomizados(notaFiscalModelo21_22), notaFiscalModelo21_22.Configuracoes.Assunto);
                return stringTamplate.ObterAssunto();
            }

            return ObterNomeAquivo(notaFiscalModelo21_22);
        }

        /// <summary>
        /// Mapeia as palavras chaves que podem ser inseridas no assunto do e-mail aos respectivos valores da nota.
        /// </summary>
        public Dictionary<string, string> CamposCustomizados(NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            // Values come from the note's Prestador and Tomador, not from the loaded SAP document;
            // the issuer phone has no space, for example "(11)5555-0000".
            return new Dictionary<string, string>
            {
                { "EmiCnpjCpf", notaFiscalModelo21_22.Prestador.CNPJ},
                { "EmiIEstadual", notaFiscalModelo21_22.Prestador.IE},
                { "EmiRazaoSocial", notaFiscalModelo21_22.Prestador.RazaoSocial},
                { "EmiTelefone", "(" + notaFiscalModelo21_22.Prestador.FoneDDD + ")" +notaFiscalModelo21_22.Prestador.Fone},
                { "DesCnpjCpf", notaFiscalModelo21_22.Tomador.Cnpj},
                { "DesIEstadual", notaFiscalModelo21_22.Tomador.InscricaoEntadual},
                { "DesRazaoSocial", notaFiscalModelo21_22.Tomador.RazaoSocial},
                { "DesTelefone",notaFiscalModelo21_22.Tomador.Telefone},
                { "NumeroNfse", notaFiscalModelo21_22.Serial.ToString()},
                { "DataVencimento",notaFiscalModelo21_22.DocDate.ToString("dd/MM/yyyy") }
            };
        }

        /// <summary>
        /// Keys are file paths, and a blank path is skipped instead of being passed to Attachment,
        /// which opens the file immediately.
        /// </summary>
        private void AdicionarAnexos(Dictionary<string, string> anexos, MailMessage email)
        {
            foreach (var item in anexos)
            {
                if (!string.IsNullOrWhiteSpace(item.Key))
                {
                    email.Attachments.Add(new Attachment(item.Key));
                }
            }
        }

        /// <summary>
        /// The PDF path is the key that AdicionarAnexos attaches; the value is only a label.
        /// </summary>
        private Dictionary<string, string> ObterAnexos(NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            Dictionary<string, string> anexos = new Dictionary<string, string>();
            string caminhoPdfNota = ExportarPDF(notaFiscalModelo21_22);
            anexos.Add(caminhoPdfNota, "Arquivo .pdf");
            return anexos;
        }

        private void DefinirEnviarParaContatos(MailMessage email, NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            foreach (var item in ObterListaDeContatos(notaFiscalModelo21_22))
            {
                // MailAddress throws on an empty or malformed contact e-mail, which aborts the
                // whole send.
                email.To.Add(new MailAddress(item.EMail, item.Nome));
            }
        }

        /// <summary>
        /// Turns the partner's SAP contacts into e-mail/name pairs, in the order the query returns
        /// them.
        /// </summary>
        private List<Dominio.Nfse.NotaFiscalDeServicos.Contato> ObterListaDeContatos(NotaFiscalModelo21_22 notaFiscalModelo21_22)
        {
            List<Dominio.Nfse.NotaFiscalDeServicos.Contato> listaContatos = new List<Dominio.Nfse.NotaFiscalDeServicos.Contato>();

            foreach (var item in ObterListaDeContatosDePN(notaFiscalModelo21_22.CardCode, notaFiscalModelo21_22.Entidade))
            {
                listaContatos.Add(new Dominio.Nfse.NotaFiscalDeServicos.Contato()
                {
                    EMail = item.E_MailL,
                    Nome = item.Name,
                    
                });
            }

            return listaContatos;
        }

        private List<BusinessPartnerContact> ObterListaDeContatosDePN(string cardCode, int entidadeId)
        {
            // The entity is read from the TaxOne database to get its CompanyDb, and contacts are
            // then queried there, filtered by CardCode.
            var _contato = new Obberel.DI.B1.BusinessPartners.BusinessPartnerContact(DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(entidadeId).CompanyDb);
            TableQuery consulta = new TableQuery(_contato, false);
            consulta.Where.Add(new QueryParam(_contato.Collumns[Obberel.DI.B1.BusinessPartners.BusinessPartnerContact.FieldsName.CardCode], cardCode));
            return _contato.FillCollection(consulta);
        }

        /// <summary>
        /// Loads all note data first and then runs the chosen action; any action value not listed
        /// below only loads the data.
        /// </summary>
        public void ExecutarImpressaoPadrao(GaldeZa.DI.Modelo22.NotaFiscalModelo21_22 notaFiscalModelo21_22, OpcoesDeArquivoEnum acao)
        {
            DefinirInformacoesFormulario(notaFiscalModelo21_22);

            switch (acao)
            {
                case OpcoesDeArquivoEnum.Preview:
                    VisualizarRelatorio(notaFiscalModelo21_22);
                    break;

                case OpcoesDeArquivoEnum.Email:
                    EnviarEmail(notaFiscalModelo21_22);
                    break;

                case OpcoesDeArquivoEnum.PDF:
                    ExportarPDF(notaFiscalModelo21_22);
                    break;

                case OpcoesDeArquivoEnum.Imprimir:
                    ImprimirRelatorio(notaFiscalModelo21_22);
                    break;
            }
        }
    }
}
