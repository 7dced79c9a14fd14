using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldeZa.DI.Dirf.Layout;
using GaldeZa.DI.Dirf.Layout.Registos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using Xunit;

namespace GaldeZa.DI.Tests
{
    public class DirfTests
    {
        private static string[] Linhas(IRegistroMovimentoDirf registro, List<MovimentoDirf> movimentos)
        {
            var stringBuilder = new StringBuilderSped(new StringBuilder());
            registro.Append(stringBuilder, movimentos);
            return stringBuilder.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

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

            Assert.Equal(3, linhas.Length);
            Assert.StartsWith("BPFDEC|12345678901|Beneficiario|", linhas[0]);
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

            Assert.Equal(new[] { "11111111111", "22222222222" }, linhas.Where(l => l.StartsWith("BPFDEC")).Select(l => l.Split('|')[1]));
            Assert.Equal("RTIRF||500||||||||||||", linhas[3]);
        }

        /// <summary>O beneficiário pessoa jurídica sai do CNPJ, sem pontuação.</summary>
        [Fact]
        public void PessoaJuridicaSaiPeloCnpj()
        {
            var registro = new RegistroJuridico(new List<IRegistroMovimentoDirf> { new RegistroBaseCalculo() });

            var linhas = Linhas(registro, new List<MovimentoDirf> { Movimento(null, "12.345.678/0001-99", 12, 10m, 0m), Movimento("11111111111", null, 12, 10m, 0m) });

            Assert.Equal(2, linhas.Length);
            Assert.StartsWith("BPJDEC|12345678000199|", linhas[0]);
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

            Assert.Equal(new[] { "RIL96|30000|" }, Linhas(new RendimentosIsentosAnuais(), new List<MovimentoDirf> { isento, retido, outraNatureza }));
            Assert.Empty(Linhas(new RendimentosIsentosAnuais(), new List<MovimentoDirf> { retido, outraNatureza }));
        }
    }
}
