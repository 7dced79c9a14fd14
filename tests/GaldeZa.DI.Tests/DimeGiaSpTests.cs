/*
 * Tests for DIME, GIA-SP and DIPAM output build Movimento rows with small factories and pass them
 * to filters, a value-added service, an in-memory DIME store or an in-memory GIA-SP parameter
 * object. GerarDime writes each block of ArquivoDime into a StringBuilder. GerarGiaSp writes a
 * .prf file into a temporary folder and reads it back. The assertions compare fixed-width lines,
 * in which money appears as zero-padded integers in cents, so 1,000.50 becomes ...100050. The CR07
 * test calls a single record writer directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.DeclaracaoExportacoes;
using GaldeZa.DI.DIME;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using Xunit;

namespace GaldeZa.DI.Tests
{
    public class DimeGiaSpTests
    {
        /// <summary>
        /// The defaults are model 55, state SP, municipality 3550308 and zero values, and every row
        /// gets an empty Participante, so a test sets only the fields its case depends on.
        /// </summary>
        private static Movimento Movimento(IndicadorOperacaoEnum operacao, string cfop, string modelo = "55", string estado = "SP",
            string municipio = "3550308", decimal baseIcms = 0, decimal isentas = 0, decimal outras = 0) =>
            new Movimento
            {
                IndicadorOperacao = operacao,
                Cfop = cfop,
                Model = modelo,
                Estado = estado,
                CodigoIbgeMunicipio = municipio,
                BaseIcms = baseIcms,
                ValorIcsmIsentas = isentas,
                ValorIcmsOutras = outras,
                Participante = new Participante()
            };

        /// <summary>O período de referência da DIME (e do crédito do DCIP) sai como AAAAMM, e zerado sem data.</summary>
        [Fact]
        public void PeriodoDaDimeSaiComoAnoEMesOuZeros()
        {
            // Only the year and month of the date are written: 31 March 2024 gives "202403".
            var campo = new NumeroDataDime("Período de referência") { Value = new DateTime(2024, 3, 31) };
            Assert.Equal("202403", campo.ToString());

            // Without a date the same six positions are filled with zeros.
            campo.Value = null;
            Assert.Equal("000000", campo.ToString());
        }

        /// <summary>DIPAM 24: saídas de comunicação (modelos 21 e 22) por município paulista, base + isentas + outras.</summary>
        [Fact]
        public void Dipam24SomaAsSaidasDeComunicacaoPorMunicipioPaulista()
        {
            // Only the first three rows should count; the rows with 999 are the excluded cases
            // (another state, model 55, an entry), and any of them would show up in the totals.
            var movimentos = new List<Movimento>
            {
                Movimento(IndicadorOperacaoEnum.Saida, "5303", "21", municipio: "3550308", baseIcms: 100, isentas: 10, outras: 5),
                Movimento(IndicadorOperacaoEnum.Saida, "5303", "22", municipio: "3550308", baseIcms: 50),
                Movimento(IndicadorOperacaoEnum.Saida, "5303", "22", municipio: "3509502", baseIcms: 20),
                Movimento(IndicadorOperacaoEnum.Saida, "6303", "22", estado: "RJ", municipio: "3304557", baseIcms: 999),
                Movimento(IndicadorOperacaoEnum.Saida, "5102", "55", municipio: "3550308", baseIcms: 999),
                Movimento(IndicadorOperacaoEnum.Entrada, "1303", "21", municipio: "3550308", baseIcms: 999)
            };

            var valores = new InformacoesValoresAgregadosServico().ObterValoresAgregadosPeloTipo(ValoresAgregadosEnum.DIPAM24, movimentos);

            // The results are grouped by municipality code in ascending order, so 3509502 comes
            // before 3550308.
            Assert.Equal(new[] { "3509502", "3550308" }, valores.Select(c => c.Municipio));
            // For 3550308 the sum is 100 + 10 + 5 from the model 21 row plus 50 from the model 22
            // row, giving 165; 3509502 has only 20.
            Assert.Equal(new[] { 20m, 165m }, valores.Select(c => c.Valor));
            Assert.All(valores, c => Assert.Equal(Consts.DIPAM_24, c.IndiceParticipacao));
        }

        /// <summary>Os filtros que os quadros da DIME e da GIA-SP aplicam aos movimentos.</summary>
        [Fact]
        public void FiltrosDosQuadrosSeparamDevolucoesContribuintesEEnergia()
        {
            var devolucaoDeVenda = Movimento(IndicadorOperacaoEnum.Entrada, "1202");
            var compra = Movimento(IndicadorOperacaoEnum.Entrada, "1102");
            var devolucaoDeCompra = Movimento(IndicadorOperacaoEnum.Saida, "5202");
            // Only the entry return (1202) is removed; the purchase and the outgoing return 5202
            // stay, in their original order.
            Assert.Equal(new[] { compra, devolucaoDeCompra }, new[] { devolucaoDeVenda, compra, devolucaoDeCompra }.SemDecolucoesSaida());

            var vendaNaoContribuinte = Movimento(IndicadorOperacaoEnum.Saida, "6108");
            var vendaContribuinte = Movimento(IndicadorOperacaoEnum.Saida, "6102");
            var saidas = new[] { vendaNaoContribuinte, vendaContribuinte };
            // 6108 and 6102 split the interstate sales into the non-contributor set and the
            // contributor set, and each filter keeps exactly one of them.
            Assert.Equal(new[] { vendaNaoContribuinte }, saidas.SomenteNaoContribuintes());
            Assert.Equal(new[] { vendaContribuinte }, saidas.SomenteContribuintes());

            // The energy case is CFOP 2252 with model 06; the goods purchase uses model 55.
            var energia = Movimento(IndicadorOperacaoEnum.Entrada, "2252", "06");
            var mercadoria = Movimento(IndicadorOperacaoEnum.Entrada, "2102", "55");
            Assert.Equal(new[] { energia }, new[] { energia, mercadoria }.SomenteEnergiaEletrica());
            Assert.Equal(new[] { mercadoria }, new[] { energia, mercadoria }.SomenteSemEnergiaEletrica());

            var produtorCatarinense = Movimento(IndicadorOperacaoEnum.Entrada, "1102", estado: "SC");
            produtorCatarinense.ProdutorRural = "Y";
            var produtorParanaense = Movimento(IndicadorOperacaoEnum.Entrada, "2102", estado: "PR");
            produtorParanaense.ProdutorRural = "Y";
            // The filters are chained: the rural producer filter keeps the two rows marked "Y",
            // then the Santa Catarina filter keeps only the row with state SC.
            Assert.Equal(new[] { produtorCatarinense },
                new[] { produtorCatarinense, produtorParanaense, compra }.SomenteProdutorRural().SomenteMunicipiosSantaCatarina());
        }
            /// <summary>Os parâmetros da GIA-SP já carregados, em memória: LoadMovimento não vai ao banco.</summary>
        private sealed class ParametroGiaSpEmMemoria : IParametroGiaSP
        {
            public int EntidadeId { get; set; }
            /// <summary>
            /// The defaults give a March 2024 period and a company whose IE and CNPJ digits the
            /// CR05 assertions expect.
            /// </summary>
            public DateTime DataInicio { get; set; } = new DateTime(2024, 3, 1);
            public DateTime DataFinal { get; set; } = new DateTime(2024, 3, 31);
            public DateTime DataRerenciaInicial { get; set; }
            public Entidade Entidade { get; set; } = new Entidade { IE = "110.042.490.114", CNPJ = "11.222.333/0001-81" };
            /// <summary>
            /// The periodic regime and the normal GIA type are the defaults, so each test sets only
            /// the lists it needs.
            /// </summary>
            public RegimeTributarioGiaSpEnum RegimeTributarioId { get; set; } = RegimeTributarioGiaSpEnum.RegimePeriodicoDeApuracao;
            public TipoGiaSpEnum TipoGiaId { get; set; } = TipoGiaSpEnum.Normal;
            public ApuracaoPeriodoResumo ApuracaoIcms { get; set; } = new ApuracaoPeriodoResumo();
            public ApuracaoPeriodoResumo ApuracaoIcmsSt { get; set; } = new ApuracaoPeriodoResumo();
            public List<AjusteApuracaoMovimento> AjusteApuracaoMovimentos { get; set; } = new List<AjusteApuracaoMovimento>();
            public List<GiaCodigosSubItem> GiaCodigosSubItems { get; set; } = new List<GiaCodigosSubItem>();
            public List<Movimento> Movimentos { get; set; } = new List<Movimento>();
            public List<Municipio> Municipios { get; set; } = new List<Municipio>();
            public List<DeclaracaoExportacao> DeclaracaoExportacaos { get; set; } = new List<DeclaracaoExportacao>();
            public List<ValoresAgregados> ValoresAgregados { get; set; } = new List<ValoresAgregados>();
            /// <summary>
            /// The body is empty, so the lists a test fills are the only data the writer sees.
            /// </summary>
            public void LoadMovimento() { }
        }

        /// <summary>
        /// This follows the same pattern as the DCTF helper: a GUID-named temporary folder, a file
        /// with a ".prf" extension, its lines read into memory, and the folder deleted in finally.
        /// </summary>
        private static string[] GerarGiaSp(ParametroGiaSpEmMemoria parametro)
        {
            var pasta = Path.Combine(Path.GetTempPath(), "GaldeZa.Testes.GiaSp." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                // The second argument is the CNPJ digits of the Entidade above.
                var arquivo = new GiaSpArquivo(parametro).CreateFile(pasta, "11222333000181");
                Assert.EndsWith(".prf", arquivo);
                return File.ReadAllLines(arquivo);
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>A DIME de um store já carregado: LoadMovimento não vai ao banco.</summary>
        internal sealed class DimeStoreEmMemoria : DimeStore, IDimeStore
        {
            /// <summary>Os movimentos vêm do teste: o repositório do banco não é chamado.</summary>
            private sealed class SemMovimentoDoBanco : IMovimentoRepository
            {
                /// <summary>
                /// Every member throws NotSupportedException, so any generation path that reaches
                /// the repository fails the test instead of returning data.
                /// </summary>
                public List<Movimento> GetAll(int estabelecimento, IndicadorOperacaoEnum operacao, DateTime dataInicial, DateTime dataFinal) => throw new NotSupportedException();
                public List<Movimento> GetAllFromMovFiscalInBatches(int estabelecimento, DateTime dataInicial, DateTime dataFinal) => throw new NotSupportedException();
                public List<Movimento> GetAllContribuicoes(int estabelecimento, IndicadorOperacaoEnum operacao, DateTime dataInicial, DateTime dataFinal) => throw new NotSupportedException();
                public List<Movimento> GetAll(int estabelecimento, DateTime dataInicial, DateTime dataFinal) => throw new NotSupportedException();
                public List<Movimento> GetAll(int[] estabelecimentos, DateTime dataInicial, DateTime dataFinal) => throw new NotSupportedException();
                public void AtualizaMovimento(int[] estabelecimentos, DateTime dataInicial, DateTime dataFinal, Entidade entidade) => throw new NotSupportedException();
            }

            /// <summary>
            /// The throwing repository is passed to the DimeStore base, and every list is set
            /// non-null, so each block can iterate an empty list.
            /// </summary>
            public DimeStoreEmMemoria() : base(movimentoRepository: new SemMovimentoDoBanco())
            {
                // The IE digits are what record 21 must start with after "21".
                Entidade = new Entidade { ID = 1, IE = "254.010.930", CNPJ = "11.222.333/0001-81", RazaoSocial = "Empresa Catarinense" };
                EntidadeId = 1;
                DataInicio = new DateTime(2024, 3, 1);
                DataFinal = new DateTime(2024, 3, 31);
                Estabelecimentos = new List<Estabelecimento>();
                Movimentos = new List<Movimento>();
                CodigoMunicipioDimes = new List<GaldeZa.DI.DIME.Settings.Dominio.CodigoMunicipioDime>();
                Contabilista = new Contabilista { Nome = "Contador", Cpf = "12345678909" };
                ResumoApuracaoIcms = new ApuracaoPeriodoResumo();
                ResumoApuracaoIcmsSt = new List<ApuracaoPeriodoResumo>();
                ResumoApuracaoicmsdifal = new List<ApuracaoPeriodoResumo>();
                ResumoApuracaoIcmsSubApuracao = new List<ApuracaoPeriodoResumo>();
                InventarioItens = new List<GaldeZa.DI.SpedFiscal.InventarioFiscalItem>();
                AjusteDaApuracaoMov = new List<AjusteApuracaoMovimento>();
                AjusteDaApuracao = new List<AjusteApuracao>();
                AjusteApuracaoSfdipis = new List<AjusteApuracaoSFDIPI>();
                AjusteApuracaoUfs = new List<AjusteApuracaoUF>();
                Impostos = new List<GaldeZa.DI.Impostos.Imposto>();
                RelFinanceiroDocumentAtivoPassivo = new List<RelFinanceiroDocument>();
                RelFinanceiroDocumentResultado = new List<RelFinanceiroDocument>();
                RelFinanceiroDocumentDespesas = new List<RelFinanceiroDocument>();
                ClasseDeVencimentoDoCodigoDaReceitas = new List<ClasseDeVencimentoDoCodigoDaReceita>();
                ResumoApuracaoIcmsDetalhe = new List<ApuracaoPeriodoDetalhe>();
                ResumoApuracaoIcmsStDetalhe = new List<ApuracaoPeriodoDetalhe>();
                ResumoApuracaoIcmsDetalheSubApuracao = new List<ApuracaoPeriodoDetalhe>();
                // The setting covers the same period as the store; the previous-period setting on
                // the next line is left empty.
                DimeScSetting = new GaldeZa.DI.DIME.Settings.DimeSCSetting { EntidadeId = 1, DataInicial = DataInicio, DataFinal = DataFinal };
                DimeSettingtAnterior = new GaldeZa.DI.DIME.Settings.DimeSCSetting();
            }

            /// <summary>
            /// The new modifier hides the base method, and because the class re-lists IDimeStore, a
            /// call through that interface binds to this empty method.
            /// </summary>
            public new void LoadMovimento() { }
        }

        /// <summary>
        /// No file is written; each block of ArquivoDime is appended in order to one builder.
        /// </summary>
        private static string[] GerarDime(DimeStoreEmMemoria store)
        {
            var texto = new System.Text.StringBuilder();
            foreach (var bloco in new ArquivoDime(store).Blocos)
                bloco.AppendBlock(new StringBuilderSped(texto));
            // Splitting on both line endings and dropping empty entries keeps a trailing newline
            // from adding a blank last line.
            return texto.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The amount becomes both the base and the accounting value, with the given ICMS, for a
        /// sale in municipality 4205407, by default in SC.
        /// </summary>
        private static Movimento Venda(string cfop, decimal valor, decimal icms, string estado = "SC")
        {
            var venda = Movimento(IndicadorOperacaoEnum.Saida, cfop, estado: estado, municipio: "4205407", baseIcms: valor);
            venda.ValorContabil = valor;
            venda.ValorIcms = icms;
            return venda;
        }

        /// <summary>
        /// Assert.Single fails when no line, or more than one line, starts with the prefix;
        /// otherwise it returns that line.
        /// </summary>
        private static string Linha(string[] linhas, string inicio) => Assert.Single(linhas, l => l.StartsWith(inicio));

        /// <summary>
        /// A DIME pelo arquivo da DIME: contabilista (20), contribuinte (21), saídas por CFOP (23), resumo (24), cálculo do
        /// imposto (30), saídas por UF (50) e as contagens (98, 99); os valores do resumo e da UF são os do quadro 02, com centavos.
        /// </summary>
        [Fact]
        public void DimeEscreveOsQuadrosDoStoreEAsContagens()
        {
            var store = new DimeStoreEmMemoria();
            // The two sales add up to 1,000.50 in value and 102.09 + 68 = 170.09 in ICMS.
            store.Movimentos.AddRange(new[] { Venda("5102", 600.50m, 102.09m), Venda("5102", 400m, 68m) });

            var linhas = GerarDime(store);

            // The exact sequence includes three 24 lines, two 30 lines and two 50 lines, with the
            // count records 98 and 99 last.
            Assert.Equal(new[] { "20", "21", "23", "24", "24", "24", "30", "30", "50", "50", "98", "99" }, linhas.Select(l => l.Substring(0, 2)));
            Assert.Equal("2100254010930", linhas[1].Substring(0, 13));
            // The period is written as MMAAAA, "032024", unlike the AAAAMM of NumeroDataDime.
            Assert.Equal("032024", linhas[1].Substring(63, 6));
            // The CFOP 5102 line is followed by three 17-digit fields: accounting value 100050,
            // base 100050 and ICMS 17009.
            Assert.StartsWith("230205102" + "00000000000100050" + "00000000000100050" + "00000000000017009", linhas[2]);
            Assert.Equal("2403060" + "00000000000100050", Linha(linhas, "2403060"));
            Assert.Equal("2403080" + "00000000000017009", Linha(linhas, "2403080"));
            Assert.Equal("00000000000100050", Linha(linhas, "5050TT").Substring(23, 17));
            // Record 98 reports 00010, the ten lines before it.
            Assert.Equal("98  00010", linhas[10]);
            // Record 99 starts with 00012, the total of all twelve lines including 98 and 99.
            Assert.Equal("99  0001200001", linhas[11]);
        }

        /// <summary>Quadro 09: débitos do quadro 04 menos créditos dão o saldo devedor e o imposto a recolher, ou o saldo credor e nada a recolher.</summary>
        [Fact]
        public void DimeQuadro09DaSaldoDevedorOuSaldoCredor()
        {
            var store = new DimeStoreEmMemoria();
            store.Movimentos.Add(Venda("5102", 1000m, 170m));
            // A debit of 170 and a credit of 50.25 leave 119.75, which is written as 11975 in both
            // 3009120 and 3009999.
            store.ResumoApuracaoIcms.ValorDebitoMovFiscal = 170m;
            store.ResumoApuracaoIcms.ValorCreditoMovFiscal = 50.25m;

            var devedor = GerarDime(store);

            Assert.Equal("2504990" + "00000000000017000", Linha(devedor, "2504990"));
            Assert.Equal("3009010" + "00000000000017000", Linha(devedor, "3009010"));
            Assert.Equal("3009080" + "00000000000005025", Linha(devedor, "3009080"));
            Assert.Equal("3009120" + "00000000000011975", Linha(devedor, "3009120"));
            Assert.Equal("3009999" + "00000000000011975", Linha(devedor, "3009999"));
            // With a debit balance there is no 3009140 line.
            Assert.DoesNotContain(devedor, l => l.StartsWith("3009140"));

            // Raising the credit to 200 makes it exceed the debit by 30: 3009140 gets 3000, the
            // total to pay is zero, and 3009120 disappears.
            store.ResumoApuracaoIcms.ValorCreditoMovFiscal = 200m;
            var credor = GerarDime(store);

            Assert.Equal("3009140" + "00000000000003000", Linha(credor, "3009140"));
            Assert.Equal("3009999" + "00000000000000000", Linha(credor, "3009999"));
            Assert.DoesNotContain(credor, l => l.StartsWith("3009120"));
        }

        /// <summary>Quadro 49: as entradas por UF de origem separam o ICMS-ST da energia elétrica do ICMS-ST dos outros produtos, por UF e no total.</summary>
        [Fact]
        public void DimeQuadro49SeparaOIcmsStDaEnergiaDoDosOutrosProdutos()
        {
            var store = new DimeStoreEmMemoria();
            var mercadoria = Movimento(IndicadorOperacaoEnum.Entrada, "2403", estado: "PR", baseIcms: 500m);
            mercadoria.ValorContabil = 530m;
            // The goods carry 30 of ICMS-ST and the energy carries 10, both from PR.
            mercadoria.ValorIcmsSt = 30m;
            var energia = Movimento(IndicadorOperacaoEnum.Entrada, "2252", "06", estado: "PR", baseIcms: 200m);
            energia.ValorContabil = 210m;
            energia.ValorIcmsSt = 10m;
            store.Movimentos.AddRange(new[] { mercadoria, energia });

            var linhas = GerarDime(store);

            // The PR line ends with the energy ST (10.00) followed by the other products' ST
            // (30.00); with a single UF the TT total has the same two values.
            Assert.EndsWith("00000000000001000" + "00000000000003000", Linha(linhas, "4949PR"));
            Assert.EndsWith("00000000000001000" + "00000000000003000", Linha(linhas, "4949TT"));
        }

        /// <summary>Quadro 47: as entradas de produtor rural do mesmo município catarinense saem numa linha com a soma, e o total no 99999.</summary>
        [Fact]
        public void DimeQuadro47SomaAsEntradasDeProdutorRuralPorMunicipio()
        {
            var store = new DimeStoreEmMemoria();
            // This maps the municipality name on the movements to the DIME code 08052, which opens
            // the quadro 47 line.
            store.CodigoMunicipioDimes.Add(new GaldeZa.DI.DIME.Settings.Dominio.CodigoMunicipioDime { NomeMunicipio = "Chapecó", CodMunicipioDime = "08052" });
            foreach (var valor in new[] { 100m, 250.50m })
            {
                var compra = Movimento(IndicadorOperacaoEnum.Entrada, "1102", estado: "SC");
                // Both purchases are from the same municipality, so 100 + 250.50 = 350.50 is
                // written on one line as 35050.
                compra.ProdutorRural = "Y"; compra.Municipio = "Chapecó"; compra.ValorMercadoria = valor; compra.ValorContabil = valor;
                store.Movimentos.Add(compra);
            }

            var linhas = GerarDime(store);

            Assert.Equal("4747" + "08052" + "00000000000035050", Linha(linhas, "474708052"));
            // The 99999 line repeats the sum because only one municipality exists.
            Assert.Equal("4747" + "99999" + "00000000000035050", Linha(linhas, "474799999"));
        }

        /// <summary>Sem movimento e sem saldos, a DIME leva só o contabilista, o contribuinte e as contagens, mesmo com movimentos no store.</summary>
        [Fact]
        public void DimeSemMovimentoLevaSoIdentificacaoEContagens()
        {
            // This setting removes every quadro even though the store holds a sale.
            var store = new DimeStoreEmMemoria { PossuiMovimentoEnum = GaldeZa.DI.DIME.Settings.Enuns.PossuiMovimentoDimeEnum.SemMovimentoSemSaldos };
            store.Movimentos.Add(Venda("5102", 1000m, 170m));

            var linhas = GerarDime(store);

            Assert.Equal(new[] { "20", "21", "98", "99" }, linhas.Select(l => l.Substring(0, 2)));
            // Record 98 counts the two identification lines before it.
            Assert.Equal("98  00002", linhas[2]);
        }

        /// <summary>
        /// A GIA-SP pelo arquivo da GIA-SP: mestre (CR01), cabeçalho do contribuinte (CR05), um detalhe por CFOP em ordem (CR10) com os
        /// valores somados, e o detalhe interestadual por UF (CR14) abaixo do CFOP de outro estado.
        /// </summary>
        [Fact]
        public void GiaSpEscreveMestreCabecalhoEUmDetalhePorCfop()
        {
            var parametro = new ParametroGiaSpEmMemoria();
            var compra = Movimento(IndicadorOperacaoEnum.Entrada, "2102", estado: "PR", baseIcms: 300);
            compra.ValorContabil = 300; compra.ValorIcms = 36;
            // Two SP sales under 5102 add up to 1,500.10 in value and 270 in ICMS, and one PR
            // purchase under 2102 brings 300.
            parametro.Movimentos.AddRange(new[] { Venda("5102", 1000.10m, 180m, "SP"), Venda("5102", 500m, 90m, "SP"), compra });

            var linhas = GerarGiaSp(parametro);

            // The CR10 lines follow ascending CFOP order, 2102 before 5102, and the CR14 line
            // comes right after the interstate 2102.
            Assert.Equal(new[] { "01", "05", "10", "14", "10" }, linhas.Select(l => l.Substring(0, 2)));
            // The IE digits and then the CNPJ digits take positions 2 to 27 of CR05.
            Assert.Equal("110042490114" + "11222333000181", linhas[1].Substring(2, 26));
            // The four digits starting 16 characters from the end equal the number of CR10 lines,
            // two here.
            Assert.Equal("0002", linhas[1].Substring(linhas[1].Length - 16, 4));
            Assert.Equal("210200", linhas[2].Substring(2, 6));
            // After a two-digit code, the CR14 line holds 300.00 as 15 digits.
            Assert.Equal("17" + "000000000030000", linhas[3].Substring(2, 17));
            // The CFOP is written in six digits with "00" added, then the accounting value 150010,
            // the base 150010 and the ICMS 27000.
            Assert.Equal("510200" + "000000000150010" + "000000000150010" + "000000000027000", linhas[4].Substring(2, 51));
        }

        /// <summary>Sem movimentos, o cabeçalho da GIA-SP sai marcado sem movimento e sem detalhes por CFOP.</summary>
        [Fact]
        public void GiaSpSemMovimentoNaoTemDetalhes()
        {
            var linhas = GerarGiaSp(new ParametroGiaSpEmMemoria());

            Assert.Equal(new[] { "01", "05" }, linhas.Select(l => l.Substring(0, 2)));
            // The same field reads "0000", matching zero CR10 lines.
            Assert.Equal("0000", linhas[1].Substring(linhas[1].Length - 16, 4));
        }

        /// <summary>CR14: as saídas interestaduais a contribuinte e a não contribuinte da mesma UF vão em colunas separadas da mesma linha.</summary>
        [Fact]
        public void GiaSpCr14SeparaContribuintesDeNaoContribuintes()
        {
            var parametro = new ParametroGiaSpEmMemoria();
            // Both sales are to PR: 6102 (700) is to a contributor and 6108 (300) is to a
            // non-contributor.
            parametro.Movimentos.AddRange(new[] { Venda("6102", 700m, 84m, "PR"), Venda("6108", 300m, 36m, "PR") });

            var linhas = GerarGiaSp(parametro);

            var cr14 = linhas.Where(l => l.StartsWith("14")).ToList();
            Assert.Equal(2, cr14.Count);
            // On the 6102 line the first pair of columns carries 700.00 twice.
            Assert.Equal("17" + "000000000070000" + "000000000070000", cr14[0].Substring(2, 32));
            // On the 6108 line the first pair is zero and the 300.00 goes into the second pair.
            Assert.Equal("17" + "000000000000000" + "000000000000000" + "000000000030000" + "000000000030000", cr14[1].Substring(2, 62));
        }

        /// <summary>CR25 e CR26 abaixo de cada ocorrência (CR20): o CR25 tem uma linha por IE centralizadora com o seu valor, e o CR26 só os ajustes do seu subitem.</summary>
        [Fact]
        public void GiaSpCr25PorIeECr26PorSubitem()
        {
            var parametro = new ParametroGiaSpEmMemoria();
            parametro.Movimentos.Add(Venda("5102", 100m, 18m, "SP"));
            // Each subitem's SequencialOcorrencia equals its ID: 210, 211 and 218.
            parametro.GiaCodigosSubItems.AddRange(new[] { 210, 211, 218 }.Select(c => new GiaCodigosSubItem { ID = c, SequencialOcorrencia = c }));
            // Subitems 210 and 211 each get one adjustment with a document number; 218 gets two
            // adjustments with different centralizing IEs.
            parametro.AjusteApuracaoMovimentos.AddRange(new[]
            {
                new AjusteApuracaoMovimento { GIA = 210, NumeroDocumento = "101", Valor = 10m },
                new AjusteApuracaoMovimento { GIA = 211, NumeroDocumento = "102", Valor = 20m },
                new AjusteApuracaoMovimento { GIA = 218, IECentralizadora = "110042490114", Valor = 5m },
                new AjusteApuracaoMovimento { GIA = 218, IECentralizadora = "111222333444", Valor = 7m }
            });

            // Only CR25 and CR26 lines are kept, so the order checked below ignores every other
            // record.
            var linhas = GerarGiaSp(parametro).Where(l => l.StartsWith("25") || l.StartsWith("26")).ToArray();

            // The two CR26 lines come before the two CR25 lines.
            Assert.Equal(new[] { "26", "26", "25", "25" }, linhas.Select(l => l.Substring(0, 2)));
            // Each CR25 holds a 12-digit IE followed by a 15-digit value in cents: 5.00 becomes
            // 500 and 7.00 becomes 700.
            Assert.Equal(new[] { "110042490114" + "000000000000500", "111222333444" + "000000000000700" }, linhas.Skip(2).Select(l => l.Substring(2, 27)));
        }

        /// <summary>CR07: o imposto de cada pagamento é o ICMS do movimento, não a base de cálculo.</summary>
        [Fact]
        public void GiaSpCr07LevaOIcmsDoMovimento()
        {
            var texto = new StringBuilderSped(new System.Text.StringBuilder());

            // CR07 is called directly with a list of one sale whose base is 100 and whose ICMS is
            // 18.
            new CR07_DetalhesPagamentos(new ParametroGiaSpEmMemoria()).Append(texto, new List<Movimento> { Venda("5102", 100m, 18m, "SP") });

            // After "07" and a "0", the 19-digit amount is 1800 (18.00), the ICMS, and not 10000,
            // the base.
            Assert.Equal("07" + "0" + "0000000000000001800", texto.ToString().Substring(0, 22));
        }
    }
}
