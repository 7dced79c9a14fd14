/*
 * Layout tests for the DAC, the LCDPR, the Dimob and the DES of Barueri and Rio de Janeiro. Each
 * test builds its input in memory through a private class that implements the store or parameter
 * interface with load methods that do nothing. It then runs the real register or file writer and
 * compares the text produced. Register-level tests append straight into a StringBuilderSped.
 * File-level tests let CreateFile write into a fresh temporary folder, read the file back as
 * ISO-8859-1 and delete the folder in a finally block. Expected values are spelled out field by
 * field, so a change in any width, padding or order shows up as a mismatch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Apuracao.InormacoesAdicionais;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.DAC.Enuns;
using GaldeZa.DI.DAC.Registros;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.DES.DesBarueri.Settings;
using GaldeZa.DI.DES.DesRioJaneiroRj.Settings;
using GaldeZa.DI.Dimob;
using GaldeZa.DI.Dimob.RegistosDimob;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Lcdpr.Layout;
using GaldeZa.DI.Lcdpr.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.DI.SpedFiscal.SpedFiscal1700;
using Xunit;

namespace GaldeZa.DI.Tests
{
    public class LayoutsTests
    {
        /// <summary>
        /// Appends every given register, in argument order, into one StringBuilderSped and returns
        /// the whole text; because the registers share the builder, one appended later, such as the
        /// DAC totalizer, can count the lines written before it.
        /// </summary>
        private static string Escrever(params IRegistro[] registros)
        {
            var stringBuilder = new StringBuilderSped(new StringBuilder());
            foreach (var registro in registros)
                registro.Append(stringBuilder);
            return stringBuilder.ToString();
        }

        /// <summary>Os parâmetros da DAC que o bloco dá aos registros, em memória.</summary>
        private sealed class ParametroDacDeTeste : IParametroDac
        {
            /// <summary>
            /// Plain settable properties that the DAC registers read; only the ones a test sets
            /// hold values, the rest keep their defaults (null lists, zero numbers,
            /// DateTime.MinValue).
            /// </summary>
            public int EntidadeId { get; set; }
            public Estabelecimento Estabelecimento { get; set; }
            public DateTime DataInicio { get; set; }
            public DateTime DataFinal { get; set; }
            /// <summary>
            /// Starts as an empty list, so tests can Add movements directly and NaoPossuiMovimento
            /// can count it without meeting null.
            /// </summary>
            public List<Movimento> Movimentos { get; set; } = new List<Movimento>();
            public Contabilista Contabilista { get; set; }
            public Responsavel Responsavel { get; set; }
            public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
            public List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; }
            public List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
            public List<ApuracaoPeriodoInfAdicional> ResumoApuracaoIcmsInfAdicional { get; set; }
            public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; }
            public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsStDetalhe { get; set; }
            public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIpiDetalhe { get; set; }
            public List<ApuracaoPeriodoDetalhe> ResumoApuracaoDifalDetalhe { get; set; }
            public List<ApuracaoPeriodoDetalhe> ResumoApuracaoFcpDetalhe { get; set; }
            public List<ImpostoRecolhimento> ImpostosRecolhimento { get; set; }
            public List<DocumentosFiscaisUtilizados1700> DocumentosFiscaisUtilizados { get; set; }
            public List<InventarioFiscalItem> InventarioItensInicial { get; set; }
            public List<InventarioFiscalItem> InventarioFiscalItemsFinal { get; set; }
            public List<RelFinanceiroDocument> RelFinanceiroDocumentAtivoPassivo { get; set; }
            public FinalidadeDacEnum FinalidadeArquivo { get; set; }
            public PeriodicidadeDacEnum Periodicidade { get; set; }
            public EncerramentoAtividadesDacEnum EncerramentoAtividades { get; set; }
            public int QuantidadeEnquadramento { get; set; }
            public decimal OutrasReceitas { get; set; }
            public decimal BaseDeCalculoCreditoPresumido { get; set; }
            public decimal DebitoSaidaCreditoPresumido { get; set; }
            public decimal CreditoPresumido { get; set; }
            public decimal SaldoDevedorCreditoPresumido { get; set; }
            public decimal ImpostoARecolherCreditoPresumido { get; set; }
            public bool ExisteCreditoPresumido { get; set; }
            public int InventarioIniId { get; set; }
            public int InventarioFinId { get; set; }
            public decimal ApuracaoLucroBruto { get; set; }
            public decimal SistemaInventario { get; set; }
            public decimal MetodoCalculoEstoque { get; set; }
            public int QuantidadeFuncionarios { get; set; }
            public int AtivoPassivoId { get; set; }
            public bool BalancoCheck { get; set; }
            public DateTime DataIniBalanco { get; set; }
            public DateTime DataFimBalanco { get; set; }
            public int RegInventarioCheck { get; set; }
            public int NumeroMedidor { get; set; }
            public int QuantidadeConsumo { get; set; }
            /// <summary>
            /// Does nothing, so the registers see exactly the movements the test put in Movimentos.
            /// </summary>
            public void LoadMovimento() { }
            public bool NaoPossuiMovimento() => Movimentos.Count == 0;
        }

        /// <summary>
        /// January 2024 with only the ICMS summary filled; each call returns a new object, so tests
        /// that add movements or set values never share them.
        /// </summary>
        private static ParametroDacDeTeste ParametroDac() => new ParametroDacDeTeste
        {
            DataInicio = new DateTime(2024, 1, 1),
            DataFinal = new DateTime(2024, 1, 31),
            ResumoApuracaoIcms = new ApuracaoPeriodoResumo { ValorSaldoCredorAnterior = 100.5m, ValorDebitoMovFiscal = 1000m, ValorAjusteDebito = 20m, ValorCreditoMovFiscal = 300m }
        };

        /// <summary>
        /// Um registro da DAC (o 31, que o bloco cria sem parâmetros e a quem dá o ParametroDac) sai numa linha posicional,
        /// sem delimitador: o tipo, cada campo no seu tamanho, os valores vazios em zeros e os textos vazios em espaços;
        /// o 90 conta as linhas já escritas e a sua.
        /// </summary>
        [Fact]
        public void Dac_escreve_linhas_posicionais_e_o_totalizador_as_conta()
        {
            // An empty value field is fourteen zeros and an empty history text is one hundred
            // spaces; the expected 31 line is assembled from these blocks.
            var zeros = new string('0', 14);
            var historico = new string(' ', 100);

            // The 31 takes its period and ICMS figures from ParametroDac; the 90 is appended after
            // it in the same builder.
            var linhas = Escrever(new Tipo31_Apuracao_Do_Icms { ParametroDac = ParametroDac() }, new Tipo90_Totalizador_Da_Dac()).Split('\n');

            // Worked numbers, fourteen digits with two implied decimals: the balance 100.5 becomes
            // 00000000010050, the debit 1000 becomes 00000000100000, the adjustment 20 becomes
            // 00000000002000, and 00000000102000 matches 1000 plus 20; the credits of 300 appear
            // twice. The period is written as yyyyMM, twice.
            Assert.Equal("31" + "202401" + "202401" + "00000000010050" + zeros + historico + zeros
                + "00000000100000" + "00000000002000" + zeros + historico + "00000000102000"
                + "00000000030000" + zeros + zeros + historico + "00000000030000", linhas[0]);
            // "90" followed by five digits: two lines, the 31 and the totalizer itself.
            Assert.Equal("9000002", linhas[1]);
            // The text ends with a line break, so splitting on '\n' leaves an empty last element.
            Assert.Equal("", linhas[2]);
        }

        /// <summary>A DAC soma as entradas por CFOP só dos grupos da declaração: a remessa para industrialização (5901, uma saída) fica fora do 21.</summary>
        [Fact]
        public void Dac_entradas_somam_por_cfop_so_os_grupos_da_declaracao()
        {
            var parametro = ParametroDac();
            // The two 1102 movements from AL merge into one line: 100 + 50 = 150 for the value and
            // the base, and 17 + 8.5 = 25.5 for ICMS.
            parametro.Movimentos.Add(new Movimento { Cfop = "1102", Estado = "AL", ValorContabil = 100m, BaseIcms = 100m, ValorIcms = 17m });
            parametro.Movimentos.Add(new Movimento { Cfop = "1102", Estado = "AL", ValorContabil = 50m, BaseIcms = 50m, ValorIcms = 8.5m });
            parametro.Movimentos.Add(new Movimento { Cfop = "2102", Estado = "SP", ValorContabil = 70m });
            parametro.Movimentos.Add(new Movimento { Cfop = "5901", Estado = "AL", ValorContabil = 999m });

            // Tipo21 takes a list of RegistroDac in its constructor, empty here;
            // RemoveEmptyEntries drops the blank element after the final line break.
            var linhas = Escrever(new Tipo21_Entradas_Mercadorias(new List<RegistroDac>()) { ParametroDac = parametro }).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

            // Only the first 60 characters are compared: type, two yyyyMM periods, the CFOP and
            // three 14-digit values. Exactly one line is expected, so neither the 2102 movement
            // nor the 5901 movement produces a line.
            Assert.Equal(new[] { "21" + "202401" + "202401" + "1102" + "00000000015000" + "00000000015000" + "00000000002550" }, linhas.Select(l => l.Substring(0, 60)));
        }

        /// <summary>As saídas da DAC: o 24 por CFOP com a base, o ICMS e as outras; o 23 numa linha só do período, com as outras receitas uma vez.</summary>
        [Fact]
        public void Dac_saidas_24_por_cfop_com_base_e_icms_e_23_numa_linha()
        {
            var parametro = ParametroDac();
            // OutrasReceitas is set once on the parameter; the 23 writes it as 30.00 in its first
            // value field.
            parametro.OutrasReceitas = 30m;
            parametro.Movimentos.Add(new Movimento { Cfop = "5102", ValorContabil = 100m, BaseIcms = 100m, ValorIcms = 17m });
            parametro.Movimentos.Add(new Movimento { Cfop = "5405", ValorContabil = 50m, ValorIcmsOutras = 50m });
            var zeros = new string('0', 14);

            // Each CFOP gives one 24 line. 5102 carries value, base and ICMS (100, 100, 17). 5405
            // carries its value of 50, and its ValorIcmsOutras of 50 in the fifth value field,
            // with base and ICMS at zero.
            Assert.Equal(new[] { "24" + "202401" + "202401" + "5102" + "00000000010000" + "00000000010000" + "00000000001700" + zeros + zeros + zeros,
                    "24" + "202401" + "202401" + "5405" + "00000000005000" + zeros + zeros + zeros + "00000000005000" + zeros },
                Escrever(new Tipo24_Saidas_Mercadorias { ParametroDac = parametro }).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            // Unlike the 24, the 23 writes the period as full yyyyMMdd dates, then 30.00 of other
            // revenues, 150.00 (the value of both movements) and 100.00.
            Assert.Equal(new[] { "23" + "20240101" + "20240131" + "00000000003000" + "00000000015000" + "00000000010000" },
                Escrever(new Tipo23_Receitas_Saidas_Simplificadas { ParametroDac = parametro }).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// A DAC escreve o 44 de cada fornecedor, com o seu CNPJ, a base e o ICMS retido das entradas de outro estado com substituição tributária (2403);
        /// a compra no estado (1102) fica fora; o 43 sai por fornecedor, com o CACEAL de cada um, não o do declarante.
        /// </summary>
        [Fact]
        public void Dac_44_soma_as_entradas_interestaduais_com_st()
        {
            var parametro = ParametroDac();
            // The declarant's IE 240012345 must not appear in the 43 lines, which carry each
            // supplier's identification instead.
            parametro.Estabelecimento = new Estabelecimento { Cnpj = "12.345.678/0001-95", IE = "240012345", UF = "AL" };
            parametro.Movimentos.Add(new Movimento { Cfop = "1102", Estado = "AL", ValorContabil = 100m, BaseIcms = 100m, ValorIcms = 17m });
            parametro.Movimentos.Add(new Movimento { Cfop = "2403", Estado = "SP", Cnpj = "33.444.555/0001-66", ValorContabil = 200m, BaseIcmsSt = 200m, ValorIcmsSt = 24m });
            parametro.Movimentos.Add(new Movimento { Cfop = "2403", Estado = "MG", Cnpj = "44.555.666/0001-77", ValorContabil = 500m, BaseIcmsSt = 500m, ValorIcmsSt = 90m });
            parametro.Movimentos.Add(new Movimento { Cfop = "2102", Estado = "PE", Cnpj = "55.666.777/0001-88", InscrEstadual = "240099887", ValorContabil = 300m, BaseIcmsSt = 300m, ValorIcmsSt = 54m });

            // Tipo44 receives the parameter through its constructor, while Tipo43 gets it through
            // the ParametroDac property.
            var linhas = Escrever(new Tipo44_Entradas_Interestaduais_ST_Sem_Caceal(parametro)).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var linhas43 = Escrever(new Tipo43_Entradas_Interestaduais_ST { ParametroDac = parametro }).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

            // One 44 line per 2403 supplier, in the order they were added: CNPJ digits only, base
            // and retained ICMS (200/24 and 500/90), then 42 zeros. The AL 1102 movement and the
            // PE 2102 movement produce no 44 line.
            Assert.Equal(new[] { "44" + "33444555000166" + "00000000020000" + "00000000002400" + new string('0', 42), "44" + "44555666000177" + "00000000050000" + "00000000009000" + new string('0', 42) }, linhas);
            // The 43 gives two lines. The first has nine zeros in the identification and is
            // compared up to 11 characters. The second carries the PE supplier's InscrEstadual
            // with base 300 and ST 54, compared up to 39 characters.
            Assert.Equal(new[] { "43" + "000000000", "43" + "240099887" + "00000000030000" + "00000000005400" }, linhas43.Select((l, n) => n == 0 ? l.Substring(0, 11) : l.Substring(0, 39)));
        }

        /// <summary>Os dados do LCDPR em memória, como o LcdprStore os deixa depois de Load.</summary>
        private sealed class LcdprStoreDeTeste : ILcdprStore
        {
            /// <summary>
            /// The writer takes everything from LcdprRegistro0000 and its child lists; Load does
            /// nothing, so that object is never replaced.
            /// </summary>
            public LcdprRegistro0000 LcdprRegistro0000 { get; set; }
            public int QuantidadeRegistros { get; set; }
            public void Load() { }
        }

        /// <summary>O arquivo do LCDPR escreve os blocos 0, Q e 9 com campos separados por '|', sem '|' no começo e no fim, e o 9999 fecha com o total de linhas.</summary>
        [Fact]
        public void Lcdpr_escreve_o_arquivo_e_fecha_com_o_total_de_linhas()
        {
            var periodo = new LcdprRegistro0000
            {
                CodigoVersao = "0013", CpfDeclarante = "123.456.789-01", Nome = "JOAO DA SILVA",
                DataInicio = new DateTime(2024, 1, 1), DataFinal = new DateTime(2024, 12, 31)
            };
            // Each child list gets one entry, so the file should hold one line per record type, in
            // block order.
            periodo.lcdprRegistro0010.Add(new LcdprRegistro0010 { FormadeApuracao = 1 });
            periodo.lcdprRegistro0030.Add(new LcdprRegistro0030 { Endereco = "RUA A", Numero = "10", Bairro = "CENTRO", UF = "GO", CodigoMunicipio = "5208707", CEP = "74000000", Email = "joao@exemplo.com" });
            periodo.lcdprRegistroQ200.Add(new LcdprRegistroQ200 { MesAno = "012024", ValorEntradas = 1000m, ValorSaidas = 400m, SaldoFinal = 600m, NaturezaSaldo = "P" });
            periodo.lcdprRegistro9999.Add(new LcdprRegistro9999 { NomeContador = "MARIA", CPFCNPJContador = "12.345.678/0001-99" });
            // A unique folder per run, removed with its contents in the finally block even when an
            // assertion fails.
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

            try
            {
                // CreateFile writes into the folder and returns the file path; the second argument
                // is the CPF digits as they appear in the 0000 line.
                var arquivo = new LcdprArquivo(new LcdprStoreDeTeste { LcdprRegistro0000 = periodo }).CreateFile(pasta, "12345678901");
                var linhas = File.ReadAllLines(arquivo, Encoding.GetEncoding("ISO-8859-1"));

                // The 0000 line has no '|' at either end, strips the CPF punctuation and writes
                // dates as ddMMyyyy; one field before the start date stays empty.
                Assert.Equal("0000|LCDPR|0013|12345678901|JOAO DA SILVA|0|0||01012024|31122024", linhas[0]);
                Assert.Equal(new[] { "0000", "0010", "0030", "Q200", "9999" }, linhas.Select(l => l.Substring(0, 4)));
                Assert.StartsWith("9999|MARIA|12345678000199|", linhas[4]);
                // The last 9999 field is the number of lines in the file, five here, zero-padded
                // to 30 characters.
                Assert.EndsWith("|" + linhas.Length.ToString().PadLeft(30, '0'), linhas[4]);
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>O cadastro da Dimob em memória, como o DimobStore o monta.</summary>
        private sealed class DimobStoreDeTeste : IDimobStore
        {
            /// <summary>
            /// Holds only what the header and R01 read; the monthly value queries return zero and
            /// the responsible's CPF is fixed.
            /// </summary>
            public DimobCadastroDaEmpresa DimobCadastroDaEmpresa { get; set; }
            public List<DimobLocacao> Locacoes { get; set; }
            public List<DimobIncorporacao> DimobIncorporacaos { get; set; }
            public List<DimobIntermediacao> DimobIntermediacaos { get; set; }
            public Entidade Entidade { get; set; }
            public void LoadEntidade() { }
            public void LoadLocacaoes() { }
            public void LoadIncorporacoes() { }
            public void LoadItermediacoes() { }
            public decimal ObterValorAluguelDoMes(int mes, string numeroDoContrato) => 0m;
            public decimal ObterValorDaComissaoDoMes(int mes, string numeroDoContrato) => 0m;
            public decimal ObterValorDoImpostoDoMesDoMes(int mes, string numeroDoContrato) => 0m;
            public string ObterCpfDoResponsavel() => "123.456.789-01";
        }

        /// <summary>O header da Dimob escreve a sua linha e depois cada registro de movimento que recebeu (o R01 da declarante).</summary>
        [Fact]
        public void Dimob_header_escreve_os_registros_de_movimento()
        {
            var store = new DimobStoreDeTeste
            {
                DimobCadastroDaEmpresa = new DimobCadastroDaEmpresa { AnoCalendario = 2024, EnderecoDoContribuinte = "RUA B 20" },
                Entidade = new Entidade { CNPJ = "12.345.678/0001-99", RazaoSocial = "IMOBILIARIA TESTE", UF = "SP", MunicipioCodigoReceita = "7107" }
            };

            var stringBuilder = new StringBuilderSped(new StringBuilder());
            // DimobHeader receives the movement registers to write after its own line; here just
            // the R01, built from the same store.
            new DimobHeader(store, new List<IRegistrosMovimentoDimob> { new DimobRegistroR01(store) }).Append(stringBuilder);
            // The split keeps empty elements, so the count of two below also shows that no line
            // break follows the R01 line.
            var linhas = stringBuilder.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            // The header is "DIMOB" padded with spaces to 374 characters.
            Assert.Equal("DIMOB" + new string(' ', 369), linhas[0]);
            // After the type come the entity's CNPJ digits and the calendar year 2024, then
            // zero-filled fields before the company name.
            Assert.StartsWith("R01" + "12345678000199" + "2024" + "0" + "0000000000" + "0" + "00000000" + "00" + "IMOBILIARIA TESTE", linhas[1]);
            Assert.Equal(2, linhas.Length);
        }
        /// <summary>Os dados da DES (Barueri e Rio de Janeiro) em memória, como os stores os deixam depois de LoadMovimento.</summary>
        private sealed class DesStoreDeTeste : IDesBarueriRepository, IDesRioJaneiroRjRepository
        {
            /// <summary>
            /// Implements both the Barueri and the Rio de Janeiro repository interfaces, so the two
            /// DES tests use one in-memory store; LoadMovimento does nothing.
            /// </summary>
            public int EntidadeId { get; set; }
            public int TipoOperacao { get; set; }
            public Estabelecimento Estabelecimentos { get; set; }
            public Entidade Entidade { get; set; }
            public DateTime DataInicio { get; set; }
            public DateTime DataFinal { get; set; }
            public int VersaoArquvo { get; set; }
            public List<Movimento> Movimentos { get; set; }
            public Contabilista Contabilistas { get; set; }
            public Responsavel Responsavel { get; set; }
            public List<Item> ItensServico { get; set; } = new List<Item>();
            public ApuracaoPeriodoResumo ResumoApuracaoIcmsSt { get; set; }
            public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
            public List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
            public List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }
            public List<ApuracaoGiaRj> ApuracaoGiaRio { get; set; }
            public int NumeroDaLinha { get; set; }
            public void LoadMovimento() { }
        }

        /// <summary>
        /// O arquivo da DES de Barueri: o 200 (serviços tomados) passa os movimentos aos registros 201 e 202, uma linha por nota de entrada,
        /// e o 299 fecha com o total dos serviços e o que ficou fora da base do ISS (a nota sem base entra inteira); o 101 identifica a nota de serviço prestado.
        /// </summary>
        [Fact]
        public void DesBarueri_escreve_os_servicos_tomados_e_o_total()
        {
            // Both notes come from the same provider: the first has 1000 of goods with 800 of ISS
            // base, and the second has 300 with no base set.
            var prestador = new Participante { Cnpj = "12.345.678/0001-99", Nome = "PRESTADORA", State = "SP", NomeMunicipio = "BARUERI" };
            var store = new DesStoreDeTeste
            {
                TipoOperacao = 1,
                Movimentos = new List<Movimento>
                {
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Entrada, SeriesStr = "A", SerialNfse = "123", DataEntradaSaida = new DateTime(2024, 1, 5), Participante = prestador, ValorMercadoria = 1000m, ValorBaseIss = 800m, Estado = "SP", Cfop = "1933" },
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Entrada, SeriesStr = "B", SerialNfse = "9", DataEntradaSaida = new DateTime(2024, 1, 6), Participante = prestador, ValorMercadoria = 300m, Estado = "SP", Cfop = "1933" }
                }
            };
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

            try
            {
                // CreateFile writes the Barueri file for period "012024" into the folder and
                // returns its path.
                var linhas = File.ReadAllLines(new DesBarueriArquivo(store).CreateFile(pasta, "012024"), Encoding.GetEncoding("ISO-8859-1"));

                // The 200 opens the taken-services block, each of the two entries yields one 201
                // and one 202, and the 299 closes it.
                Assert.Equal(new[] { "200", "201", "201", "202", "202", "299" }, linhas.Select(l => l.Substring(0, 3)));
                // Type 201, operation 1, document 001, series "A" left-aligned in 10 positions,
                // number 123 zero-padded to 9, then the day of the entry date, 05.
                Assert.StartsWith("201" + "1" + "001" + "A         " + "000000123" + "05", linhas[1]);
                // Fifteen digits with two decimals: 1000 + 300 = 1300 of services; 200 (1000 −
                // 800) plus the whole 300 without a base gives 500 outside the ISS base.
                Assert.Equal("299" + "000000000001300" + "000000000000500", linhas[5]);

                // o 101 (serviços prestados) identifica cada nota de saída como o 201: operação, tipo, série, número, dia e se foi cancelada (1)
                store.Movimentos.Add(new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Saida, Situacao = "02", SeriesStr = "C", SerialNfse = "77", DataEntradaSaida = new DateTime(2024, 1, 9), Participante = prestador, ValorBaseIss = 500m });
                var prestados = new StringBuilderSped(new StringBuilder());
                // Append receives the movement list explicitly; it now holds the two entries and
                // the new exit.
                new GaldeZa.DI.DES.DesBarueri.Registros.RegistroTipo101(store).Append(prestados, store.Movimentos);
                // The exit (series C, number 77, day 09) is identified like a 201, and Situacao
                // "02" puts 1 in the cancelled flag after the day; the text starts with it, so the
                // entries add nothing before it.
                Assert.StartsWith("101" + "1" + "001" + "C         " + "000000077" + "09" + "1", prestados.ToString());
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }
        /// <summary>
        /// O arquivo da DES do Rio de Janeiro: o 10 identifica o prestador e passa os movimentos ao 20 (uma linha por nota de serviço
        /// prestado, com o CNPJ do tomador ou, da pessoa física, o CPF) e ao 40 (serviços tomados, nenhum aqui); o 90 fecha com o número
        /// de notas e o total dos serviços.
        /// </summary>
        [Fact]
        public void DesRioJaneiro_escreve_os_servicos_prestados_e_o_fechamento()
        {
            // The first taker has a CNPJ and an empty CPF; the second is a person with an empty
            // CNPJ and a CPF, which the 20 writes instead.
            var tomador = new Participante
            {
                Cnpj = "12.345.678/0001-99", Cpf = "", Im = "123", Ie = "ISENTO", Nome = "TOMADORA", Endereco = "RUA A", Numero = "1", Complemento = "",
                Bairro = "CENTRO", NomeMunicipio = "RIO DE JANEIRO", State = "RJ", Cep = "20000000", Fone1 = "2133333333", Email = "a@b.com"
            };
            var store = new DesStoreDeTeste
            {
                DataInicio = new DateTime(2024, 1, 1), DataFinal = new DateTime(2024, 1, 31),
                Estabelecimentos = new Estabelecimento { Cnpj = "98.765.432/0001-10", IM = "4567" },
                Movimentos = new List<Movimento>
                {
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Saida, SeriesStr = "1", Serial = 10, DocLanc = new DateTime(2024, 1, 5), DocDueDate = new DateTime(2024, 1, 5), Participante = tomador, ValorMercadoria = 1000m, ValorBaseIss = 1000m, ValorContabil = 1000m, ValorIss = 20m, ValorIssRetido = 20m, Estado = "RJ", Cfop = "5933" },
                    new Movimento { IndicadorOperacao = IndicadorOperacaoEnum.Saida, SeriesStr = "1", Serial = 11, DocLanc = new DateTime(2024, 1, 6), DocDueDate = new DateTime(2024, 1, 6), Participante = new Participante { Cnpj = "", Cpf = "123.456.789-09", Im = "", Ie = "", Nome = "PESSOA", Endereco = "RUA B", Numero = "2", Complemento = "", Bairro = "CENTRO", NomeMunicipio = "RIO DE JANEIRO", State = "RJ", Cep = "20000000", Fone1 = "", Email = "" }, ValorMercadoria = 100m, ValorBaseIss = 100m, ValorContabil = 100m, Estado = "RJ", Cfop = "5933" }
                }
            };
            var pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

            try
            {
                // Same folder-and-read pattern as Barueri, for period "012024".
                var linhas = File.ReadAllLines(new DesRioJaneiroRjArquivo(store).CreateFile(pasta, "012024"), Encoding.GetEncoding("ISO-8859-1"));

                // There are no entries, so no 40 line comes between the two 20 lines and the 90.
                Assert.Equal(new[] { "10", "20", "20", "90" }, linhas.Select(l => l.Substring(0, 2)));
                // Type "10" padded to four characters, then "003", "2" and the establishment's
                // CNPJ digits.
                Assert.StartsWith("10  " + "003" + "2" + "98765432000110", linhas[0]);
                // ISS of 20.00 in 15 digits, the flag 1 for ISS retained by the taker, and the
                // competence date 20240105 as yyyyMMdd.
                Assert.Contains("000000000002000" + "1" + "20240105", linhas[1]); // ISS, ISS retido pelo tomador (1) e data de competência
                // The person's CPF digits are padded with spaces to the 14 positions a CNPJ would
                // fill, preceded by "1".
                Assert.Contains("1" + "12345678909   ", linhas[2]); // o tomador pessoa física leva o CPF
                // The 90 counts the two notes in eight digits and totals 1000 + 100 = 1100 of
                // services.
                Assert.StartsWith("90  " + "00000002" + "000000000001100", linhas[3]);
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }
    }
}
