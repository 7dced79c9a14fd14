/*
 * xUnit tests that run the federal declaration writers and services (Dmed, COSIF, DECRED, DCI,
 * DCR-e, PER/DCOMP, spreadsheet import and export, update download) on inputs built in memory,
 * then check the text, XML or spreadsheet they produce. xUnit creates a new instance for each
 * test, so each test gets its own temporary folder: the constructor creates it and Dispose deletes
 * it recursively. Tests that change shared state, such as the connection parameter, the kernel or
 * the thread culture, save the old value first and put it back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using GaldeZa.DI.COSIF.Arquivo.Registros;
using GaldeZa.DI.COSIF.Dominio;
using GaldeZa.DI.DCI;
using GaldeZa.DI.DCR_e.Dominio;
using GaldeZa.DI.DCR_e.Registros;
using GaldeZa.DI.DCR_e.Repositorio;
using GaldeZa.DI.DECRED.Dominio;
using GaldeZa.DI.DECRED.Infra;
using GaldeZa.DI.Dmed;
using GaldeZa.DI.Dmed.Layout;
using GaldeZa.DI.Dmed.Layout.Registos;
using GaldeZa.DI.PER_DCOMP.Arquivo.Individual.Registros;
using GaldeZa.DI.PER_DCOMP.Dominio;
using GaldeZa.DI.PER_DCOMP.Infra;
using GaldeZa.DI.Sped;
using GaldeZa.Ecf.UI;
using Obberel.DI;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>
    /// xUnit does not run classes in the same named collection in parallel, so the changes here to
    /// Connection.Instance and AppExtentions.Kernel are not seen by other tests while they run.
    /// </summary>
    [Collection("Connection")]
    public class FederalTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each instance gets a folder name
        /// that no other instance uses.
        /// </summary>
        private readonly string m_Pasta = Path.Combine(Path.GetTempPath(), "GaldeZaFederal" + Guid.NewGuid().ToString("N"));

        public FederalTests() => Directory.CreateDirectory(m_Pasta);

        /// <summary>
        /// The recursive delete also removes subfolders that tests create, such as the "xml" folder
        /// in the COSIF XML test.
        /// </summary>
        public void Dispose() => Directory.Delete(m_Pasta, true);

        /// <summary>Escreve os registros num texto, como o arquivo da declaração os escreve.</summary>
        private class Texto : IStringBuilder
        {
            /// <summary>
            /// Public so that tests can read what the writers produced. Each member below simply
            /// forwards to this StringBuilder.
            /// </summary>
            public readonly System.Text.StringBuilder Conteudo = new System.Text.StringBuilder();
            public void AppendLine() => Conteudo.AppendLine();
            public void Append(char value) => Conteudo.Append(value);
            public void Append(object value) => Conteudo.Append(value);
            public int Length => Conteudo.Length;
            public void Clear() => Conteudo.Clear();
            public void Replace(string quantidadetotal, string toString) => Conteudo.Replace(quantidadetotal, toString);
        }

        /// <summary>A Dmed do período: Dmed, responsável, prestador, um RPPSS por CPF com os pagamentos somados, e FIMDmed; a retificadora leva no Dmed o recibo da declaração que retifica.</summary>
        [Fact]
        public void DmedSomaOsPagamentosPorCpfEntreResponsavelEFim()
        {
            // The assertions expect the first Dmed line to carry 2025 and then 2024 for this
            // DataInicio, followed by N because the declaration is not a retificadora.
            var periodo = new DmedPeriodo { DataInicio = new DateTime(2024, 1, 1), Cpf = "123.456.789-01", Nome = "Maria Souza", Ddd = "11", Fone = "5555-1234", Ramal = "", Fax = "", Email = "maria@clinica.com.br", Cnpj = "12.345.678/0001-99", NomeEmpresa = "Clinica" };
            // The two payments share one CPF and must come out as a single RPPSS line. 100 + 50.5
            // = 150.50 is expected as 15050, and the masked CPF and "José da Silva" as 98765432100
            // and JOSE DA SILVA.
            periodo.DmedMovimentos.Add(new DmedMovimento { Cpf = "987.654.321-00", Nome = "José da Silva", ValorPago = 100m });
            periodo.DmedMovimentos.Add(new DmedMovimento { Cpf = "987.654.321-00", Nome = "José da Silva", ValorPago = 50.5m });
            var store = new DmedStore { Layout = "Q5744B", DmedPeriodo = periodo };
            var texto = new Texto();

            // The Dmed header comes from PrincipalDmed itself. The writers in the list give RESPO,
            // PSS, RPPSS and FIMDmed in the order they are listed.
            new PrincipalDmed(store, new List<IRegistroMovimentoDmed> { new RegistroResponsavel(store), new RegistroPrestador(), new RegistroMovimento(store), new RegistroFim() }).Append(texto);

            // Splitting on both line endings and dropping empty entries keeps the check the same
            // whatever Environment.NewLine is.
            var linhas = texto.Conteudo.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Takes the record type from the first field, or from the second when the line starts
            // with a pipe.
            Assert.Equal(new[] { "Dmed", "RESPO", "PSS", "RPPSS", "FIMDmed" }, linhas.Select(l => l.Split('|')[l.StartsWith("|") ? 1 : 0]));
            Assert.Contains("|2025|2024|N|", linhas[0]);
            Assert.Contains("|98765432100|JOSE DA SILVA|15050|", linhas[3]);

            // The second run reuses the same store and builder after Clear, with no writers, so
            // only the header line is checked. It now carries S, the receipt number and the
            // layout.
            periodo.Retificadora = true;
            periodo.NumeroReciboEntrega = "1234567890";
            texto.Clear();
            new PrincipalDmed(store, new List<IRegistroMovimentoDmed>()).Append(texto);
            Assert.StartsWith("Dmed|2025|2024|S|1234567890|Q5744B|", texto.Conteudo.ToString());
        }

        /// <summary>As descrições do período de apuração do BACEN (Ano, Semestre, ...) formatam a coluna do período, e não a da natureza da conta.</summary>
        [Fact]
        public void BacenFormataOPeriodoDeApuracaoNaSuaColuna()
        {
            // Only the key of the returned pair is checked; it must name the period column.
            var formatacao = GaldeZa.DI.BACEN.Dominio.ConstantesBacen.ObterFormatacaoPeriodoApuracao();

            Assert.Equal("PeriodoApuracao", formatacao.Key);
        }

        /// <summary>
        /// Builds a balancete row with just the COSIF code and the value, which is all the 4010
        /// writers need here.
        /// </summary>
        private static CosifBalanceteBalanco Conta(string cosif, decimal valor) => new CosifBalanceteBalanco { CodigoContaCosif = cosif, ValorTotalConta = valor };

        /// <summary>O documento 4010: #A1 com o código e o CNPJ, uma linha por conta COSIF com a soma e o sinal, e o @1 que conta as linhas.</summary>
        [Fact]
        public void Cosif4010EscreveUmaLinhaPorContaComSomaESinal()
        {
            // CNPJ holds only the root; the #A1 line is expected to carry its digits 12345678.
            var apuracao = new CosifApuracao { CNPJ = "12.345.678", DataFinal = new DateTime(2024, 3, 31), TipoRemessa = "I" };
            // The two rows with the same code are expected to merge into 150, written as
            // 000000000000015000+. The code digits 11110006 are left-padded to 10 characters as
            // 0011110006. The value -30 comes out as 3000 with a trailing minus sign.
            apuracao.CosifBalancetes.AddRange(new[] { Conta("1.1.1.10.00-6", 100m), Conta("1.1.1.10.00-6", 50m), Conta("7.1.1.10.00-3", -30m) });
            var parametros = new ParametrosBacenCOSIF { CosifApuracao = apuracao, TipoRegistro = TipoRegistroBacenEnum.Registro4010 };
            var arquivo = Path.Combine(m_Pasta, "cosif.txt");

            // The three writers run in order on the same path, and the test expects all their
            // lines together in that order.
            new List<IRegistroCosif> { new RegistroIdentificacao(parametros), new RegistroDadosAPartir03_2022(parametros), new RegistroControleFinal(parametros) }.ForEach(r => r.Escrever(arquivo));

            var linhas = File.ReadAllLines(arquivo);
            // One header line, two account lines and the @1 trailer. The trailer is expected to
            // count 000004, which includes itself.
            Assert.Equal(4, linhas.Length);
            Assert.StartsWith("#A14010" + "12345678", linhas[0]);
            Assert.Equal("0011110006    000000000000015000+", linhas[1].Substring(0, 33));
            Assert.Equal("0071110003    000000000000003000-", linhas[2].Substring(0, 33));
            Assert.StartsWith("@1000004", linhas[3]);
        }

        /// <summary>A carga da DECRED pelo serviço que o kernel monta recusa a apuração sem o semestre, antes de ler o banco.</summary>
        [Fact]
        public void DecredNaoCarregaApuracaoSemSemestre()
        {
            // The old connection parameter is kept so the finally block can restore it for the
            // other tests in the collection.
            var anterior = Connection.Instance.ConnectionParameter;
            // The service must fail before it reads the database, so this parameter only needs to
            // let the service be built.
            Connection.Instance.ConnectionParameter = new ConnectionParameter { DbServerType = DbServerType.SqlServer2008, Database = "SBO_TaxOne", CompanyDb = "SBO_DEMO" };
            try
            {
                // Cleared before and after the test, so this test neither reuses a kernel left by
                // another test nor leaves one behind.
                AppExtentions.Kernel = null;
                var servico = this.Resolve<DecredApuracaoServico>();

                // The apuração has everything the test sets except the semester, so the message
                // must name that field.
                var erro = Assert.Throws<Exception>(() => servico.CarregarRegistros(new DecredApuracao { EntidadeId = 1, CNPJDeclarante = "12345678000199", NomeDeclarante = "Operadora" }));

                Assert.Equal("Informe o semestre ano calendário (MAAAA).", erro.Message);
            }
            finally
            {
                Connection.Instance.ConnectionParameter = anterior;
                AppExtentions.Kernel = null;
            }
        }

        /// <summary>A DCI mensal sem notas: registros 00 e 01 da configuração (mês, CNPJ do internador, banco) e o 02 com os mandados.</summary>
        [Fact]
        public void DciMensalEscreveCabecalhoDaConfiguracao()
        {
            // One month (March 2024) with no invoices and no mandados; the header fields come from
            // bank 1, agency 1234 and account 56789.
            var setting = new DCISetting { DataInicial = new DateTime(2024, 3, 1), DataFinal = new DateTime(2024, 3, 31), CNPJInternadorAlfa = "12.345.678/0001-99", Banco = 1, Agencia = 1234, ContaBancaria = "56789", Invoices = new List<DCIInvoice>(), MandadosERetificacoes = new List<DCIMandadoRetificacao>() };
            // GetUninitializedObject builds the store without running any constructor. Only the
            // members set below are filled; everything else keeps its default value.
            var store = (DCIStore)FormatterServices.GetUninitializedObject(typeof(DCIStore));
            store.setting = setting;
            store.DataInicial = setting.DataInicial;
            store.DciInvoices = setting.Invoices;

            var linhas = File.ReadAllLines(new GaldeZa.DI.DCI.Mensal.DCIArquivo(store).CreateFile(m_Pasta, "12345678000199"));

            Assert.Equal("DCI/ZFM" + "1" + "02.00" + "2" + "202403", linhas[0].Substring(0, 20));
            Assert.EndsWith("12345678000199", linhas[0]);
            Assert.StartsWith("21" + "202403" + "12345678000199", linhas[1]);
            // Spaces are removed before the check, so padding between the fields does not matter.
            // Bank 1 is expected as 001, followed by agency and account.
            Assert.Contains("001" + "1234" + "56789", linhas[1].Replace(" ", ""));
        }

        /// <summary>O DCR-e de um item sem filhos: a linha do produto (CNPJ, representante, PPB, descrição, NCM) e o registro 9 com o total de linhas.</summary>
        [Fact]
        public void DcreEscreveItemEContaAsLinhas()
        {
            // A parent item with no child items, so only the product line and the count record are
            // written.
            var repositorio = new DcreRepositorio
            {
                dcreItemPai = new DCREItemPai { CnpjEstabelecimento = "12.345.678/0001-99", CPFRepresentante = "123.456.789-01", PPB = "S", CodigoItem = "PA001", DescricaoItem = "Televisor", NCM = "8528.72.00", UNVenda = "UN", TipoDCRE = "1", NumVersaoPGD = "1", IndicadorOrigemDCRE = 1, TipoCoeficienteDCR = "1" }
            };

            var linhas = File.ReadAllLines(new DCREArquivo(repositorio).CreateFile(m_Pasta, "12345678000199"));

            Assert.Equal(2, linhas.Length);
            // CNPJ digits, CPF digits and the PPB flag start the product line.
            Assert.StartsWith("12345678000199" + "12345678901" + "S", linhas[0]);
            // The NCM without dots is expected right before the sales unit.
            Assert.Contains("85287200UN", linhas[0]);
            // The count record holds 2, the total of lines including itself, padded to 8 digits.
            Assert.Equal("00000002", linhas[1]);
        }

        /// <summary>O registro R11 do PER/DCOMP: uma linha de tamanho fixo por crédito de IPI da apuração.</summary>
        [Fact]
        public void PerDcompR11EscreveUmaLinhaPorCredito()
        {
            var apuracao = new PERDCOMP_Apuracao();
            apuracao.RegistrosR11 = new List<PERDCOMP_R11>
            {
                new PERDCOMP_R11 { CNPJDeclarante = "12.345.678/0001-99", CNPJSucedida = "", CNPJEstabelecimento = "12.345.678/0002-70", AnoApuracao = 2024, MesApuracao = 3, CFOP = "1101", BaseCalculo = 1000m, IPICreditado = 100m }
            };
            var arquivo = Path.Combine(m_Pasta, "R11.txt");

            new RegistroR11(new ParametrosPERDCOMP { Apuracao = apuracao }).Escrever(arquivo);

            var linha = Assert.Single(File.ReadAllLines(arquivo));
            // R11 followed by the declarant's CNPJ digits, with the mask removed.
            Assert.StartsWith("R1112345678000199", linha);
            // Establishment CNPJ digits, year, month padded to 03, a single 0, and then the CFOP
            // are expected together in this order.
            Assert.Contains("12345678000270" + "2024" + "03" + "0" + "1101", linha);
        }

        /// <summary>O período do PER/DCOMP pelo nome: o mês inteiro (fevereiro até o último dia), o trimestre, e o ano quando o nome não é nenhum deles.</summary>
        [Fact]
        public void PerDcompPeriodoPeloNome()
        {
            var servico = new PERDCOMP_Servico();

            // All three calls use 10 June 2024 as the reference date.
            var fevereiro = servico.ObterParametros("Fevereiro", new DateTime(2024, 6, 10));
            var trimestre = servico.ObterParametros("2º Trimestre", new DateTime(2024, 6, 10));
            var ano = servico.ObterParametros("Outro", new DateTime(2024, 6, 10));

            // 2024 is a leap year, so February ends on the 29th.
            Assert.Equal((new DateTime(2024, 2, 1), new DateTime(2024, 2, 29)), (fevereiro.DataInicial, fevereiro.DataFinal));
            // The second quarter runs from April 1 to June 30.
            Assert.Equal((new DateTime(2024, 4, 1), new DateTime(2024, 6, 30)), (trimestre.DataInicial, trimestre.DataFinal));
            // A name that is neither a month nor a quarter falls back to the whole year of the
            // reference date.
            Assert.Equal((new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)), (ano.DataInicial, ano.DataFinal));
        }

        /// <summary>O XML do 4010 pelo serviço do COSIF: a raiz do CNPJ, o mês da data-base, a remessa e uma conta por código COSIF com o saldo somado e arredondado.</summary>
        [Fact]
        public void CosifXmlSomaOSaldoPorContaCosif()
        {
            // Here the CNPJ has its full mask, yet the cnpj attribute is expected to hold only the
            // 8-digit root.
            var apuracao = new CosifApuracao { CNPJ = "12.345.678/0001-99", DataFinal = new DateTime(2024, 3, 31), TipoRemessa = "S" };
            // 100.004 + 50 = 150.004 is expected as saldo 150.00, and -30 as -30.
            apuracao.CosifBalancetes.AddRange(new[] { Conta("1.1.1.10.00-6", 100.004m), Conta("1.1.1.10.00-6", 50m), Conta("7.1.1.10.00-3", -30m) });
            var pasta = Path.Combine(m_Pasta, "xml");
            Directory.CreateDirectory(pasta);

            new GaldeZa.DI.COSIF.Repositorio.CosifServico().GerarArquivoXml(pasta, apuracao, TipoRegistroBacenEnum.Registro4010);

            // Searching recursively from the test folder finds the file wherever the service
            // writes it under it. Single also checks that exactly one 4010 XML exists.
            var arquivo = Assert.Single(Directory.GetFiles(m_Pasta, "*ACOS010_COSIF_4010_*.xml", SearchOption.AllDirectories));
            System.Xml.Linq.XElement documento;
            // The stream is closed right after loading, so Dispose can delete the folder.
            using (var fluxo = File.OpenRead(arquivo))
                documento = System.Xml.Linq.XDocument.Load(fluxo).Root;
            // dataBase takes the year and month of DataFinal, 31 March 2024, as 2024-03.
            Assert.Equal(("documento", "4010", "12345678", "2024-03", "S"), (documento.Name.LocalName, (string)documento.Attribute("codigoDocumento"), (string)documento.Attribute("cnpj"), (string)documento.Attribute("dataBase"), (string)documento.Attribute("tipoRemessa")));
            Assert.Equal(new[] { "11110006=150.00", "71110003=-30" }, documento.Descendants("conta").Select(c => (string)c.Attribute("codigoConta") + "=" + (string)c.Attribute("saldo")));
        }

        /// <summary>A planilha dos conglomerados (folha K300) pelo serviço da ECD: cada linha vira um saldo consolidado do período, com a situação Credor/Devedor em C/D.</summary>
        [Fact]
        public void ConglomeradosLeemOsSaldosK300DaPlanilha()
        {
            var planilha = Path.Combine(m_Pasta, "conglomerados.xlsx");
            // EPPlus writes the workbook to this FileInfo when Save is called. Cells are 1-based,
            // which is why the loops add 1.
            using (var pacote = new OfficeOpenXml.ExcelPackage(new FileInfo(planilha)))
            {
                var folha = pacote.Workbook.Worksheets.Add("K300");
                var linhas = new[]
                {
                    new[] { "Cód. Plano de Conta", "Desc. Plano de Conta", "Valor Aglutinado", "Situação Aglutinado", "Valor Eliminado", "Situação Eliminado", "Valor Consolidado", "Situação Consolidado" },
                    new[] { "1.01", "Caixa", "1000", "Devedor", "200", "Credor", "800", "Devedor" },
                    new[] { "2.01", "Fornecedores", "500", "Credor", "0", "Credor", "500", "Credor" }
                };
                for (var l = 0; l < linhas.Length; l++)
                    for (var c = 0; c < linhas[l].Length; c++)
                        folha.Cells[l + 1, c + 1].Value = linhas[l][c];
                pacote.Save();
            }
            // ParametroEcdId 7 is expected to be copied into every imported saldo.
            var periodo = new GaldeZa.DI.SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicoPeriodoK030 { ParametroEcdId = 7 };

            new GaldeZa.DI.SpedContabil.ConglomeradosEconomicos.ConglomeradoEconomicosServicos().ImpotarArquivoExcel(planilha, periodo);

            // Devedor and Credor are expected as D and C. The "0" format drops decimals so the
            // whole-number values compare as text.
            Assert.Equal(new[] { "1.01 1000 D 200 C 800 D 7", "2.01 500 C 0 C 500 C 7" }, periodo.SaldoContasConsolidadas.Select(s =>
                $"{s.CodigoPlanoDeConta} {s.ValorAglutinado:0} {s.SituacaoAglutinado} {s.ValorEliminado:0} {s.SituacaoEliminado} {s.ValorConsolidado:0} {s.SituacaoConsolidado} {s.ParametroEcdId}"));
            // The workbook has only the K300 sheet, so no consolidated companies are expected.
            Assert.Empty(periodo.EmpresasConsolidadas);
        }

        /// <summary>O download da atualização: o pacote servido nesta máquina é gravado na pasta e conferido pelo SHA-256; o que não confere é apagado.</summary>
        [Fact]
        public void AtualizacaoBaixaEConfereOPacote()
        {
            var conteudo = System.Text.Encoding.UTF8.GetBytes("pacote da versao 2.0.1");
            // Port 0 makes the OS pick a free port. The listener is stopped at once so that
            // HttpListener can bind that port.
            var porta = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            porta.Start();
            var endereco = $"http://127.0.0.1:{((System.Net.IPEndPoint)porta.LocalEndpoint).Port}/";
            porta.Stop();
            using (var servidor = new System.Net.HttpListener())
            {
                servidor.Prefixes.Add(endereco);
                servidor.Start();
                // Background server that answers every request, whatever the path, with the same
                // bytes. The catch blocks end the loop when GetContext fails because the listener
                // was stopped or disposed.
                System.Threading.Tasks.Task.Run(() =>
                {
                    while (servidor.IsListening)
                    {
                        try
                        {
                            var contexto = servidor.GetContext();
                            contexto.Response.OutputStream.Write(conteudo, 0, conteudo.Length);
                            contexto.Response.Close();
                        }
                        catch (System.Net.HttpListenerException) { return; }
                        catch (ObjectDisposedException) { return; }
                    }
                });
                var servico = new GaldeZa.DI.Atualizacao.ServicoDeAtualizacao(new GaldeZa.DI.Atualizacao.ProdutoDeAtualizacao("GaldeZa", "GaldeZa", "galdeza.json", "GaldeZa", "GaldeZa", () => DBTaxOne.Instance, true));
                // Lower-case hex of the SHA-256 with no hyphens, the form the package's Sha256 is
                // given in here.
                var sha = BitConverter.ToString(System.Security.Cryptography.SHA256.Create().ComputeHash(conteudo)).Replace("-", "").ToLowerInvariant();

                var baixado = servico.BaixarEConferir(new GaldeZa.DI.Atualizacao.PacoteDeAtualizacao { Url = endereco + "hotfix.zip", Arquivo = "hotfix.zip", Sha256 = sha }, m_Pasta);
                // A hash of "00" cannot match the downloaded bytes. The download must therefore
                // throw, and the file must not be left in the folder.
                var erro = Assert.Throws<InvalidOperationException>(() => servico.BaixarEConferir(new GaldeZa.DI.Atualizacao.PacoteDeAtualizacao { Url = endereco + "outro.zip", Arquivo = "outro.zip", Sha256 = "00" }, m_Pasta));

                // The package is expected to be saved under its Arquivo name inside the given
                // folder, with the exact served bytes.
                Assert.Equal(Path.Combine(m_Pasta, "hotfix.zip"), baixado);
                Assert.Equal(conteudo, File.ReadAllBytes(baixado));
                Assert.StartsWith("O arquivo baixado não confere", erro.Message);
                Assert.False(File.Exists(Path.Combine(m_Pasta, "outro.zip")));
            }
        }

        /// <summary>
        /// Writes a "Balancete" sheet with the fixed import header followed by the given rows, and
        /// returns the workbook path. Each test calls it once.
        /// </summary>
        private string PlanilhaCosif(params string[][] linhas)
        {
            var planilha = Path.Combine(m_Pasta, "balancete.xlsx");
            using (var pacote = new OfficeOpenXml.ExcelPackage(new FileInfo(planilha)))
            {
                var folha = pacote.Workbook.Worksheets.Add("Balancete");
                // The header goes first so that the data rows start on sheet row 2.
                var todas = new[] { new[] { "Ordem", "Código Conta Contábil", "Nome Conta Contábil", "Código Conta Cosif", "Valor do Total da Conta", "Tipo Conta" } }.Concat(linhas).ToArray();
                for (var l = 0; l < todas.Length; l++)
                    for (var c = 0; c < todas[l].Length; c++)
                        folha.Cells[l + 1, c + 1].Value = todas[l][c];
                pacote.Save();
            }
            return planilha;
        }

        /// <summary>O balancete do 4010 pela planilha: cada linha com conta contábil vira uma conta da apuração, com o tipo Analítica/Sintética em A/S; a linha sem conta não entra.</summary>
        [Fact]
        public void CosifBalanceteLidoDaPlanilha()
        {
            // Id 3 is expected as CosifApuracaoId on every imported row.
            var apuracao = new CosifApuracao { Id = 3 };
            // The second row has no contábil account code and must be skipped. Analítica must
            // become A, and S stays S.
            var planilha = PlanilhaCosif(new[] { "1", "1.01.001", "Caixa", "1.1.1.10.00-6", "150", "Analítica" }, new[] { "2", "", "Linha em branco", "", "0", "S" }, new[] { "3", "1.01", "Disponível", "1.1.0.00.00-0", "150", "S" });

            new GaldeZa.DI.COSIF.Repositorio.CosifServico().ImpotarCosifBalanceteBalancoArquivoExcel(planilha, apuracao, TipoRegistroBacenEnum.Registro4010);

            // The last two fields are expected to be the apuração Id 3 and TipoRegistro shown as
            // 1.
            Assert.Equal(new[] { "1 1.01.001 1.1.1.10.00-6 150 A 3 1", "3 1.01 1.1.0.00.00-0 150 S 3 1" }, apuracao.CosifBalancetes.Select(c => $"{c.Ordem} {c.CodigoContaContabil} {c.CodigoContaCosif} {c.ValorTotalConta:0} {c.TipoConta} {c.CosifApuracaoId} {c.TipoRegistro}"));
            // For Registro4010 rows go to CosifBalancetes only, so the balanço list stays empty.
            Assert.Empty(apuracao.CosifBalancos);
        }

        /// <summary>Uma conta com tipo que não é Analítica, Sintética, A ou S recusa a planilha inteira.</summary>
        [Fact]
        public void CosifBalanceteComTipoDeContaInvalidoNaoEntra()
        {
            var apuracao = new CosifApuracao();
            var planilha = PlanilhaCosif(new[] { "1", "1.01.001", "Caixa", "1.1.1.10.00-6", "150", "X" });

            var erro = Assert.Throws<Exception>(() => new GaldeZa.DI.COSIF.Repositorio.CosifServico().ImpotarCosifBalanceteBalancoArquivoExcel(planilha, apuracao, TipoRegistroBacenEnum.Registro4010));

            Assert.StartsWith("O Campo Tipo Conta deve ser preenchido", erro.Message);
            // One bad row rejects the whole sheet: no row, not even a valid one before it, is
            // added.
            Assert.Empty(apuracao.CosifBalancetes);
        }

        /// <summary>O exportador para o Excel escreve uma planilha com os títulos das colunas dados e uma linha por conta, com os números como números.</summary>
        [Fact]
        public void ExportadorParaExcelEscreveTitulosELinhas()
        {
            var exportador = new GaldeZa.DI.Excel.ExportadorParaExcel();
            // The column definitions come from the UI task list, and the data is written to a
            // sheet named Balancete.
            exportador.Adicionar(new List<CosifBalanceteBalanco> { new CosifBalanceteBalanco { Ordem = 1, CodigoContaContabil = "1.01.001", CodigoContaCosif = "1.1.1.10.00-6", ValorTotalConta = 150.5m, TipoConta = "A" } }, GaldeZa.UI.Tarefas.ColunasDoBalanceteCosif, "Balancete");

            // The path has no extension, and the file opened below ends in .xlsx.
            exportador.Exportar(Path.Combine(m_Pasta, "balancete"));

            using (var pacote = new OfficeOpenXml.ExcelPackage(new FileInfo(Path.Combine(m_Pasta, "balancete.xlsx"))))
            {
                var folha = pacote.Workbook.Worksheets["Balancete"];
                // The exported header is expected to match the header that PlanilhaCosif writes
                // for import.
                Assert.Equal(new object[] { "Ordem", "Código Conta Contábil", "Nome Conta Contábil", "Código Conta Cosif", "Valor do Total da Conta", "Tipo Conta" }, Enumerable.Range(1, 6).Select(c => folha.Cells[1, c].Value));
                Assert.Equal("1.01.001", folha.Cells[2, 2].Value);
                // The value is stored as a number, not as text, so it is converted and compared as
                // a double.
                Assert.Equal(150.5, Convert.ToDouble(folha.Cells[2, 5].Value));
                // An empty third row confirms that exactly one data row was written.
                Assert.Null(folha.Cells[3, 1].Value);
            }
        }

        /// <summary>A planilha da declaração de exportação: o que o serviço escreve (cabeçalho e linhas) ele lê de volta para a declaração do documento.</summary>
        [Fact]
        public void DeclaracaoDeExportacaoVaiEVoltaPelaPlanilha()
        {
            var declaracao = new GaldeZa.DI.DeclaracaoExportacoes.DeclaracaoExportacao { NumeroDeclaracao = "2412345678", NumeroRegistro = "2400001", PaisDestino = "249", UFDestino = "SP", DataDeclaracao = new DateTime(2024, 3, 5), Local = "Santos", NaturezaId = 1, TipoConhecimentoId = 2, TipoDocumentoId = 1 };
            declaracao.Itens = new List<GaldeZa.DI.DeclaracaoExportacoes.DeclaracaoExportacaoItens> { new GaldeZa.DI.DeclaracaoExportacoes.DeclaracaoExportacaoItens { LineNum = 0, ItemCode = "PA001", LineTotal = 1500.25m, qExport = 10m, nRE = "240000112" } };
            // No extension is given for the export; the import below reads the same path with
            // .xlsx added.
            var planilha = Path.Combine(m_Pasta, "declaracao");
            new GaldeZa.DI.DeclaracaoExportacoes.ServicoDeExcelDeclaracaoExportacao().ExportDeclaracaoExcel(planilha, new List<GaldeZa.DI.DeclaracaoExportacoes.DeclaracaoExportacao> { declaracao });
            // Stands in for the document being filled: one item with LineNum 0 and ItemCode PA001,
            // carrying only DocEntry and ItemName.
            var doDocumento = new GaldeZa.DI.DeclaracaoExportacoes.DeclaracaoExportacao();
            doDocumento.Itens.Add(new GaldeZa.DI.DeclaracaoExportacoes.DeclaracaoExportacaoItens { LineNum = 0, ItemCode = "PA001", DocEntry = 15, ItemName = "Produto acabado" }); // a linha da nota no SAP
            // The current culture is saved so it can be restored in finally, because the culture
            // belongs to the thread and the thread may run other tests.
            var cultura = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-BR"); // a do programa, que lê os valores com vírgula
            try
            {
                new GaldeZa.DI.DeclaracaoExportacoes.ServicoDeExcelDeclaracaoExportacao().InicializeImport(doDocumento, planilha + ".xlsx");
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = cultura;
            }

            // Header fields read back from the sheet; NumeroRegistro and TipoDocumentoId are not
            // checked.
            Assert.Equal(("2412345678", "249", "SP", new DateTime(2024, 3, 5), "Santos", 1, 2), (doDocumento.NumeroDeclaracao, doDocumento.PaisDestino, doDocumento.UFDestino, doDocumento.DataDeclaracao, doDocumento.Local, doDocumento.NaturezaId, doDocumento.TipoConhecimentoId));
            // Single shows the sheet row was merged into the existing item instead of being added
            // as a second one.
            var item = Assert.Single(doDocumento.Itens);
            // The values come from the sheet, while DocEntry and ItemName keep what the document
            // already had.
            Assert.Equal(("PA001", 1500.25m, 10m, "240000112", 15, "Produto acabado"), (item.ItemCode, item.LineTotal, item.qExport, item.nRE, item.DocEntry, item.ItemName));
        }
    }
}
