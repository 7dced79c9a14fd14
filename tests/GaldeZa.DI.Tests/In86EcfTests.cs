/*
 * Tests for the IN86 file writers and the field converters behind them. An IN86Apuracao is filled
 * in memory, passed to a register writer and written to a temporary file. The file is then read
 * back so each fixed-width line can be checked by position. The converter tests call FieldToString
 * directly to pin down padding, truncation, empty dates and overflow.
 */
using System;
using System.IO;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.IN86.Arquivo;
using GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_2_ArquivosFornecedoresEClientes;
using GaldeZa.DI.IN86.Dominio;
using GaldeZa.DI.IN86.Dominio.Registros_4_2_ArquivosFornecedoresEClientes;
using Xunit;

namespace GaldeZa.DI.Tests
{
    public class In86EcfTests
    {
        /// <summary>
        /// Builds one 4.2.1 entry in which only the participant code and the value vary;
        /// ValorOriginalDoTitulo repeats the value, and the operation date 05/03/2024 is the one
        /// the position checks expect.
        /// </summary>
        private static Arquivo_4_2_1_FornecedoresEClientes Lancamento(string participante, decimal valor) => new Arquivo_4_2_1_FornecedoresEClientes
        {
            CodigoDaContaAnalitica = "2.1.01.001", CodigoDoParticipante = participante, DataDaOperacao = new DateTime(2024, 3, 5),
            Historico = "NF 123", ValorDaOperacao = valor, TipoDeOperacao = "C", TipoDeDocumento = "NF", NumeroDoDocumento = "123",
            ValorOriginalDoTitulo = valor, DataDeEmissaoDoDocumento = new DateTime(2024, 3, 1), DataDoVencimento = new DateTime(2024, 4, 1), NumeroDeArquivamento = "7"
        };

        [Fact]
        public void Arquivo421EscreveUmaLinhaDeTamanhoFixoPorLancamentoDaApuracao()
        {
            var apuracao = new IN86Apuracao { EntidadeId = 1, DataInicial = new DateTime(2024, 3, 1), DataFinal = new DateTime(2024, 3, 31) };
            apuracao.Arquivos_4_2_1_FornecedoresEClientes.Add(Lancamento("F0001", 1234.5m));
            apuracao.Arquivos_4_2_1_FornecedoresEClientes.Add(Lancamento("C0002", 10m));
            // o número de arquivamento volta do banco como o texto de 12 posições que o guarda, com os zeros à esquerda
            var tabela = new System.Data.DataTable();
            tabela.Columns.Add(Arquivo_4_2_1_FornecedoresEClientes.FieldsName.NumeroDeArquivamento);
            tabela.Rows.Add("000123");
            apuracao.Arquivos_4_2_1_FornecedoresEClientes.Add(Lancamento("C0003", 10m));
            // LoadFrom replaces the "7" that Lancamento set on the third entry with the row's
            // "000123", so the last-field check sees the loaded text and not the initializer
            // value.
            apuracao.Arquivos_4_2_1_FornecedoresEClientes[2].LoadFrom(tabela.Rows[0]);
            var arquivo = new RArquivo_4_2_1_FornecedoresEClientes(apuracao);
            var pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            // The name is built from the entity's Sigla, both period dates as ddMMyyyy and the
            // register code, inside the given folder.
            var nome = arquivo.ObterNomeArquivo(new Entidade { Sigla = "MTZ" }, IN86Constantes.ARQUIVO_4_2_1, apuracao.DataInicial, apuracao.DataFinal, pasta);

            arquivo.Escrever(nome);

            Assert.Equal("MTZ_01032024_31032024_421_B1.txt", Path.GetFileName(nome));
            var linhas = File.ReadAllLines(nome);
            Assert.Equal(3, linhas.Length);
            Assert.All(linhas, l => Assert.Equal(178, l.Length)); // posições 021 a 198 do layout
            // Text fields are right-aligned with spaces: the account fills 28 positions and the
            // participant 14, followed by the operation date as ddMMyyyy.
            Assert.Equal("2.1.01.001".PadLeft(28) + "F0001".PadLeft(14) + "05032024", linhas[0].Substring(0, 50));
            // 1234.5 is written with two implied decimals and zero-padded to 17 positions: 1234.50
            // becomes 123450, preceded by eleven zeros.
            Assert.Equal("00000000000123450", linhas[0].Substring(100, 17));
            Assert.Equal("C0002".PadLeft(14), linhas[1].Substring(28, 14));
            // The number loaded as "000123" keeps its leading zeros and is right-aligned with
            // spaces in the last 12 positions.
            Assert.Equal("000123".PadLeft(12), linhas[2].Substring(166, 12));
        }

        /// <summary>O 4.10.1 leva na base do COFINS a base do COFINS do item, não a do PIS/PASEP.</summary>
        [Fact]
        public void Arquivo4101EscreveABaseDoCofinsDoItem()
        {
            var apuracao = new IN86Apuracao { EntidadeId = 1, DataInicial = new DateTime(2024, 3, 1), DataFinal = new DateTime(2024, 3, 31) };
            // The item's PIS base is 100 and its COFINS base 200, so the output shows which of the
            // two was written.
            apuracao.Arquivos_4_10_1_ComplementaresRegistrosSaidasMercadoriasServicos.Add(new GaldeZa.DI.IN86.Dominio.Registros_4_10_ArquivosComplementaresPisCofins.Arquivo_4_10_1_RegistroComplementarSaidaMercadoriasServicos
            {
                ModeloDocumento = "55", SerieSubserie = "1", NumeroDocumento = 123, DataEmissaoDocumento = new DateTime(2024, 3, 5), NumeroItem = 1, CstPisPasep = "01", AliquotaPisPasep = 1.65m,
                BaseCalculoPisPasep = 100m, ValorPisPasep = 1.65m, CstCofins = "01", AliquotaCofins = 7.6m, BaseCalculoCofins = 200m, ValorCofins = 15.2m, DataApropriacao = new DateTime(2024, 3, 5)
            });
            var arquivo = new GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_10_ArquivosComplementaresPisCofins.RArquivo_4_10_1_ComplementarRegistroSaidaMercadoriasServicos(apuracao);
            var nome = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");

            arquivo.Escrever(nome);

            // At position 81, 17 characters: 200.00 appears as 00000000000200000; the PIS base
            // would show 100.00 there instead.
            Assert.Equal("00000000000200000", File.ReadAllLines(nome)[0].Substring(81, 17));
        }

        [Fact]
        public void ConversoresDoLayoutAlinhamCortamEDeixamDataVaziaEmBranco()
        {
            // StringConverter(5) right-aligns shorter text with leading spaces and cuts longer
            // text to its first five characters.
            Assert.Equal("   AB", new StringConverter(5).FieldToString("AB"));
            Assert.Equal("ABCDE", new StringConverter(5).FieldToString("ABCDEFG"));
            // DateTime.MinValue is written as eight spaces, the width of a ddMMyyyy date.
            Assert.Equal("        ", new DateTimeConverter().FieldToString(DateTime.MinValue));
            Assert.Equal("007", new IntConverter(3).FieldToString(7));
        }

        [Fact]
        public void ValorMaiorQueOCampoNaoCabeNoArquivo()
        {
            // 10.5 with two decimals is 1050, zero-padded to nine digits.
            Assert.Equal("000001050", new DecimalConverter(9, 2).FieldToString(10.5m));
            // At width 5, 1234.5 needs the six digits 123450, so the converter throws instead of
            // cutting the value.
            Assert.Throws<Exception>(() => new DecimalConverter(5, 2).FieldToString(1234.5m));
        }
    }
}
