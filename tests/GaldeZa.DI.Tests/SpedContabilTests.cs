/*
 * Tests for the ECD (SPED Contábil) writers. Most tests take the store from Store(), adjust it,
 * build one record against it, and render that record through ArquivoDeTeste, then compare the
 * pipe-delimited lines exactly. One test writes a complete file to a temporary folder through
 * SpedContabilArquivo and checks the file's total line count in several records. The block 9 test
 * uses no store and counts records across the blocks of the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedContabil;
using GaldeZa.DI.SpedContabil.Bloco9;
using GaldeZa.DI.SpedContabil.ConglomeradoEconomico;
using GaldeZa.DI.SpedContabil.ConglomeradosEconomicos;
using GaldeZa.DI.SpedContabil.DemonstracaoDeResultado;
using GaldeZa.DI.SpedContabil.TransferenciaSaldoPlanoAnterior;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.Dominio.SpedEcf.PlanoDeContas;
using Xunit;
using HistoricoPadrao = GaldeZa.DI.Sped.Models.HistoricoPadrao;

namespace GaldeZa.DI.Tests
{
    public class SpedContabilTests
    {
        /// <summary>Um arquivo com os blocos que o teste lhe dá; o conteúdo é o que Arquivo.GetContent escreve.</summary>
        private sealed class ArquivoDeTeste : Arquivo
        {
            public ArquivoDeTeste() : base("ECD", true)
            {
            }

            /// <summary>
            /// Each call wraps the given records in one new Bloco. Records passed together share a
            /// block, and a second call starts another block. The block 9 test relies on this to
            /// put 9001 and 9990 in a block of their own.
            /// </summary>
            public void Adicionar(params IRegistro[] registros) => AddBloco(new Bloco { Registros = registros.ToList() });

            public string[] Linhas()
            {
                // GetContent renders the whole file into memory. The text is split on the newline
                // and empty pieces are dropped, so the trailing line break leaves no blank entry
                // in the array the tests compare.
                var stringBuilder = new StringBuilderSped(new StringBuilder());
                GetContent(stringBuilder);
                return stringBuilder.ToString().Split('\n').Where(l => l.Length > 0).ToArray();
            }
        }

        /// <summary>Um registro de um bloco anterior ao 9, com uma linha por valor.</summary>
        private sealed class RegistroDeDados : Registro
        {
            /// <summary>
            /// Every line this record writes shares one Alpha field of width 10. Append overwrites
            /// its Value before each AppendLine, so one instance writes as many lines as it has
            /// values.
            /// </summary>
            private readonly Alpha _valor = new Alpha("VALOR", 10);
            private readonly string[] _valores;

            public RegistroDeDados(string registro, params string[] valores) : base(registro)
            {
                _valores = valores;
                // Registering the field puts VALOR right after the record name, which is how the
                // expected lines read, such as |I050|1|.
                AddField(_valor);
            }

            /// <summary>
            /// The parent key is ignored. With values 1 and 2 the I050 record writes two lines,
            /// which the 9900 for I050 then counts as 2.
            /// </summary>
            public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
            {
                foreach (var valor in _valores)
                {
                    _valor.Value = valor;
                    AppendLine(stringBuilder);
                }
            }
        }

        /// <summary>O store da ECD com os dados em memória, como o ContabilStore os deixa depois de LoadMovimento.</summary>
        private sealed class StoreEmMemoria : IContabilStore
        {
            /// <summary>
            /// Writers put this marker where the file's total line count belongs. The full-file
            /// test checks that it is replaced everywhere, while the I030 rendered on its own still
            /// shows it.
            /// </summary>
            public string NomeQuantidadeTotalArquivo => "F0D1B2";
            public DateTime DataInicial { get; set; }
            public DateTime DataFinal { get; set; }
            public bool GerarPeriodoAnteriorDRE { get; set; }
            public bool GerarSomenteContasComMovimento { get; set; }
            public DateTime DataInicialAnterior { get; set; }
            public DateTime DataFinalAnterior { get; set; }
            public bool RegistroI075 { get; set; }
            public bool GerarCentroDeCusto { get; set; }
            public bool ConsiderarCodigoContaDR { get; set; }
            public int FormaDaEscrituracaoContabil { get; set; }
            public Entidade Entidade { get; set; }
            public IList<Contabilista> Contabilistas { get; set; } = new List<Contabilista>();
            public ParametroSpedContabil ParametroSpedContabil { get; set; } = new ParametroSpedContabil();
            public VigenciaDoVinculoDoPlanoDeContas VigenciaDoVinculoDoPlanoDeContas { get; set; } = new VigenciaDoVinculoDoPlanoDeContas();
            public List<PeriodoContabil> PeriodosContabeis { get; set; } = new List<PeriodoContabil>();
            public List<TransferenciaDeSaldosDoPlanoAnterior> SaldosDosPlanosAnteriores { get; set; } = new List<TransferenciaDeSaldosDoPlanoAnterior>();
            public Municipio Municipio { get; set; }
            public List<MovimentoContabil> Movimentos { get; set; } = new List<MovimentoContabil>();
            public List<PlanoContaComSaldo> PlanoDeContas { get; set; } = new List<PlanoContaComSaldo>();
            public List<MovimentoContabil> MovimentosContabeisNoPeriodo(PeriodoContabil periodoContabil) => MovimentosContabeisNoPeriodo(periodoContabil.DataInicial, periodoContabil.DataFinal);
            /// <summary>
            /// Both bounds are inclusive and compare RefDate, so a movement on the period's last
            /// day, like transaction 11 in the I200 test, is still selected.
            /// </summary>
            public List<MovimentoContabil> MovimentosContabeisNoPeriodo(DateTime dataInicial, DateTime dataFinal) => Movimentos.Where(m => m.RefDate >= dataInicial && m.RefDate <= dataFinal).ToList();
            public List<HistoricoPadrao> HistoricoPadraoComMovimento() => new List<HistoricoPadrao>();
            public List<CentroCusto> CentrosDeCusto { get; set; } = new List<CentroCusto>();
            public List<ContasModeloFinanceiro> ContasModeloFinanceiro { get; set; } = new List<ContasModeloFinanceiro>();
            public List<RelFinanceiroDocument> GetRelatoriosFinanceiros(DateTime dataInicial, DateTime dataFinal, int templateId, bool visao) => new List<RelFinanceiroDocument>();
            public List<RelFinanceiroDocument> RelatoriosFinanceirosPeriodoAnterior { get; set; } = new List<RelFinanceiroDocument>();
            public List<DemonstracaoDeResultadosPeriodo> DemonstracaoResultadoPeriodo { get; set; } = new List<DemonstracaoDeResultadosPeriodo>();
            public List<RegistroDlpaDmpl> DemonstracaoResultadoDMPL { get; set; } = new List<RegistroDlpaDmpl>();
            public List<FatoContabil> DemonstracaoResultadoDMPLFatos { get; set; } = new List<FatoContabil>();
            public List<SociedadeEmContaDeParticipacao> SociedadeContaDeParticipacao { get; set; } = new List<SociedadeEmContaDeParticipacao>();
            public List<Entidade> EntidadeSociedadeEmContaDeParticipacao { get; set; } = new List<Entidade>();
            public ConglomeradoEconomicoPeriodoK030 ConglomeradoEconomicoPeriodo { get; set; }
            public List<ConglomeradoEconomicoEmpresaConsolidadaK100> EmpresasConsolidadasK100 { get; set; }
            public List<ConglomeradoEconomicoEventoSocietarioK110> ConglomeradoEconomicoEventoSocietarioK110s { get; set; }
            public List<ConglomeradoEconomicoEmpresaParticipanteK115> ConglomeradoEconomicoEmpresaParticipanteK115s { get; set; }
            public List<ConglomeradoEconomicoPlanoDeContaK200> PlanosDeContasK200 { get; set; }
            public List<ConglomeradoEconomicoMapeamentoPlanoDeContaK210> ConglomeradoEconomicoMapeamentoPlanoDeContaK210s { get; set; }
            public List<ConglomeradoEconomicoSaldoContaK300> SaldoContasConsolidadasK300 { get; set; }
            public List<ConglomeradoEconomicoEmpresaDetentoraK310> ConglomeradoEconomicoEmpresaDetentoraK310s { get; set; }
            public List<ConglomeradoEconomicoEmpresaContraparteK315> ConglomeradoEconomicoEmpresaContraparteK315s { get; set; }
            public List<DemonstracaoDeResultadosOutraInformacao> DemonstracaoDeResultadosOutrasInformacoes { get; set; } = new List<DemonstracaoDeResultadosOutraInformacao>();
            /// <summary>
            /// No period counts as having a closing entry, whatever is passed.
            /// </summary>
            public bool ExisteEncerramento(PeriodoContabil periodoContabil) => false;
            /// <summary>
            /// Layout9 is the default unless a test overrides it. It yields the 9.00 version
            /// expected in the I010 test.
            /// </summary>
            public VersaoECDLayoutEnum CodigoLayoutEcd { get; set; } = VersaoECDLayoutEnum.Layout9;
            /// <summary>
            /// There is nothing to load, because each test puts its data straight into the
            /// properties.
            /// </summary>
            public void LoadMovimento() { }
            /// <summary>
            /// Both dates are ignored, so the list a test assigns to PlanoDeContas is returned for
            /// any period, which the I150/I155 test needs.
            /// </summary>
            public List<PlanoContaComSaldo> PlanoDeContasComSaldo(DateTime periodoDataInicial, DateTime periodoDataFinal) => PlanoDeContas;
            public List<PlanoContaComSaldo> ObterPlanoDeContas() => PlanoDeContas;
            public List<PlanoContaComValorDaConta> ValorDosPlanoDeContasDeResultado(DateTime periodoDataInicial, DateTime periodoDataFinal) => new List<PlanoContaComValorDaConta>();
            /// <summary>
            /// Reads the CNPJ from Entidade, so Entidade must be set first; Store() sets it.
            /// </summary>
            public string ObterCNPJMatriz() => Entidade.CNPJ;
        }

        /// <summary>
        /// Builds the baseline store that most tests adjust: a one-month period, a single
        /// PeriodoContabil with the same bounds, one bookkeeping detail row, and the entity and
        /// municipality that the opening and closing records print.
        /// </summary>
        private static StoreEmMemoria Store()
        {
            var inicio = new DateTime(2025, 1, 1);
            var fim = new DateTime(2025, 1, 31);
            var parametro = new ParametroSpedContabil();
            // The single detail row supplies the order number 1, the book nature DIARIO GERAL and
            // the archive date printed by I030. Its closing date is the period's end, which I030
            // also prints.
            parametro.ParametroSpedContabilDetalhes.Add(new ParametroSpedContabilDetalhes
            {
                NumeroOrdem = "1", NaturezaLivro = "DIARIO GERAL", DataArquivamento = new DateTime(2010, 5, 3), DataArqConversao = new DateTime(2010, 5, 3), DataEncerramento = fim
            });
            return new StoreEmMemoria
            {
                ParametroSpedContabil = parametro,
                DataInicial = inicio,
                DataFinal = fim,
                Entidade = new Entidade { RazaoSocial = "Empresa Teste", CNPJ = "11222333000181", UF = "SP", IE = "110.042.490.114", IM = "123" },
                Municipio = new Municipio { CodigoIBGE = "3550308", Municipio_ = "SAO PAULO" },
                PeriodosContabeis = new List<PeriodoContabil> { new PeriodoContabil(inicio, fim) },
            };
        }

        /// <summary>
        /// A ECD de um mês sem lançamentos: abre com o 0000 da entidade, fecha com o 9999, e o total de linhas
        /// que o I030 leva (marcado com NomeQuantidadeTotalArquivo) é o do 9999.
        /// </summary>
        [Fact]
        public void SpedContabilArquivo_Escreve_a_ECD_do_periodo_com_o_total_de_linhas_no_I030()
        {
            // A fresh folder named by a 32-digit Guid keeps runs apart. The finally block removes
            // it recursively even when an assertion fails.
            var pasta = Path.Combine(Path.GetTempPath(), "ecd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                // CreateFile returns the path of the file it wrote inside the folder.
                var caminho = new SpedContabilArquivo(Store()).CreateFile(pasta, "11222333000181");

                // The file is read back as ISO-8859-1 so the lines compare as written.
                var linhas = File.ReadAllLines(caminho, Encoding.GetEncoding("ISO-8859-1"));
                Assert.StartsWith("|0000|LECD|01012025|31012025|EMPRESA TESTE|11222333000181|SP|", linhas[0]);
                // The total is the number of lines in the file. The same number must appear in
                // I030, J900 and 9999, which shows the marker was replaced by the final count.
                var total = linhas.Length.ToString();
                Assert.Equal($"|I030|TERMO DE ABERTURA|1|DIARIO GERAL|{total}|EMPRESA TESTE||11222333000181|03052010||SAO PAULO|31012025|", linhas.Single(l => l.StartsWith("|I030|")));
                Assert.Equal($"|J900|TERMO DE ENCERRAMENTO|1|DIARIO GERAL|EMPRESA TESTE|{total}|01012025|31012025|", linhas.Single(l => l.StartsWith("|J900|")));
                Assert.Equal($"|9999|{total}|", linhas.Last());
                // No line may still carry the marker.
                Assert.DoesNotContain(linhas, l => l.Contains("F0D1B2"));
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>O 0000 do leiaute 4 (2015) fecha com o IDENT_MF.</summary>
        [Fact]
        public void Registro0000_do_leiaute_4_fecha_com_o_IDENT_MF()
        {
            // Only the 0000 record is rendered, so the first line is the whole output; just its
            // last field is checked.
            var store = Store();
            store.CodigoLayoutEcd = VersaoECDLayoutEnum.Layout4;
            var arquivo = new ArquivoDeTeste();
            arquivo.Adicionar(new GaldeZa.DI.SpedContabil.Bloco0.Registro0000(store));

            Assert.EndsWith("|N|", arquivo.Linhas()[0]);
        }

        /// <summary>O I030 do leiaute 3 leva o município antes da data de encerramento do exercício, como os outros leiautes, e fecha com os campos do auditor.</summary>
        [Fact]
        public void RegistroI030_do_leiaute_3_leva_o_municipio_antes_do_encerramento()
        {
            var store = Store();
            store.CodigoLayoutEcd = VersaoECDLayoutEnum.Layout3;
            var arquivo = new ArquivoDeTeste();
            arquivo.Adicionar(new GaldeZa.DI.SpedContabil.BlocoI.RegistroI030(store));

            // Rendered without SpedContabilArquivo, the line-count field still holds the F0D1B2
            // marker.
            Assert.Equal("|I030|TERMO DE ABERTURA|1|DIARIO GERAL|F0D1B2|EMPRESA TESTE||11222333000181|03052010||SAO PAULO|31012025|||", arquivo.Linhas()[0]);
        }

        /// <summary>
        /// I155: o saldo final é o inicial mais os débitos menos os créditos; os saldos vão sem sinal, com D ou C,
        /// e a conta sem saldo nem movimento no período fica de fora.
        /// </summary>
        [Fact]
        public void RegistroI155_Escreve_saldos_sem_sinal_com_D_ou_C_e_pula_a_conta_sem_saldo_nem_movimento()
        {
            var store = Store();
            // Worked example. For 1.01, 100 + 50 - 200 = -50, written as 50,00 C, and its initial
            // 100 is written as D. For 2.01 the initial -30 is written as 30,00 C, and -30 + 40 -
            // 0 = 10, written as 10,00 D. Account 1.02 is all zero and gets no line.
            store.PlanoDeContas = new List<PlanoContaComSaldo>
            {
                new PlanoContaComSaldo { Account = "1.01", SaldoInicial = 100m, Debit = 50m, Credit = 200m },
                new PlanoContaComSaldo { Account = "1.02" },
                new PlanoContaComSaldo { Account = "2.01", SaldoInicial = -30m, Debit = 40m },
            };
            var arquivo = new ArquivoDeTeste();
            arquivo.Adicionar(new GaldeZa.DI.SpedContabil.BlocoI.RegistroI150(store));

            // I150 opens with the period bounds, and one I155 follows for each account that is
            // kept.
            Assert.Equal(new[]
            {
                "|I150|01012025|31012025|",
                "|I155|1.01||100,00|D|50,00|200,00|50,00|C|",
                "|I155|2.01||30,00|C|40,00|0,00|10,00|D|",
            }, arquivo.Linhas());
        }

        /// <summary>
        /// I200/I250 do livro diário: um I200 por lançamento, com a soma dos débitos, seguido das suas partidas;
        /// o lançamento de encerramento (ESP) numa conta de resultado (natureza 04) é indicado com E; o balancete
        /// não tem lançamentos.
        /// </summary>
        [Fact]
        public void RegistroI200_Escreve_os_lancamentos_com_as_partidas_e_indica_o_encerramento()
        {
            var store = Store();
            // Both accounts have PosTable Y and a nature. Nature 04 on 4.01 is what makes the ESP
            // transaction a closing entry.
            store.PlanoDeContas = new List<PlanoContaComSaldo>
            {
                new PlanoContaComSaldo { Account = "1.01", PosTable = "Y", NatAccount = "01" },
                new PlanoContaComSaldo { Account = "4.01", PosTable = "Y", NatAccount = "04" },
            };
            // Builds one line of a transaction. The side is D when the debit is positive and C
            // otherwise. Every line carries the same accented memo, which the writer prints
            // without the accent.
            MovimentoContabil Partida(int lancamento, int linha, string dia, string conta, decimal debito, decimal credito, string codigo = "") => new MovimentoContabil
            {
                Entidade = 1, TransId = lancamento, LineId = linha, TransType = "30", TransCode = codigo, RefDate = DateTime.Parse(dia),
                Account = conta, Debit = debito, Credit = credito, DebCred = debito > 0 ? "D" : "C", LineMemo = "Venda à vista"
            };
            // Transaction 11 is listed first, yet the output starts with 10. TransId and date both
            // rank 10 first here, so either ordering fits. Transaction 10 has two debit lines, 60
            // and 40, which sum to the 100 of its I200.
            store.Movimentos = new List<MovimentoContabil>
            {
                Partida(11, 0, "2025-01-31", "4.01", 100m, 0m, "ESP"),
                Partida(11, 1, "2025-01-31", "1.01", 0m, 100m, "ESP"),
                Partida(10, 0, "2025-01-10", "1.01", 60m, 0m),
                Partida(10, 1, "2025-01-10", "1.01", 40m, 0m),
                Partida(10, 2, "2025-01-10", "4.01", 0m, 100m),
            };
            var arquivo = new ArquivoDeTeste();
            arquivo.Adicionar(new GaldeZa.DI.SpedContabil.BlocoI.RegistroI200(store));

            // The I200's second field joins the entity and TransId, as in 1/10. N marks an
            // ordinary entry and E the ESP one on the nature-04 account. Each I200 is followed
            // only by its own I250 lines.
            Assert.Equal(new[]
            {
                "|I200|1/10|10012025|100,00|N||",
                "|I250|1.01||60,00|D|||Venda a vista||",
                "|I250|1.01||40,00|D|||Venda a vista||",
                "|I250|4.01||100,00|C|||Venda a vista||",
                "|I200|1/11|31012025|100,00|E||",
                "|I250|4.01||100,00|D|||Venda a vista||",
                "|I250|1.01||100,00|C|||Venda a vista||",
            }, arquivo.Linhas());

            // The same store, switched to the balancete form, must yield no I200 or I250 lines at
            // all.
            store.FormaDaEscrituracaoContabil = (int)FormaDaEscrituracaoContabilEnum.LivroBalancete;
            var balancete = new ArquivoDeTeste();
            balancete.Adicionar(new GaldeZa.DI.SpedContabil.BlocoI.RegistroI200(store));
            Assert.Empty(balancete.Linhas());
        }

        /// <summary>I010: a forma da escrituração dá o IND_ESC (G, B, R ou Z) e a versão do leiaute o COD_VER_LC.</summary>
        [Theory]
        [InlineData(FormaDaEscrituracaoContabilEnum.LivroGeral, "G")]
        [InlineData(FormaDaEscrituracaoContabilEnum.LivroBalancete, "B")]
        [InlineData(FormaDaEscrituracaoContabilEnum.LivroEscrituacaoResumida, "R")]
        [InlineData(FormaDaEscrituracaoContabilEnum.LivroRazaoAuxiliar, "Z")]
        public void RegistroI010_Indica_a_forma_da_escrituracao_e_a_versao_do_leiaute(FormaDaEscrituracaoContabilEnum forma, string indicador)
        {
            var store = Store();
            // The store keeps the form as an int, so the enum is cast.
            store.FormaDaEscrituracaoContabil = (int)forma;
            var arquivo = new ArquivoDeTeste();
            arquivo.Adicionar(new GaldeZa.DI.SpedContabil.BlocoI.RegistroI010(store));

            Assert.Equal(new[] { $"|I010|{indicador}|9.00|" }, arquivo.Linhas());
        }

        /// <summary>
        /// O bloco 9 da ECD: 9001 com dados, um 9900 por registro do arquivo (o do 9900 conta as suas próprias
        /// linhas, as do 9001, do 9990 e do 9999) e o 9990 com as linhas do bloco, o 9999 incluído.
        /// </summary>
        [Fact]
        public void Bloco9_Conta_os_registros_do_arquivo_e_as_linhas_do_bloco()
        {
            // This test needs no store, because the block 9 records here read only the file's own
            // blocks.
            var arquivo = new ArquivoDeTeste();
            arquivo.Adicionar(new RegistroDeDados("0000", "ECD"), new RegistroDeDados("I050", "1", "2"));
            // Registro9900 is given the file, so it counts the records of every block added to it.
            // Registro9001 wraps the 9900, Registro9990 wraps the 9001, and both go in one block
            // after the data.
            var registro9001 = new Registro9001(new Registro9900(arquivo));
            arquivo.Adicionar(registro9001, new Registro9990(registro9001));

            // Worked counts: 9900 writes six lines of its own, so 9990 gives 1 (9001) + 6 + 1
            // (9990) + 1 (9999) = 9. No 9999 line is rendered here, yet both the 9900 for 9999 and
            // the 9990 count it.
            Assert.Equal(new[]
            {
                "|0000|ECD|",
                "|I050|1|",
                "|I050|2|",
                "|9001|0|",
                "|9900|0000|1|",
                "|9900|I050|2|",
                "|9900|9001|1|",
                "|9900|9900|6|",
                "|9900|9990|1|",
                "|9900|9999|1|",
                "|9990|9|",
            }, arquivo.Linhas());
        }
    }
}
