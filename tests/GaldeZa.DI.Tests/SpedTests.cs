/*
 * Pins the text that the SPED writer and the field types of several layouts produce, with no
 * database. One test builds a two-block file through a small subclass that calls GetContent, then
 * checks the counters that close each block. The other tests set a value on one field object and
 * compare its ToString output. They cover trimming, cutting, padding, the decimal comma,
 * digit-only codes, date layouts, and the fixed-width fields of GIA-RS, DMA-BA, DIRF and the
 * FileHelpers converters. The only shared state is the read-only date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldeZa.DI.Dirf.Layout.Registos;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Campos.CamposFileHelper;
using Xunit;

namespace GaldeZa.DI.Tests
{
    public class SpedTests
    {
        /// <summary>
        /// Day 5 and month 1 differ, so each date format below shows where day and month go:
        /// 05012024 puts the day first and 20240105 puts the year first.
        /// </summary>
        private static readonly DateTime Data = new DateTime(2024, 1, 5);

        /// <summary>Um arquivo com os blocos que o teste lhe dá; o conteúdo é o que Arquivo.GetContent escreve.</summary>
        private sealed class ArquivoDeTeste : Arquivo
        {
            public ArquivoDeTeste() : base("TESTE")
            {
            }

            /// <summary>
            /// Wraps a fresh StringBuilder in StringBuilderSped, lets the base class write every
            /// block into it, and returns the text for the test to split into lines.
            /// </summary>
            public string Conteudo()
            {
                var stringBuilder = new StringBuilderSped(new StringBuilder());
                GetContent(stringBuilder);
                return stringBuilder.ToString();
            }
        }

        [Fact]
        public void Um_arquivo_SPED_fecha_os_blocos_com_a_contagem_das_linhas()
        {
            var arquivo = new ArquivoDeTeste();
            var registro0001 = new FCI.Bloco0.Registro0001();
            // The 0990 record is given the 0001 record, and the expected |0990|2| counts the two
            // lines of this block.
            arquivo.Blocos.Add(new Bloco { Registros = new List<IRegistro> { registro0001, new FCI.Bloco0.Registro0990(registro0001) } });
            // Block 9 takes the whole file, and its 9900 lines list each register type written.
            // There are six types (0001, 0990, 9001, 9900, 9990, 9999), so 9900 counts itself as
            // 6. 9990 counts the nine lines of block 9 (9001, six 9900, 9990, 9999), and 9999
            // counts all eleven: 2 from block 0 plus 9.
            arquivo.Blocos.Add(new PisCofins.Bloco9.Bloco9(arquivo));

            // Every line ends with '\n', so the split leaves an empty last item, which is the ""
            // at the end of the expected list.
            var linhas = arquivo.Conteudo().Split('\n');

            // The opening record carries fixed accented text, and the exact comparison fails if
            // the writer strips or replaces non-ASCII characters.
            Assert.Equal("|0001|Texto em caracteres UTF-8: (dígrafo BR)'ção',(dígrafo espanhol-enhe)'ñ',(trema)'Ü',(ordinais)'ªº',(ligamento s+z alemão)'ß'.|", linhas[0]);
            Assert.Equal(new[]
            {
                "|0990|2|",
                "|9001|0|",
                "|9900|0001|1|",
                "|9900|0990|1|",
                "|9900|9001|1|",
                "|9900|9900|6|",
                "|9900|9990|1|",
                "|9900|9999|1|",
                "|9990|9|",
                "|9999|11|",
                ""
            }, linhas.Skip(1));
        }

        [Fact]
        public void Alpha_limpa_corta_e_completa_o_texto()
        {
            // The value is trimmed, the pipe and the tab are dropped, and the rest is cut to the
            // size of 10: "Abcdefghij".
            Assert.Equal("Abcdefghij", new Alpha("NOME", 10) { Value = " Ab|c\tdefghijklmno " }.ToString());
            // With both flags on, a short value is padded with spaces on the right up to the size;
            // an unset field still prints empty, as the last case shows with the second flag on.
            Assert.Equal("S ", new Alpha("UF", 2, true, true) { Value = "S" }.ToString());
            // An enum value is written as its number, so Saida becomes 1.
            Assert.Equal("1", new Alpha("IND_OPER", 1) { Value = IndicadorOperacaoEnum.Saida }.ToString());
            Assert.Equal("", new Alpha("IM", 15).ToString());
            Assert.Equal("", new Alpha("NOME", 100, false, true).ToString());
        }

        [Fact]
        public void Numerico_escreve_as_decimais_com_virgula()
        {
            // The value is rounded to the two decimals asked for (1234.567 becomes 1234,57), with
            // a comma and no thousands separator.
            Assert.Equal("1234,57", new Numerico("VL_DOC", 19, true, false, 2) { Value = 1234.567m }.ToString());
            // A long is written without decimals, while the decimal 5 in the next case gets two
            // places, 5,00.
            Assert.Equal("12", new Numerico("QTD_LIN", 20) { Value = 12L }.ToString());
            Assert.Equal("5,00", new Numerico("VL_ITEM", 19) { Value = 5m }.ToString());
            // A string value is read as pt-BR text, so "1.234,5" is 1234.5, and it is written
            // again with two decimals.
            Assert.Equal("1234,50", new Numerico("VL_ITEM", 19, true, false, 2) { Value = "1.234,5" }.ToString());
            // With the fourth argument true and no decimals, 42 is padded with zeros up to the
            // size of 5.
            Assert.Equal("00042", new Numerico("COD", 5, true, true, 0) { Value = 42 }.ToString());
            // Unset, the field built from name and size alone prints empty, but with true, false,
            // 2 it prints 0,00.
            Assert.Equal("", new Numerico("VL_MUL", 19).ToString());
            Assert.Equal("0,00", new Numerico("VL_CONT_APUR", 19, true, false, 2).ToString());
        }

        [Fact]
        public void Codigo_numerico_fica_so_com_os_digitos_e_zeros_a_esquerda()
        {
            // Only the digits remain (012345, six of them), and one zero on the left makes up the
            // size of 7.
            Assert.Equal("0012345", new NumericoCodigoIdentificacao("COD_MUN", 7, true) { Value = "01.234-5" }.ToString());
            // Unset, the false form prints empty and the true form prints zeros as long as the
            // size.
            Assert.Equal("", new NumericoCodigoIdentificacao("SUFRAMA", 9, false).ToString());
            Assert.Equal("000", new NumericoCodigoIdentificacao("CST_ICMS", 3, true).ToString());
        }

        [Fact]
        public void Datas_e_periodos_no_formato_do_leiaute()
        {
            // DT_INI writes day, month and year; the period writes month and year only.
            Assert.Equal("05012024", new NumericoData("DT_INI", true) { Value = Data }.ToString());
            Assert.Equal("012024", new NumericoPeriodo("PER_APUR_ANT", true) { Value = Data }.ToString());
            // DateTime.MinValue counts as no date, and an unset date prints empty even with the
            // flag true.
            Assert.Equal("", new NumericoData("DT_RECOL") { Value = DateTime.MinValue }.ToString());
            Assert.Equal("", new NumericoData("DT_FIN", true).ToString());
        }

        [Fact]
        public void Numero_com_zeros_a_esquerda_sem_separador()
        {
            // 12.5 with two decimals becomes 1250 with no separator, padded to 12 digits.
            Assert.Equal("000000001250", new Sped.Campos.NumericoZeroEsquerda("VL_ICMS_BC", 12, true, true, 2, true) { Value = 12.5m }.ToString());
            // The minus sign takes one of the six positions, so -3.5 becomes 350 padded to five
            // digits behind it.
            Assert.Equal("-00350", new Sped.Campos.NumericoZeroEsquerda("VL", 6, true, true, 2) { Value = -3.5m }.ToString());
            // A null value still fills the size with zeros.
            Assert.Equal("00", new Sped.Campos.NumericoZeroEsquerda("IND_APROP", 2, false) { Value = null }.ToString());
        }

        [Fact]
        public void Codigo_alfanumerico_sem_pontuacao()
        {
            // The dots and the dash are removed and the letters become upper case.
            Assert.Equal("123456789AB", new AlphaCodigoIndentificacao("IE") { Value = "123.456.789-ab" }.ToString());
            Assert.Equal("", new AlphaCodigoIndentificacao("IE").ToString());
            Assert.Equal("", new AlphaCodigoIndentificacao("CRC", true).ToString());
        }

        [Fact]
        public void Campos_posicionais_da_GIA_RS_e_da_DMA_BA_ocupam_sempre_o_tamanho()
        {
            // Unlike the SPED fields, these keep their full width when short or unset: spaces for
            // text, zeros for numbers and dates.
            Assert.Equal("AB  ", new AlphaGiaRS("TP", 4) { Value = "AB" }.ToString());
            // 10.5 becomes 1050, padded to 13 digits.
            Assert.Equal("0000000001050", new NumericoGiaRS("Valor_Devido", 13, true, true, 2) { Value = 10.5m }.ToString());
            Assert.Equal("012024", new NumericoAnoGiaRS("MesEAno", true) { Value = Data }.ToString());
            Assert.Equal("05", new NumericoDiaGiaRS("DiaInicial") { Value = Data }.ToString());
            Assert.Equal("00000000", new NumericoDataGiaRS("Vencimento", false).ToString());
            Assert.Equal("03", new NumericoCodigoIdentificacaoDmaBa("MES_REFERENCIA", 2, true) { Value = 3 }.ToString());
            Assert.Equal("00000", new NumericoCodigoIdentificacaoDmaBa("COD_MUNICIPIO", 5, false).ToString());
            Assert.Equal(" ", new AlphaDmaBa("STATUS", 1).ToString());
            Assert.Equal("00000000", new NumericoDataDmaBa("DATA_ENCERRAMENTO_BALANCO", true).ToString());
        }

        [Fact]
        public void Valores_da_DIRF_sem_separador_e_vazios_quando_zero()
        {
            // Decimals are joined without a separator and are not padded, so 1234.56 becomes
            // 123456 although the size is 13.
            Assert.Equal("123456", new NumericoRegistroDirf("Janeiro", 13, true, true, 2) { Value = 1234.56m }.ToString());
            // A zero value prints empty, just like an unset one.
            Assert.Equal("", new NumericoRegistroDirf("Fevereiro", 13, true, true, 2) { Value = 0m }.ToString());
            Assert.Equal("", new NumericoRegistroDirf("Marco", 13, false, true, 2).ToString());
            // DIRF dates are written year, month, day.
            Assert.Equal("20240105", new NumericoDataDirf("Data", true) { Value = Data }.ToString());
        }

        [Fact]
        public void Conversores_do_FileHelpers_de_tamanho_fixo()
        {
            // ConversorDecimal(17, 2) drops the separator and pads to 17. StringToField reads the
            // last two digits back as decimals, giving 12.3 again.
            Assert.Equal("00000000000001230", new ConversorDecimal(17, 2).FieldToString(12.3m));
            Assert.Equal(12.3m, new ConversorDecimal(17, 2).StringToField("00000000000001230"));
            Assert.Equal("00000042", new ConversorInteiro(8).FieldToString(42));
            Assert.Equal("abc  ", new ConversorStringComEspacosADireita(5).FieldToString("abc"));
            // Longer text is cut at the width instead of padded.
            Assert.Equal("abcde", new ConversorStringComEspacosADireita(5).FieldToString("abcdefg"));
        }
    }
}
