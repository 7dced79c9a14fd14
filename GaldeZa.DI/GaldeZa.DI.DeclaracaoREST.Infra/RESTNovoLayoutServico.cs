/*
 * Builds a municipal declaration of services taken (the REST new layout) for one apuração and
 * writes it as a semicolon-separated text file. Payables paid in the apuração period lead to the
 * paid purchase documents. These are loaded as SAP service entry notes with ISS, and their
 * retained taxes are attached. Each document becomes one detail record under a header record, and
 * the result is saved. CarregarRegistros runs that whole chain in order. GerarArquivo later
 * reloads the saved header and details and formats them into the file, so records must be loaded
 * and saved before a file can be produced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GaldeZa.Dominio.ConfiguracoesGerais.Entidades;
using GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP;
using GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.DocumentosFiscaisDeServico;
using GaldeZa.Dominio.Sbo.ContasAPagar;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using GaldeZa.DI.DeclaracaoREST.Dominio;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Ecf.UI;
using GaldeZa.Infra.FonteDeDadosFiscais.ImpostosRetidos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DeclaracaoREST.Infra
{
    public class RESTNovoLayoutServico
    {
        /// <summary>
        /// The apuração being processed. Every load, build and file step reads its entity id,
        /// period and record lists from it. It is set by the constructor that takes it, or by the
        /// first call to CarregarRegistrosSalvos.
        /// </summary>
        private RESTNovoLayoutApuracao _apuracao;
        private readonly ITodasAsEntidades _todasAsEntidades;
        private readonly ITodasAsContasAPagar _todasAsContasAPagar;
        private readonly IEstabelecimentoRepository _estabelecimentosRepository;
        private readonly ITodasNotasDeEntradaDeServico _todasNotasDeEntradaDeServico;
        private readonly ITodosOsImpostosRetidosDoDocumento _todosOsImpostosRetidosDoDocumento;

        /// <summary>
        /// Stored in each detail record's Modelo. Field [1] of the file line writes its own literal
        /// "4" and does not read this constant, so changing it here alone does not change the file.
        /// </summary>
        private const string MODELO_OUTROS_MUNICIPIOS = "4";
        /// <summary>
        /// Stored in UnidadeEconomica on each detail record. Field [21] of the file line is the
        /// literal "0" and does not read this value.
        /// </summary>
        private const string VALOR_UNIDADE_ECONOMICA = "N";

        /// <summary>
        /// Only resolves the repositories. Entidade, Estabelecimento and _apuracao stay null here,
        /// so CarregarRegistros and file generation need the constructor that takes an apuração, or
        /// at least a later apuração and data load.
        /// </summary>
        public RESTNovoLayoutServico()
        {
            _todasAsEntidades = this.Resolve<ITodasAsEntidades>();
            _todasAsContasAPagar = this.Resolve<ITodasAsContasAPagar>();
            _estabelecimentosRepository = new GaldeZa.DI.Sped.Repositories.EstabelecimentoRepositorio();
            _todasNotasDeEntradaDeServico = this.Resolve<ITodasNotasDeEntradaDeServico>();
            _todosOsImpostosRetidosDoDocumento = this.Resolve<ITodosOsImpostosRetidosDoDocumento>();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the repositories exist before
        /// CarregarDados uses them to load Entidade and Estabelecimento from the apuração's
        /// EntidadeId.
        /// </summary>
        public RESTNovoLayoutServico(RESTNovoLayoutApuracao apuracao) : this()
        {
            _apuracao = apuracao;
            CarregarDados();
        }

        public Entidade Entidade { get; set; }
        public Estabelecimento Estabelecimento { get; set; }
        public List<CabecalhoContasAPagar> CabecalhosContasAPagar { get; set; }
        public List<LinhaContasAPagar> LinhasContasAPagar { get; set; }
        public List<LinhaCabecalhoDocumentoSAP> DocumentosDeEntradaDoSap { get; set; }
        /// <summary>
        /// Dereferences Estabelecimento, so reading it before the establishment is loaded throws.
        /// </summary>
        public string Computador => PrefixoComUsuarioEMaquinaExtentions.PrefixoComUsuarioEMaquina(Estabelecimento.Codigo);

        /// <summary>
        /// Lists the saved apurações of one entity, newest DataInicial first. Each is marked Normal
        /// after loading, so it is handled as an existing record rather than as a New one like the
        /// details built in ObterRegistrosDetalhe.
        /// </summary>
        public List<RESTNovoLayoutApuracao> ObterRESTNovoLayoutApuracoesPorEntidade(int entidadeId)
        {
            var apuracao = DBGaldeZa.CreateObject<RESTNovoLayoutApuracao>();
            var query = new Obberel.DI.TableQuery(apuracao, false);
            query.Where.Add(new Obberel.DI.QueryParam(apuracao.Collumns[RESTNovoLayoutApuracao.FieldsName.EntidadeId], Obberel.DI.eCondition.e, entidadeId));
            query.OrderBy.Add(new Obberel.DI.OrderBy(new Obberel.DI.QueryParam(apuracao.Collumns[RESTNovoLayoutApuracao.FieldsName.DataInicial]), Obberel.DI.eOrder.desc));
            var apuracoes = apuracao.FillCollection<RESTNovoLayoutApuracao>(query, null).ToList();
            apuracoes.ForEach(c => c.StateRecord = Obberel.DI.eState.Normal);
            return apuracoes;
        }

        /// <summary>
        /// The order matters. Old records are dropped first so a rerun does not duplicate them.
        /// Documents and payables must be loaded before the details are built, because details read
        /// both. Saving comes last so removals and new rows are persisted together.
        /// </summary>
        public void CarregarRegistros()
        {
            RemoverRegistrosAnteriores();
            CarregarDocumentosDeEntradaDoSAPAPartirDoPagamento();
            CarregarRegistrosDetalhe();
            Salvar();
        }

        public void CarregarRegistrosSalvos(RESTNovoLayoutApuracao apuracao = null)
        {
            // An apuração already held takes priority. The argument is used only when none was
            // set, so passing a different one here does not switch to it.
            if (_apuracao == null)
                _apuracao = apuracao;

            _apuracao.PreencherRegistrosHeaderIdentificacaoPrestadorServicos();
            _apuracao.PreencherRegistrosDetalheServicosTomados();
        }

        public void GerarArquivo(string caminhoArquivo)
        {
            // File generation works only on an apuração given through the constructor or through
            // CarregarRegistrosSalvos.
            if (_apuracao == null)
                throw new Exception("Apuração não informada.");

            _apuracao.PreencherRegistrosHeaderIdentificacaoPrestadorServicos();

            if (_apuracao.RegistrosHeaderIdentificacaoPrestadorServicos == null)
                throw new Exception("Não há registros para gerar o arquivo. Execute 'Carregar Registros' primeiro.");

            // Starts the header from an empty detail list, so only what the header's own fill
            // method loads is written to the file.
            _apuracao.RegistrosHeaderIdentificacaoPrestadorServicos.RegistroDetalheServicoTomados = new List<RegistroDetalheServicoTomado>();
            _apuracao.RegistrosHeaderIdentificacaoPrestadorServicos.PreencherRegistrosHeaderIdentificacaoPrestadorServicos();

            // A header with no details is rejected in the same way as a missing header, so no file
            // is written with only a header line.
            if (_apuracao.RegistrosHeaderIdentificacaoPrestadorServicos.RegistroDetalheServicoTomados == null || !_apuracao.RegistrosHeaderIdentificacaoPrestadorServicos.RegistroDetalheServicoTomados.Any())
                throw new Exception("Não há registros para gerar o arquivo. Execute 'Carregar Registros' primeiro.");

            var nomeArquivo = GerarNomeArquivo();
            var caminhoCompleto = Path.Combine(caminhoArquivo, nomeArquivo);
            var conteudoArquivo = GerarConteudoArquivo();

            // WriteAllText replaces any existing file of the same name. With Encoding.UTF8 it also
            // writes a byte order mark at the start.
            File.WriteAllText(caminhoCompleto, conteudoArquivo, Encoding.UTF8);
        }

        private void CarregarDados()
        {
            CarregarEntidade();
            CarregarEstabelecimentos();
        }

        private void CarregarEntidade()
        {
            Entidade = _todasAsEntidades.ObterPorId(_apuracao.EntidadeId);
        }

        private void CarregarEstabelecimentos()
        {
            // The establishment is looked up with the entity id as its key, the same value used
            // for Entidade.
            Estabelecimento = _estabelecimentosRepository.GetByKey(_apuracao.EntidadeId);
        }

        /// <summary>
        /// Reloads the saved header and details so they can be marked for removal. It then replaces
        /// them with an empty list and a new header object and flags the apuração as modified. The
        /// actual deletes happen when Salvar runs at the end of CarregarRegistros.
        /// </summary>
        private void RemoverRegistrosAnteriores()
        {
            CarregarRegistrosSalvos();
            _apuracao.RegistrosDetalheServicosTomados.ForEach(c => c.Remove());
            _apuracao.RegistrosHeaderIdentificacaoPrestadorServicos.Remove();
            _apuracao.RegistrosDetalheServicosTomados = new List<RegistroDetalheServicoTomado>();
            _apuracao.RegistrosHeaderIdentificacaoPrestadorServicos = new RegistroHeaderIdentificacaoPrestadorServico();
            _apuracao.SetModifyState();
        }

        /// <summary>
        /// Builds the document list from payments, not from entry dates. A purchase document is
        /// included only if a matching payable line exists in the period. Only lines whose
        /// TipoImposto is "ISS" are kept.
        /// </summary>
        public void CarregarDocumentosDeEntradaDoSAPAPartirDoPagamento()
        {
            CarregarCabecalhoContasAPagar();
            // DocEntry values of the distinct paid purchase documents, produced by
            // CarregarLinhaContasAPagar.
            var docEntrysDeCompraPagos = LinhasContasAPagar.Select(c => c.DocEntry).ToList();

            // U_TX_OrigemIbge is requested because ObterRegistrosDetalhe reads it from
            // CamposDeUsuario to fill TributadoMunicipio. Without it, that field would always be
            // blank.
            var parametros = new ParametrosDocumentosSAP()
            {
                DocEntrys = docEntrysDeCompraPagos,
                EntidadeId = Estabelecimento.Codigo,
                DBGaldeZa = new DBGaldeZa().DataBaseName,
                BPLId = Estabelecimento.BusinessPlaceId,
                ObjType = 18,
                CamposDeUsuario = new string[] { "U_TX_OrigemIbge" }
            };

            DocumentosDeEntradaDoSap = _todasNotasDeEntradaDeServico
                .ObterNotasDEEntradaDeServicoPorDocEntry(parametros, true)
                .Where(c => c.TipoImposto == "ISS")
                .ToList();

            CarregarImpostosRetidosDosDocumentos(DocumentosDeEntradaDoSap);
        }

        private void CarregarImpostosRetidosDosDocumentos(List<LinhaCabecalhoDocumentoSAP> documentosDeEntradaDoSap)
        {
            // A single parameter object is reused. Its three fields are overwritten for each line
            // just before the synchronous call, so each call sees the current document and line
            // number.
            var parametros = new ParametrosDocumentosSAP();

            documentosDeEntradaDoSap.ForEach(c =>
            {
                parametros.DocEntryDocumento = c.DocEntry;
                parametros.ObjType = c.ObjType;
                parametros.NumeroDaLinhaDoDocumento = c.NumeroDaLinha;

                // Appends to the line's existing LinhasImpostosRetidos. Their ISSRF value and rate
                // later decide ImpostoRetido, TipoRecolhimento and Aliquota.
                c.LinhasImpostosRetidos.AddRange(_todosOsImpostosRetidosDoDocumento
                    .TodosOsImpostosDoDocumentoPorDocEntryELinhaDoDocumento(parametros));
            });
        }

        public void CarregarCabecalhoContasAPagar()
        {
            // Payables are taken for the apuração period and filtered by the entity's
            // BusinessPlaceId, converted to int.
            CabecalhosContasAPagar = _todasAsContasAPagar
                .ObterTodasContasAPagarPorPeriodo(_apuracao.DataInicial, _apuracao.DataFinal, Entidade.BusinessPlaceId.To<int>());

            CarregarLinhaContasAPagar();
        }

        public void CarregarLinhaContasAPagar()
        {
            // Keeps only payable lines with InvType 18 and InstId 1 across all headers. It groups
            // them by a new LinhaContasAPagar holding four of their fields and keeps each group
            // key. Whether repeated documents collapse into one entry depends on how
            // LinhaContasAPagar compares for equality.
            LinhasContasAPagar = CabecalhosContasAPagar
                .SelectMany(c => c.LinhasContasAPagar)
                .Where(c => c.InvType == 18 && c.InstId == 1)
                .GroupBy(c => new LinhaContasAPagar() { DocEntry = c.DocEntry, DocNum = c.DocNum, InvType = c.InvType, InstId = c.InstId })
                .Select(c => c.Key)
                .ToList();
        }

        private void CarregarRegistrosDetalhe()
        {
            // ToList runs the lazy iterator exactly once. Each further enumeration would renumber
            // the services and repeat the item-code queries.
            var registros = ObterRegistrosDetalhe().ToList();
            _apuracao.RegistrosDetalheServicosTomados.AddRange(registros);

            // A header is built only when none exists or when it has no RESTApuracaoId. Otherwise
            // the existing header is kept and only its detail list is replaced.
            if (_apuracao.RegistrosHeaderIdentificacaoPrestadorServicos == null ||
                _apuracao.RegistrosHeaderIdentificacaoPrestadorServicos.RESTApuracaoId == 0)
            {
                // Header text fields are cut to fixed widths: 7 for the taker's municipal
                // registration, 50 for its name, 14 for CNPJ/CPF and 35 for e-mail. CPF is used
                // only when the CNPJ is blank.
                var header = DBGaldeZa.CreateObject<RegistroHeaderIdentificacaoPrestadorServico>();
                header.InscricaoMunicipal = Entidade.IM.NoSimbols();
                header.RazaoSocialTomador = Entidade.RazaoSocial.NoSimbols();
                header.IdentificadorTipoRegistro = "H";
                header.InscricaoMunicipalTomador = Entidade.IM.NoSimbols().SubstringInicioAte(7);
                header.PeriodoReferenciaREST = _apuracao.DataFinal;
                header.IdentificacaoTomador = Entidade.RazaoSocial.NoSimbols().SubstringInicioAte(50);
                header.CnpjCpfTomador = string.IsNullOrWhiteSpace(Entidade.CNPJ)
                    ? Entidade.CPF.NoSimbols().SubstringInicioAte(14)
                    : Entidade.CNPJ.NoSimbols().SubstringInicioAte(14);
                header.RestNegativa = "N";
                header.DataGeracaoArquivo = _apuracao.DataFinal;
                header.EmailContato = Entidade.Email.SubstringInicioAte(35);
                header.VersaoLayout = "2.9.7";
                header.ContribuinteSubstitutoNomeadoPorDecreto = "N";
                header.RegistroDetalheServicoTomados = registros;
                // Competence month and year come from DataInicial, while the reference period and
                // generation date use DataFinal.
                header.MesCompetencia = int.Parse(_apuracao.DataInicial.ToString("MM"));
                header.AnoCompetencia = int.Parse(_apuracao.DataInicial.ToString("yyyy"));
                header.CodigoServicoContratado = _apuracao.CodigoServicoContratado;
                _apuracao.RegistrosHeaderIdentificacaoPrestadorServicos = header;
            }
            else
            {
                _apuracao.RegistrosHeaderIdentificacaoPrestadorServicos.RegistroDetalheServicoTomados = registros;
            }
        }

        private IEnumerable<RegistroDetalheServicoTomado> ObterRegistrosDetalhe()
        {
            // Sequential service number. The pre-increment below gives the first record 1, the
            // second 2, and so on, in grouping order.
            int numeroDoServico = 0;

            // Before grouping, documents are narrowed by the two extension filters named here.
            var documentosModificados = DocumentosDeEntradaDoSap
                .SomentePNsForaDeGoiania()
                .SomenteComSequenciaExternas();

            // Several lines of the same document share this key, so each document yields one
            // detail record. Line-level values such as amount, address and taxes are taken from
            // its first line only.
            foreach (var documento in documentosModificados.GroupBy(m => new { m.DocEntry, m.ObjType, m.IM, m.CardName, m.CNPJ, m.CPF, m.Serial, m.DocDate, m.Municipio, m.Estado, m.CodigoIBGE }))
            {
                var primeiraLinha = documento.First();
                // The amount before discount minus the discount. For example, 1000.00 with a
                // DiscSum of 50.00 gives 950.00. The same value fills the ISS base, the invoice
                // value, the taxable value and the document value.
                var valorServico = primeiraLinha.ValorAntesDoDesconto - primeiraLinha.DiscSum;
                // "1" when the first line's retained ISS amount is above zero, otherwise "0".
                var impostoRetido = primeiraLinha.LinhasImpostosRetidos.ObterValorISSRF() > 0 ? "1" : "0";
                // When ISS is retained, TipoRecolhimento is 1. Aliquota then uses the retained ISS
                // rate if above zero, otherwise the line's AliqImposto, and 5.0 if that is zero or
                // less. Without retention, TipoRecolhimento is 0 and Aliquota is 0.
                var recolheISSQN = impostoRetido == "1";

                // Looks up the federal service code of each distinct non-blank ItemCode in the
                // document and keeps the first non-blank result. ItemLC is null when no item has
                // one.
                var itemLC = documento
                    .Where(m => !string.IsNullOrWhiteSpace(m.ItemCode))
                    .Select(m => m.ItemCode)
                    .GroupBy(g => g)
                    .Select(g => ObterCodigoDeServicoFederal(Entidade.CompanyDb, g.Key))
                    .Where(codigo => !string.IsNullOrWhiteSpace(codigo))
                    .FirstOrDefault();

                // TributadoMunicipio is "1" when the trimmed U_TX_OrigemIbge value equals the
                // fixed code in the expression, "0" for any other value, and "" when the field is
                // missing or blank. Both payment date fields use ObterDataPagamento, so they can
                // hold DateTime.MinValue.
                yield return new RegistroDetalheServicoTomado()
                {
                    StateRecord = Obberel.DI.eState.New,
                    DocEntry = documento.Key.DocEntry,
                    ObjType = documento.Key.ObjType,
                    RESTNovoLayoutApuracaoId = _apuracao.ID,
                    IdentificadorTipoRegistro = "D",
                    NumeroServico = ++numeroDoServico,
                    InscricaoMunicipalTerceiroPrestador = documento.Key.IM.NoSimbols().SubstringInicioAte(12),
                    NomeTerceiroPrestador = documento.Key.CardName.NoSimbols().SubstringInicioAte(50),
                    CnpjCpfTerceiroPrestador = string.IsNullOrWhiteSpace(documento.Key.CNPJ)
                    ? documento.Key.CPF.NoSimbols().SubstringInicioAte(14)
                    : documento.Key.CNPJ.NoSimbols().SubstringInicioAte(14),
                    NumeroNotaFiscalTerceiroPrestador = documento.Key.Serial,
                    NumeroReciboTerceiroPrestador = 0,
                    DataPagamentoServico = ObterDataPagamento(primeiraLinha),
                    TipoPessoa = string.IsNullOrWhiteSpace(documento.Key.CNPJ) ? "F" : "J",
                    DataEmissaoNotaFiscalRecibo = documento.Key.DocDate,
                    PrestadorCadastradoPrefeituraGoiania = documento.Key.Municipio.ObterSePrestadorEhDeGoiania(),
                    CodigoCidadeDoPrestadorServico = CodigosMunicipiosINGSF302.CodigoMunicipioINGSF302.ObterCodigoMunicipioPorCodigoIBGE(documento.Key.Estado, documento.Key.CodigoIBGE.NoSimbols()).NoSimbols().SubstringInicioAte(6),
                    ValorBaseCalculoISS = valorServico,
                    ValorNotaFiscal = valorServico,
                    TipoRecolhimento = recolheISSQN ? 1 : 0,
                    NumeroAIDFNotaFiscal = string.Empty,
                    AnoAIDFNotaFiscal = 0,
                    TipoServicoDoPrestador = primeiraLinha.ObterTipoServicoDoPrestador(),
                    AtividadeBaseCalculoReduzida = "00",
                    Modelo = MODELO_OUTROS_MUNICIPIOS,
                    RazaoSocial = documento.Key.CardName.NoSimbols().SubstringInicioAte(150),
                    CNPJCPFTerceiro = string.IsNullOrWhiteSpace(documento.Key.CNPJ) ? documento.Key.CPF.NoSimbols().SubstringInicioAte(14) : documento.Key.CNPJ.NoSimbols().SubstringInicioAte(14),
                    InscricaoMunicipalPrestador = documento.Key.IM.NoSimbols().SubstringInicioAte(15),
                    ImpostoRetido = impostoRetido,
                    CEP = primeiraLinha.CEP.NoSimbols().SubstringInicioAte(8),
                    Endereco = primeiraLinha.Endereco.NoSimbols().SubstringInicioAte(200),
                    NumeroEndereco = primeiraLinha.NumeroEndereco.NoSimbols().SubstringInicioAte(6),
                    Bairro = primeiraLinha.Bairro.NoSimbols().SubstringInicioAte(50),
                    Cidade = documento.Key.Municipio.NoSimbols().SubstringInicioAte(50),
                    Estado = documento.Key.Estado.NoSimbols().SubstringInicioAte(2),
                    CodigoArea = primeiraLinha.CodigoArea.NoSimbols().SubstringInicioAte(2),
                    TributadoMunicipio = primeiraLinha.CamposDeUsuario.TryGetValue("U_TX_OrigemIbge", out object tributadoMunicipio)
                    ? (!string.IsNullOrWhiteSpace(tributadoMunicipio.ToString()) ? tributadoMunicipio.ToString().Trim() == "5208707" ? "1" : "0" : "")
                    : "",
                    ItemLC = itemLC,
                    UnidadeEconomica = VALOR_UNIDADE_ECONOMICA,
                    Aliquota = recolheISSQN
                    ? (primeiraLinha.LinhasImpostosRetidos.ObterAliquotaISSRF() > 0 ? primeiraLinha.LinhasImpostosRetidos.ObterAliquotaISSRF()
                        : (primeiraLinha.AliqImposto <= 0 ? 5.0m : primeiraLinha.AliqImposto))
                    : 0m,
                    ValorTributavel = valorServico,
                    ValorDoc = valorServico,
                    DataEmissao = documento.Key.DocDate,
                    DataPagamento = ObterDataPagamento(primeiraLinha),
                    NumeroNF = documento.Key.Serial.ToString()
                };
            }
        }

        /// <summary>
        /// Finds the document's payable line by DocEntry, then the payable header whose DocEntry
        /// equals that line's DocNum, and returns its DocDate.
        /// </summary>
        public DateTime ObterDataPagamento(LinhaCabecalhoDocumentoSAP movimento)
        {
            var linhaPaga = LinhasContasAPagar.FirstOrDefault(c => c.DocEntry == movimento.DocEntry);

            // DateTime.MinValue means no payment was found. FormatarData turns it into an empty
            // file field.
            if (linhaPaga is null)
                return DateTime.MinValue;

            var dataPagamento = CabecalhosContasAPagar
                .FirstOrDefault(c => c.DocEntry == linhaPaga.DocNum)
                ?.DocDate;

            return dataPagamento ?? DateTime.MinValue;
        }

        public string ObterCodigoDeServicoFederal(string companyDb, string ItemCode)
        {
            // The company database name has "]" doubled and the item code has "'" doubled before
            // both are embedded in the query text.
            var query = $@"
                select [OITM].[U_B1SYS_FedServC]
                from [{companyDb?.Replace("]", "]]")}]..[OITM]
                where [OITM].[ItemCode] = '{ItemCode?.Replace("'", "''")}'
                ";

            var tabela = Obberel.DI.Connection.Instance.SqlServerQuery(query.ConvertSql(), null);

            // Returns the first column of the first row. With no table or no rows the result is
            // null, and the caller skips null and blank codes.
            if (tabela != null && tabela.Rows.Count > 0)
                return tabela.Rows[0][0].To<string>();

            return null;
        }

        private string GerarNomeArquivo()
        {
            // File name example: with a registration cut to its first six characters, such as
            // 123456, and a start month of 3, the name is REST_NovoLayout_123456_03_<year>.txt.
            var inscricaoMunicipal = Entidade.IM.NoSimbols().SubstringInicioAte(6);
            var mes = _apuracao.DataInicial.ToString("MM");
            var ano = _apuracao.DataInicial.ToString("yyyy");
            return $"REST_NovoLayout_{inscricaoMunicipal}_{mes}_{ano}.txt";
        }

        private string GerarConteudoArquivo()
        {
            // One header line followed by one line per detail, in the order of the header's detail
            // list. AppendLine ends each line with Environment.NewLine.
            var sb = new StringBuilder();

            // Escreve cabeçalho
            sb.AppendLine(GerarLinhaCabecalho());

            // Escreve detalhes
            foreach (var registro in _apuracao.RegistrosHeaderIdentificacaoPrestadorServicos.RegistroDetalheServicoTomados)
            {
                sb.AppendLine(GerarLinhaDetalhe(registro));
            }

            return sb.ToString();
        }

        private string GerarLinhaCabecalho()
        {
            var inscricaoMunicipal = (Entidade.IM.NoSimbols() ?? string.Empty);
            var mesCompetencia = _apuracao.DataInicial.ToString("MM");
            var anoCompetencia = _apuracao.DataInicial.ToString("yyyy");
            // Hour and date come from the clock at generation time and are joined in one field, so
            // two runs can produce different header lines from the same data.
            var hora = DateTime.Now.ToString("HH:mm");
            var dataAtual = DateTime.Now.ToString("dd/MM/yyyy");
            var razaoSocial = Entidade.RazaoSocial ?? string.Empty;
            var codigoServico = (_apuracao.CodigoServicoContratado ?? string.Empty);

            // Seven fields separated by semicolons, with no trailing semicolon, unlike the detail
            // lines. The company name is written without the NoSimbols cleanup used for the stored
            // header.
            var linha = $"{inscricaoMunicipal};{mesCompetencia};{anoCompetencia};{hora} {dataAtual};{razaoSocial};{codigoServico};EXPORTACAO DECLARACAO ELETRONICA-ONLINE-NOTA CONTROL";

            return linha;
        }

        private string GerarLinhaDetalhe(RegistroDetalheServicoTomado registro)
        {
            // Every field is read from the stored detail record. Nulls become empty fields, so the
            // column count stays fixed at 21 whatever data is missing.
            var campos = new System.Collections.Generic.List<string>
            {
                // [1] Modelo NF Tomada
                "4", // MODELO_OUTROS_MUNICIPIOS
                
                // [2] Nota Fiscal
                registro.NumeroNF ?? string.Empty,
                
                // [3] Valor de Serviço (formatado com 2 casas decimais)
                FormatarValorDecimal(registro.ValorBaseCalculoISS),
                
                // [4] Valor Líquido (formatado com 2 casas decimais)
                FormatarValorDecimal(registro.ValorNotaFiscal),
                
                // [5] Aliquota (formatado com 1 casa decimal)
                FormatarValorDecimalAliquota(registro.Aliquota),
                
                // [6] Emissão (DDMMAAAA)
                FormatarData(registro.DataEmissao),
                
                // [7] Pagamento (DDMMAAAA)
                FormatarData(registro.DataPagamento),
                
                // [8] CNPJ Prestador (somente dígitos)
                registro.CNPJCPFTerceiro ?? string.Empty,
                
                // [9] Razão Social Prestador
                registro.NomeTerceiroPrestador ?? string.Empty,
                
                // [10] IM Prestador
                registro.InscricaoMunicipalTerceiroPrestador ?? string.Empty,
                
                // [11] Recolhimento (0 = Normal, 1 = ISS Retido)
                registro.TipoRecolhimento.ToString(),
                
                // [12] CEP Prestador
                registro.CEP ?? string.Empty,
                
                // [13] Endereco Prestador
                registro.Endereco ?? string.Empty,
                
                // [14] Numero Prestador
                registro.NumeroEndereco ?? string.Empty,
                
                // [15] Bairro Prestador
                registro.Bairro ?? string.Empty,
                
                // [16] Municipio Prestador
                registro.Cidade ?? string.Empty,
                
                // [17] UF Prestador
                registro.Estado ?? string.Empty,
                
                // [18] DDD/Telefone Prestador
                registro.CodigoArea ?? string.Empty,
                
                // [19] IR Tributado Municipio (1 - Goiânia / 0 - Outros)
                registro.TributadoMunicipio ?? string.Empty,
                
                // [20] Item Codigo (DESIF) (somente dígitos)
                System.Text.RegularExpressions.Regex.Replace(registro.ItemLC ?? string.Empty, @"\D", ""),
                
                // [21] Valor de Unidade Econômica
                "0"
            };

            // Junta os campos com ponto e vírgula, adicionando um ponto e vírgula no fim
            var linha = string.Join(";", campos) + ";";

            // Joining 21 fields adds 20 separators, and the appended one makes 21. A line
            // therefore ends with ";".
            return linha;
        }

        private string FormatarValorDecimal(decimal valor)
        {
            // Truncates instead of rounding: 1234.567 × 100 = 123456.7, truncated to 123456, then
            // / 100 = 1234.56, giving "1234.56". The replace turns a comma decimal separator from
            // the current culture into a dot.
            valor = Math.Truncate(valor * 100) / 100;
            return valor.ToString("0.00").Replace(",", ".");
        }

        private string FormatarValorDecimalAliquota(decimal valor)
        {
            // Unlike amounts, the rate is rounded by the one-decimal format, not truncated. For
            // example, 2.5 gives "2.5" and 5 gives "5.0". A comma separator is also replaced by a
            // dot.
            return valor.ToString("0.0").Replace(",", ".");
        }

        private string FormatarData(DateTime data)
        {
            // MinValue marks a missing payment date, as returned by ObterDataPagamento, and yields
            // an empty field instead of 01010001.
            if (data == DateTime.MinValue)
                return string.Empty;

            return data.ToString("ddMMyyyy");
        }

        public void Salvar()
        {
            // Persists the current apuração with its pending removals and new detail and header
            // records.
            DBGaldeZa.Save(_apuracao);
        }

        /// <summary>
        /// Persists an apuração given by the caller, independent of the one held by this instance.
        /// </summary>
        public void Salvar(RESTNovoLayoutApuracao apuracao)
        {
            DBGaldeZa.Save(apuracao);
        }
    }
}
