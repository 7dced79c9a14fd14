using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIME;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using Xunit;

namespace GaldeZa.DI.Tests
{
    public class DimeGiaSpTests
    {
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
                ValorIcmsOutras = outras
            };

        /// <summary>O período de referência da DIME (e do crédito do DCIP) sai como AAAAMM, e zerado sem data.</summary>
        [Fact]
        public void PeriodoDaDimeSaiComoAnoEMesOuZeros()
        {
            var campo = new NumeroDataDime("Período de referência") { Value = new DateTime(2024, 3, 31) };
            Assert.Equal("202403", campo.ToString());

            campo.Value = null;
            Assert.Equal("000000", campo.ToString());
        }

        /// <summary>DIPAM 24: saídas de comunicação (modelos 21 e 22) por município paulista, base + isentas + outras.</summary>
        [Fact]
        public void Dipam24SomaAsSaidasDeComunicacaoPorMunicipioPaulista()
        {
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

            Assert.Equal(new[] { "3509502", "3550308" }, valores.Select(c => c.Municipio));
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
            Assert.Equal(new[] { compra, devolucaoDeCompra }, new[] { devolucaoDeVenda, compra, devolucaoDeCompra }.SemDecolucoesSaida());

            var vendaNaoContribuinte = Movimento(IndicadorOperacaoEnum.Saida, "6108");
            var vendaContribuinte = Movimento(IndicadorOperacaoEnum.Saida, "6102");
            var saidas = new[] { vendaNaoContribuinte, vendaContribuinte };
            Assert.Equal(new[] { vendaNaoContribuinte }, saidas.SomenteNaoContribuintes());
            Assert.Equal(new[] { vendaContribuinte }, saidas.SomenteContribuintes());

            var energia = Movimento(IndicadorOperacaoEnum.Entrada, "2252", "06");
            var mercadoria = Movimento(IndicadorOperacaoEnum.Entrada, "2102", "55");
            Assert.Equal(new[] { energia }, new[] { energia, mercadoria }.SomenteEnergiaEletrica());
            Assert.Equal(new[] { mercadoria }, new[] { energia, mercadoria }.SomenteSemEnergiaEletrica());

            var produtorCatarinense = Movimento(IndicadorOperacaoEnum.Entrada, "1102", estado: "SC");
            produtorCatarinense.ProdutorRural = "Y";
            var produtorParanaense = Movimento(IndicadorOperacaoEnum.Entrada, "2102", estado: "PR");
            produtorParanaense.ProdutorRural = "Y";
            Assert.Equal(new[] { produtorCatarinense },
                new[] { produtorCatarinense, produtorParanaense, compra }.SomenteProdutorRural().SomenteMunicipiosSantaCatarina());
        }
    }
}
