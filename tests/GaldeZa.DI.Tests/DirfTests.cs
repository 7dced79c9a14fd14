using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldeZa.DI.Dirf;
using GaldeZa.DI.Dirf.Layout;
using GaldeZa.DI.Dirf.Layout.Registos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using Obberel.DI.B1.Countries;
using Xunit;

namespace GaldeZa.DI.Tests
{
    /// <summary>
    /// No collection is needed: every test here builds its stores in memory and touches no
    /// connection.
    /// </summary>
    public class DirfTests
    {
        private static string[] Linhas(IRegistroMovimentoDirf registro, List<MovimentoDirf> movimentos)
        {
            var stringBuilder = new StringBuilderSped(new StringBuilder());
            registro.Append(stringBuilder, movimentos);
            // The record writers end lines with Environment.NewLine; empty entries are dropped.
            return stringBuilder.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Entidade 0 marks a movement with no SCP.
        /// </summary>
        private static MovimentoDirf Movimento(string cpf, string cnpj, int mes, decimal baseIr, decimal ir, int entidade = 0) =>
            new MovimentoDirf { CPF = cpf, CNPJ = cnpj, CardName = "Beneficiário", DtRetencao = new DateTime(2024, mes, 10), BaseIr = baseIr, TotalIr = ir, CodigoReceita = "0588", Entidade = entidade };

        /// <summary>O beneficiário pessoa física, como o BlocoDirf o monta: BPFDEC, seus rendimentos (RTRT) e o IR retido (RTIRF), mês a mês.</summary>
        [Fact]
        public void PessoaFisicaEscreveBeneficiarioComRendimentosEImpostoPorMes()
        {
            var registro = new RegistroPessoaFisica(new List<IRegistroMovimentoDirf> { new RegistroBaseCalculo(), new RegistroValorImposto() });

            var linhas = Linhas(registro, new List<MovimentoDirf>
            {
                Movimento("123.456.789-01", null, 1, 1000m, 15m),
                Movimento("123.456.789-01", null, 1, 500m, 0m),
                Movimento("123.456.789-01", null, 3, 2000m, 30m),
            });

            // Two January movements of one CPF give one beneficiary and one line each for income
            // and tax, not one pair per movement.
            Assert.Equal(3, linhas.Length);
            Assert.StartsWith("BPFDEC|12345678901|Beneficiario|", linhas[0]);
            // One column per month, in cents: January 1000 + 500 = 1500.00 gives 150000, February
            // is empty, and March 2000.00 gives 200000.
            Assert.Equal("RTRT|150000||200000|||||||||||", linhas[1]);
            Assert.Equal("RTIRF|1500||3000|||||||||||", linhas[2]);
        }

        /// <summary>Os movimentos das SCP (com entidade) e os sem CPF não entram entre os beneficiários pessoa física; cada CPF sai uma vez, em ordem.</summary>
        [Fact]
        public void PessoaFisicaAgrupaPorCpfEDeixaForaScpESemCpf()
        {
            var registro = new RegistroPessoaFisica(new List<IRegistroMovimentoDirf> { new RegistroValorImposto() });

            var linhas = Linhas(registro, new List<MovimentoDirf>
            {
                Movimento("22222222222", null, 2, 100m, 2m),
                Movimento("11111111111", null, 2, 100m, 1m),
                Movimento("22222222222", null, 2, 100m, 3m),
                Movimento("33333333333", null, 2, 100m, 9m, entidade: 5),
                Movimento(null, "12345678000199", 2, 100m, 7m),
            });

            // CPFs come out sorted, not in input order. The SCP movement (entity 5) and the
            // CNPJ-only one are excluded.
            Assert.Equal(new[] { "11111111111", "22222222222" }, linhas.Where(l => l.StartsWith("BPFDEC")).Select(l => l.Split('|')[1]));
            // Index 3 is the RTIRF of CPF 22222222222: the February tax 2 + 3 = 5.00 gives 500.
            Assert.Equal("RTIRF||500||||||||||||", linhas[3]);
        }

        /// <summary>O beneficiário pessoa jurídica sai do CNPJ, sem pontuação.</summary>
        [Fact]
        public void PessoaJuridicaSaiPeloCnpj()
        {
            var registro = new RegistroJuridico(new List<IRegistroMovimentoDirf> { new RegistroBaseCalculo() });

            // The movement with a CPF and no CNPJ is left out, so only one beneficiary appears.
            var linhas = Linhas(registro, new List<MovimentoDirf> { Movimento(null, "12.345.678/0001-99", 12, 10m, 0m), Movimento("11111111111", null, 12, 10m, 0m) });

            Assert.Equal(2, linhas.Length);
            Assert.StartsWith("BPJDEC|12345678000199|", linhas[0]);
            // December is the twelfth month column: 10.00 gives 1000.
            Assert.Equal("RTRT||||||||||||1000||", linhas[1]);
        }

        /// <summary>RIL96 soma no ano só os rendimentos isentos (natureza 12001, sem IR retido) e não sai quando não os há.</summary>
        [Fact]
        public void RendimentosIsentosAnuaisSomamSoANatureza12001SemRetencao()
        {
            var isento = Movimento("11111111111", null, 4, 300m, 0m);
            isento.CodigoNatureza = "12001";
            var retido = Movimento("11111111111", null, 5, 700m, 10m);
            retido.CodigoNatureza = "12001";
            var outraNatureza = Movimento("11111111111", null, 6, 900m, 0m);
            outraNatureza.CodigoNatureza = "13001";

            // Only the April movement counts, giving 300.00 = 30000. The one with IR retained and
            // the one of nature 13001 are excluded.
            Assert.Equal(new[] { "RIL96|30000|" }, Linhas(new RendimentosIsentosAnuais(), new List<MovimentoDirf> { isento, retido, outraNatureza }));
            // Without a qualifying movement no RIL96 line is written at all, not even a zeroed
            // one.
            Assert.Empty(Linhas(new RendimentosIsentosAnuais(), new List<MovimentoDirf> { retido, outraNatureza }));
        }

        /// <summary>O DirfStore do programa, com o período, os movimentos e os países em memória (sem a carga do banco).</summary>
        private static DirfStore Store(bool anoReferenciaAtual, params MovimentoDirf[] movimentos)
        {
            // BRPDE writes the country's numeric code, 249, taken from this table entry for the
            // movement's code "US".
            var estadosUnidos = new Country();
            estadosUnidos.Collumns[Country.FieldsName.Code].Value = "US";
            estadosUnidos.Collumns[Country.FieldsName.CntCodNum].Value = "249";

            return new DirfStore
            {
                AnoReferenciaAtual = anoReferenciaAtual,
                DirfPeriodo = new DirfPeriodo
                {
                    DataInicio = new DateTime(2024, 1, 1), DataFim = new DateTime(2024, 12, 31), Cpf = "123.456.789-01", Nome = "Maria Souza", Email = "fiscal@empresa.com.br",
                    Cnpj = "12.345.678/0001-99", NomeEmpresa = "Empresa Declarante", CpfResponsavelCnpj = "987.654.321-00"
                },
                Movimentos = movimentos.ToList(),
                Paises = new List<Country> { estadosUnidos },
                EstabelecimentoScp = new List<Estabelecimento>(),
                MovimentosIsentos = new List<DirfMovimentoIsento>(),
                Participantes = new List<Participante>(),
            };
        }

        /// <summary>A árvore de registros que o BlocoDirf monta (com o declarante pessoa jurídica da DirfFactory).</summary>
        private static PrincipalDirf Arquivo(IDirfStore store) => new PrincipalDirf(store, new List<IRegistroMovimentoDirf>
        {
            new RegistroResponsavel(store),
            new RegistroInfPessoaJuridica(store),
            new RegistroReceita(store, new List<IRegistroMovimentoDirf>
            {
                new RegistroPessoaFisica(new List<IRegistroMovimentoDirf> { new RegistroBaseCalculo(), new RegistroValorImposto(), new RendimentosIsentosAnuais() }),
                new RegistroJuridico(new List<IRegistroMovimentoDirf> { new RegistroBaseCalculo(), new RegistroValorImposto() })
            }),
            new RegistroInformacoesDaSociedade(store, new List<IRegistroMovimentoDirf>
            {
                new RegistroBeneficiarioScpFisica(store, new List<IRegistroMovimentoDirf> { new RegistroLucrosDividendosSCPSocio() }),
                new RegistroBeneficiarioScpJuridica(store, new List<IRegistroMovimentoDirf> { new RegistroLucrosDividendosSCPSocio() })
            }),
            new ResidenteExterior(store, new List<IRegistroMovimentoDirf> { new BeneficiarioExterior(new List<IRegistroMovimentoDirf> { new ValorExterior() }, store) }),
            new RegistroFim()
        });

        private static string[] Linhas(IRegistroDirf registro)
        {
            var stringBuilder = new StringBuilderSped(new StringBuilder());
            registro.Append(stringBuilder);
            return stringBuilder.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static MovimentoDirf Exterior(string nif, int mes, decimal rendimento, decimal ir, string receita = "0422") =>
            new MovimentoDirf { IdEstrangeiro = nif, Pais = "US", CardName = "Acme Corp.", DtRetencao = new DateTime(2024, mes, 5), BaseIr = rendimento, TotalIr = ir, CodigoReceita = receita, TipoRendimento = "300" };

        /// <summary>
        /// A DIRF do ano: cabeçalho com o ano de referência seguinte e o seu layout, responsável, declarante, as receitas com os
        /// beneficiários do país e, à parte, os pagamentos ao exterior, até o FIMDirf.
        /// </summary>
        [Fact]
        public void DirfEscreveOAnoComReceitasBeneficiariosEExterior()
        {
            // The sample has one person, one company and one payment abroad.
            var linhas = Linhas(Arquivo(Store(false,
                Movimento("123.456.789-01", null, 1, 1000m, 15m),
                Movimento(null, "11.222.333/0001-44", 3, 500m, 7.5m),
                Exterior("998877", 6, 2000m, 300m))));

            // The foreign payment appears only under RPDE, never among the receitas.
            Assert.Equal(new[] { "DIRF", "RESPO", "DECPJ", "IDREC", "BPFDEC", "RTRT", "RTIRF", "BPJDEC", "RTRT", "RTIRF", "RPDE", "BRPDE", "VRPDE", "FIMDirf" }, linhas.Select(l => l.Split('|')[0]));
            // With AnoReferenciaAtual false, the reference year is the calendar year plus one:
            // 2024 gives 2025.
            Assert.Equal("DIRF|2025|2024|N||R6GP3ZA|", linhas[0]);
            Assert.StartsWith("DECPJ|12345678000199|EMPRESA DECLARANTE|", linhas[2]);
            Assert.Equal("IDREC|0588|", linhas[3]);
            // 2000.00 of income gives 200000 and 300.00 of IR gives 30000.
            Assert.Equal("VRPDE|20240605|0422|300|200000|30000|10|", linhas[12]);
        }

        /// <summary>Com o ano de referência atual o cabeçalho repete o ano-calendário; um ano ainda sem layout usa o último conhecido.</summary>
        [Fact]
        public void AnoDeReferenciaEscolheOLayout()
        {
            Assert.Equal("DIRF|2024|2024|N||B3VH8RQ|", Linhas(Arquivo(Store(true)))[0]);
            // 2020 has a layout entry of its own.
            Assert.Equal("AT65HD8", new DirfStore().ObterLayoutPorAnoReferencia(new DateTime(2020, 1, 1)));
            // A year past the last known key falls back to the layout of the highest key.
            Assert.Equal(LayoutDirf.Layout[LayoutDirf.Layout.Keys.Max()], new DirfStore().ObterLayoutPorAnoReferencia(new DateTime(2040, 1, 1)));
        }

        /// <summary>Os pagamentos ao exterior saem um RPDE por receita e um BRPDE por NIF, com o código do país da tabela; sem NIF, o país não o exige.</summary>
        [Fact]
        public void ExteriorAgrupaPorReceitaEBeneficiario()
        {
            // The last movement has a CPF and no foreign data, so it must not appear under RPDE.
            var store = Store(false, Exterior("B-2", 2, 100m, 15m), Exterior("A-1", 1, 50m, 0m), Exterior("B-2", 1, 70m, 10m), Exterior(null, 3, 10m, 1m, "9412"), Movimento("11111111111", null, 1, 10m, 1m));
            var linhas = Linhas(new ResidenteExterior(store, new List<IRegistroMovimentoDirf> { new BeneficiarioExterior(new List<IRegistroMovimentoDirf> { new ValorExterior() }, store) }));

            // One RPDE per receita: 0422 with NIFs A-1 and B-2, then 9412 with no NIF. BRPDE
            // appears in NIF order, and each VRPDE follows its own beneficiary by date.
            Assert.Equal(new[] { "RPDE", "BRPDE", "VRPDE", "BRPDE", "VRPDE", "VRPDE", "RPDE", "BRPDE", "VRPDE" }, linhas.Select(l => l.Split('|')[0]));
            // "Acme Corp." is written without the final period.
            Assert.Equal("BRPDE|2|249|A-1|N|N||Acme Corp|500|||||||||", linhas[1]);
            // B-2's January payment comes before its February one even though it was given second:
            // 70.00 gives 7000 and 10.00 gives 1000.
            Assert.StartsWith("VRPDE|20240105|0422|300|7000|1000|", linhas[4]);
            Assert.StartsWith("VRPDE|20240205|", linhas[5]);
            Assert.StartsWith("BRPDE|2|249||N|S|", linhas[7]);
        }

        /// <summary>
        /// O declarante pessoa física (DECPF) sai do CPF e do nome da entidade; a data do evento, no DECPF e no DECPJ, só na situação especial.
        /// </summary>
        [Fact]
        public void DeclarantePessoaFisicaSaiDaEntidadeComEventoSoNaSituacaoEspecial()
        {
            var store = Store(false);
            store.Estabelecimento = new Estabelecimento { Cpf = "111.222.333-44", Nome = "José da Silva" };
            // The event date is set but must not be written until SituacaoEspecial is true.
            store.DirfPeriodo.DataEvento = new DateTime(2024, 8, 31);

            // The name comes out in upper case and without accents: "José" gives "JOSE".
            Assert.Equal(new[] { "DECPF|11122233344|JOSE DA SILVA|N|N|N|N||" }, Linhas(new RegistroInfDeclarantePessoaFisica(store)));
            Assert.EndsWith("|N|N|N||", Linhas(new RegistroInfPessoaJuridica(store)).Single());

            store.DirfPeriodo.SituacaoEspecial = true;
            Assert.Equal(new[] { "DECPF|11122233344|JOSE DA SILVA|N|N|N|S|20240831|" }, Linhas(new RegistroInfDeclarantePessoaFisica(store)));
            Assert.EndsWith("|N|N|S|20240831|", Linhas(new RegistroInfPessoaJuridica(store)).Single());
        }
    }
}
