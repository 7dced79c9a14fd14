/*
 * Tests for DCTF generation build a filled in-memory store for March 2024, write the file into a
 * fresh temporary folder and read its lines back. Store supplies the declarant, the responsible
 * person, the accountant and empty movement lists. Gerar runs DctfArquivo.CreateFile, checks the
 * file name and removes the folder afterwards. The tests check record prefixes, fixed-position
 * fields and the line count in T9, and one test calls DctfHelper directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldeZa.DI.DCTF.Layout;
using GaldeZa.DI.DCTF.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.TabelasTemporarias;
using Xunit;

namespace GaldeZa.DI.Tests
{
    public class DctfTests
    {
        /// <summary>O DctfStore do programa com os dados em memória: a carga do banco (LoadMovimento) não roda.</summary>
        internal class DctfStoreEmMemoria : DctfStore, IDctfStore
        {
            /// <summary>
            /// This is an explicit re-implementation of the interface member, so a call made
            /// through IDctfStore reaches this empty body and leaves the lists that Store filled
            /// exactly as the test set them.
            /// </summary>
            void IDctfStore.LoadMovimento()
            {
            }
        }

        /// <summary>
        /// Each call returns a new store, so a test can add movements without affecting other
        /// tests; with both movement lists empty the file has only the five base records.
        /// </summary>
        internal static DctfStoreEmMemoria Store()
        {
            // The setting's dates are copied into DataInicio and DataFinal below, so the store and
            // its setting describe the same period.
            var declaracao = new DeclaracaoDebitoCreditoSetting { DataInicial = new DateTime(2024, 3, 1), DataFinal = new DateTime(2024, 3, 31), SituacaoDctfEnum = SituacaoDctfEnum.Normal };

            return new DctfStoreEmMemoria
            {
                EntidadeId = 1,
                DataInicio = declaracao.DataInicial,
                DataFinal = declaracao.DataFinal,
                DeclaracaoDebitoCreditoSetting = declaracao,
                SituacaoDctfEnum = SituacaoDctfEnum.Normal,
                Estabelecimento = new Estabelecimento
                {
                    Cnpj = "12.345.678/0001-99", Nome = "Empresa Declarante", UF = "SP", Endereco = "Rua A", Numero = "10", Complemento = "", Bairro = "Centro",
                    CodigoMunicipio = 3550308, Cep = "01001-000", FoneDDD = "11", Fone = "5555-1234", FaxDDD = "", Fax = "", Email = "fiscal@empresa.com.br"
                },
                Responsavel = new Responsavel { Nome = "Maria Souza", CPF = "123.456.789-01", FoneDDD = "11", Fone = "5555-1234", FaxDDD = "", Fax = "", Email = "maria@empresa.com.br" },
                Contabilistas = new Contabilista { Nome = "Joao Contador", Cpf = "987.654.321-00", Crc = "SP-123456", Uf = "SP", FoneDDD = "11", Fone = "4444-1234", Email = "joao@contabil.com.br" },
                Municipios = new List<Municipio> { new Municipio { CodigoIBGE = "3550308", Municipio_ = "São Paulo" } },
                MovimentoRegistroDctfs = new List<MovDctfRegistro>(),
                MovimentoRegistroDctfsTrim = new List<MovDctfRegistroTrim>(),
            };
        }

        internal static string[] Gerar(IDctfStore store)
        {
            // Formatting the GUID with "N" gives 32 hex digits without dashes, so every run gets
            // its own folder name.
            var pasta = Path.Combine(Path.GetTempPath(), "GaldeZaDctf" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                // The second argument is the CNPJ digits; the assertions below require it in the
                // file name after "Dctf_", with a ".dec" extension.
                var arquivo = new DctfArquivo(store).CreateFile(pasta, "12345678000199");

                Assert.StartsWith(Path.Combine(pasta, "Dctf_12345678000199_"), arquivo);
                Assert.EndsWith(".dec", arquivo);
                // All lines are read into memory before the finally block deletes the folder.
                return File.ReadAllLines(arquivo);
            }
            finally
            {
                // The recursive delete also removes the generated file, and it runs even when an
                // assertion above fails.
                Directory.Delete(pasta, true);
            }
        }

        /// <summary>A DCTF do mês sem débitos: cabeçalho, dados do contribuinte (R01, R02), responsáveis (R03) e o T9 com o total de linhas.</summary>
        [Fact]
        public void DctfEscreveCabecalhoContribuinteResponsaveisETrailler()
        {
            var linhas = Gerar(Store());

            // The record type is the first 5 characters for the header, 2 for T9 and 3 for the
            // rest; the sequence must match exactly, so an extra or missing record fails.
            Assert.Equal(new[] { "DCTFM", "R01", "R02", "R03", "T9" }, linhas.Select(l => l.Substring(0, l.StartsWith("DCTFM") ? 5 : l.StartsWith("T9") ? 2 : 3)));
            Assert.StartsWith("DCTFM", linhas[0]);
            Assert.Contains("12345678000199", linhas[0]);
            // The expected "SAO PAULO" has no accent although Municipios holds "São Paulo", so the
            // file must write the name without it; upper-casing only removes case differences.
            Assert.Contains("SAO PAULO", linhas[2].ToUpperInvariant());
            // o nome do representante alinhado à esquerda, antes do CPF
            Assert.Contains("Maria Souza" + new string(' ', 49) + "12345678901", linhas[3]);
            // T9 holds the line count in columns 31 to 35, zero-padded: the header, R01, R02, R03
            // and T9 itself make "00005".
            Assert.Equal("00005", linhas[4].Substring(31, 5));
        }

        /// <summary>Os débitos do mês sem valor a declarar (R10) e os grupos de quotas abaixo do mínimo de 2.000 (R20) não saem, nem contam no T9.</summary>
        [Fact]
        public void DebitosSemValorEQuotasAbaixoDoMinimoNaoSaem()
        {
            var store = Store();
            // This row and the next have the same revenue code and period with +100 and -100, so
            // their values add up to zero.
            store.MovimentoRegistroDctfs.Add(new MovDctfRegistro { TipoRegistro = "02", CodigoReceita = "0561-07", PeriodoApuracao = new DateTime(2024, 3, 1), ValorDebitoApuracao = 100m });
            store.MovimentoRegistroDctfs.Add(new MovDctfRegistro { TipoRegistro = "02", CodigoReceita = "0561-07", PeriodoApuracao = new DateTime(2024, 3, 1), ValorDebitoApuracao = -100m });
            // 1,999.99 is one cent below the 2,000 minimum in the summary.
            store.MovimentoRegistroDctfsTrim.Add(new MovDctfRegistroTrim { TipoRegistro = "01", CodigoReceita = "2362-01", VlPrincipal = 1999.99m });

            var linhas = Gerar(store);

            // Only the five base lines remain, and T9 still reports five.
            Assert.Equal(5, linhas.Length);
            Assert.Equal("00005", linhas[4].Substring(31, 5));
        }

        /// <summary>O mês do período de apuração: o próprio mês nas receitas mensais, diárias e decendiais; o trimestre nas demais.</summary>
        [Fact]
        public void MesDoPeriodoDeApuracaoSegueAPeriodicidade()
        {
            // For a monthly code the month of the date itself comes out: 20 May gives "05".
            Assert.Equal("05", DctfHelper.GetMesPeridiocidade(Constantes.Mensal, new DateTime(2024, 5, 20)));
            Assert.Equal("05", DctfHelper.GetMesPeridiocidade(Constantes.Decendial, new DateTime(2024, 5, 20)));
            // For a quarterly code the quarter number comes out: May is in the second quarter, so
            // "02".
            Assert.Equal("02", DctfHelper.GetMesPeridiocidade(Constantes.Trimestral, new DateTime(2024, 5, 20)));
            // Months 1 and 3 give "01", 4 gives "02", 9 gives "03" and 10 gives "04", which covers
            // both edges of the first quarter and the start of the last one.
            Assert.Equal(new[] { "01", "01", "02", "03", "04" }, new[] { 1, 3, 4, 9, 10 }.Select(m => DctfHelper.GetQuarter(new DateTime(2024, m, 1))));
        }
    }
}
