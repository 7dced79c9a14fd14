/*
 * Checks the conversion, text and enum helpers, plus the password encryption and the log;
 * everything runs in memory except the log file. Conversions that read numbers and dates from text
 * follow the thread culture. The constructor therefore sets pt-BR, and Dispose puts back the
 * culture saved when the instance was created. xUnit builds one instance per test and disposes it
 * afterwards, so every test runs under pt-BR and leaves the thread as it found it.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using GaldeZa.DI.BACEN.Dominio.Enumeradores;
using GaldeZa.DI.GIA.GiaMS.TabelasExternasGiaMs;
using GaldeZa.DI.GIA.GiaSt;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.SISCOSERV;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;
using Xunit;

namespace GaldeZa.DI.Tests
{
    public class TiposTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this keeps the culture that was
        /// in place before pt-BR is set.
        /// </summary>
        private readonly CultureInfo _cultura = Thread.CurrentThread.CurrentCulture;

        public TiposTests()
        {
            // O produto roda em estações em português do Brasil.
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("pt-BR");
        }

        public void Dispose() => Thread.CurrentThread.CurrentCulture = _cultura;

        [Fact]
        public void Um_leitor_do_banco_entrega_cada_coluna_no_tipo_pedido()
        {
            var tabela = new DataTable();
            tabela.Columns.Add("DocEntry", typeof(long));
            tabela.Columns.Add("Valor", typeof(string));
            tabela.Columns.Add("Data", typeof(string));
            tabela.Columns.Add("Natureza", typeof(short));
            tabela.Columns.Add("Serie", typeof(decimal));
            // The column types differ from the types read back. A long is read as an int, and
            // pt-BR text is read as a decimal and as a day-first date. A short is read as an enum
            // (2 is ContaDoPassivo), and a decimal is read as text.
            tabela.Rows.Add(42L, "1.234,56", "31/12/2024", (short)2, 7M);

            using (var leitor = tabela.CreateDataReader())
            {
                leitor.Read();
                Assert.Equal(42, leitor.Field<int>("DocEntry"));
                Assert.Equal(1234.56M, leitor.Field<decimal>("Valor"));
                Assert.Equal(new DateTime(2024, 12, 31), leitor.Field<DateTime>("Data"));
                Assert.Equal(NaturezaContaEnum.ContaDoPassivo, leitor.Field<NaturezaContaEnum>("Natureza"));
                Assert.Equal("7", leitor.Field<string>("Serie"));
            }
        }

        [Fact]
        public void Nulo_DBNull_e_texto_vazio_dao_o_valor_padrao()
        {
            // Null, DBNull, empty text and blank text all give the type's default: 0 for numbers
            // and MinValue for dates. Strings get string.Empty rather than null, and only a
            // nullable target gets null.
            Assert.Equal(0, ((object)null).To<int>());
            Assert.Equal(0M, DBNull.Value.To<decimal>());
            Assert.Equal(0, "".To<int>());
            Assert.Equal(0M, "  ".To<decimal>());
            Assert.Equal(DateTime.MinValue, ((object)null).To<DateTime>());
            Assert.Equal(string.Empty, DBNull.Value.To<string>());
            Assert.Null(((object)null).To<int?>());
            Assert.Equal(5, "5".To<int?>());
        }

        [Fact]
        public void Enum_vira_numero_e_numero_ou_nome_viram_enum()
        {
            // An enum converts to its number and to its name, and the reverse accepts either the
            // number or the name in any case.
            Assert.Equal(3, ConvertExtentions.To<int>(NaturezaContaEnum.PatrimonioLiquido));
            Assert.Equal("PatrimonioLiquido", NaturezaContaEnum.PatrimonioLiquido.To<string>());
            Assert.Equal(NaturezaContaEnum.Outras, 9.To<NaturezaContaEnum>());
            Assert.Equal(NaturezaContaEnum.Outras, "outras".To<NaturezaContaEnum>());
            Assert.Equal(123u, "123".To<uint>());
            // The texts S and N map to true and false.
            Assert.True("S".To<bool>());
            Assert.False("N".To<bool>());
            // Text that is not a number throws FormatException, while empty text gives 0.
            Assert.Throws<FormatException>(() => "abc".To<int>());
        }

        [Fact]
        public void A_descricao_do_enum_vem_do_atributo_ou_do_nome()
        {
            // The description comes from the member's attribute, with its accents.
            Assert.Equal("Patrimônio Líquido", NaturezaContaEnum.PatrimonioLiquido.GetDescription());
            Assert.Equal("RF", TypeFileLoteEnum.RF.GetDescription());
            // O código que o leiaute da GIA dá ao item, lido pelas duas leituras da descrição.
            Assert.Equal("2", TipoGiaStEnum.Retificacao.GetDescription());
            Assert.Equal("2", TipoGiaStEnum.Retificacao.ObterDescricao());
            // GetDescription can return null, so a caller must handle a missing description.
            Assert.Null(JustificativaEstoqueEnum.NaoComercializaMercadorias.GetDescription());
        }

        [Fact]
        public void A_planilha_importada_acha_o_enum_pela_descricao_sem_acentos()
        {
            var tabela = new DataTable();
            tabela.Columns.Add("Natureza", typeof(string));
            var linha = tabela.Rows.Add("patrimonio liquido");
            var semDescricao = tabela.Rows.Add("Passivo");

            // The cell matches the description ignoring case and accents ("patrimonio liquido"
            // against "Patrimônio Líquido"), and the result is the enum's number, 3.
            Assert.Equal(3, linha.ObterValorDeEnum<NaturezaContaEnum>("Natureza"));
            // A text that matches no description gives -1.
            Assert.Equal(-1, semDescricao.ObterValorDeEnum<NaturezaContaEnum>("Natureza"));
        }

        [Fact]
        public void Textos_dos_arquivos_saem_sem_mascara_acento_e_sobra()
        {
            Assert.Equal("12345678000190", "12.345.678/0001-90".NoSimbols());
            Assert.Equal("Sao Joao da Acai", "São João da Açaí".NoAccents());
            Assert.Equal("ABC", "A B\tC".NoSpaces());
            // MaxLength cuts the text to at most the given length.
            Assert.Equal("Conta", "Contabilidade".MaxLength(5));
            Assert.Equal("000190", "12345678000190".GetLast(6));
            // A start past the end gives empty text, while a length past the end returns what is
            // left, "45" from index 3.
            Assert.Equal(string.Empty, "123".SubstringOrEmpty(5, 2));
            Assert.Equal("45", "12345".SubstringOrEmpty(3, 9));
            Assert.Equal("0042", 42.ComZerosAEsquerda(4));
            // The pt-BR text carries no thousands separator, so removing the comma leaves the
            // digits 123456.
            Assert.Equal("123456", 1234.56M.ParseToString(2, "pt-BR").RemoveCharacter(","));
            Assert.Null(((string)null).NoSimbols());
            // TerminaCom is true when the text ends with any of the given suffixes; null text
            // gives false.
            Assert.True("060".TerminaCom("30", "60"));
            Assert.False(((string)null).TerminaCom("60"));
        }

        [Fact]
        public void Zero_ou_nulo_e_valores_de_xml()
        {
            Assert.True(((string)null).IsZeroOrNull());
            Assert.True("0".IsZeroOrNull());
            Assert.True(new int[0].IsZeroOrNull());
            Assert.False("ISENTO".IsZeroOrNull());
            Assert.False(new[] { 1 }.IsZeroOrNull());
            Assert.Null(0M.GetNullIfIsZero());
            // ParseDecimalXml reads a dot as the decimal point even under pt-BR, while the PtBr
            // form reads dots as thousands and the comma as decimals. Empty text gives 0.
            Assert.Equal(1234.5M, "1234.50".ParseDecimalXml());
            Assert.Equal(1234.5M, "1.234,50".ParseDecimalXmlPtBr());
            Assert.Equal(0M, "".ParseDecimalXml());
            // The time is dropped and the leap year counts: 10 Feb 2024 15:00 gives 29 Feb 2024.
            Assert.Equal(new DateTime(2024, 2, 29), new DateTime(2024, 2, 10, 15, 0, 0).LastDayOfMonth());
            // Six digits are year and month and give the last day of that month; eight digits are
            // day, month and year.
            Assert.Equal(new DateTime(2023, 12, 31), "202312".FormatarDataBacenToDateTime());
            Assert.Equal(new DateTime(2024, 12, 25), "25122024".FormatarDataBacenToDateTime());
        }

        [Fact]
        public void A_senha_do_certificado_so_volta_com_a_mesma_chave()
        {
            // The key changes the result, so a password encrypted with one key only comes back
            // with that same key.
            var cifrada = "s3nh@".Encrypt("CERT-0001");

            Assert.NotEqual("s3nh@", cifrada);
            Assert.Equal("s3nh@", cifrada.Decrypt("CERT-0001"));
            Assert.NotEqual(cifrada, "s3nh@".Encrypt("CERT-0002"));
        }

        [Fact]
        public void O_log_escreve_na_pasta_das_configuracoes()
        {
            var erro = new InvalidOperationException("falha de teste");
            LogFactory.GetLog<TiposTests>().Error("Erro ao gerar o bloco", erro);

            string texto;
            // The file is opened with FileShare.ReadWrite so the read does not fail while the
            // logger may still hold today's file open for writing.
            using (var leitor = new StreamReader(new FileStream(LogFactory.ArquivoDeHoje, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                texto = leitor.ReadToEnd();
            // Today's file lies under the log folder. Its line holds the level, the full type name
            // and the message, with the exception text after it.
            Assert.StartsWith(LogFactory.PastaDeLog, LogFactory.ArquivoDeHoje);
            Assert.Contains("ERROR " + typeof(TiposTests).FullName + " - Erro ao gerar o bloco", texto);
            Assert.Contains("falha de teste", texto);
        }
    }
}
