using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.Sped.Extentions
{
    /// <summary>Filtros dos movimentos que os registros da DAC, da DES de Barueri, da GIA-RJ e da DOT-ES aplicam.</summary>
    public static class MovimentoExtentionsDeclaracoes
    {
        public static IEnumerable<Movimento> SomenteEstados(this IEnumerable<Movimento> movimentos, params string[] estados) =>
            movimentos.Where(c => estados.Contains(c.Estado));

        /// <summary>Os serviços com base de cálculo do ISS.</summary>
        public static IEnumerable<Movimento> SomenteValorBaseISS(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => c.ValorBaseIss > 0);

        /// <summary>Os destinados à Zona Franca de Manaus e às áreas de livre comércio, com a inscrição na SUFRAMA.</summary>
        public static IEnumerable<Movimento> SomenteZonaFrancaComRegistro(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => c.IsZonaFrancaManaus() && !string.IsNullOrWhiteSpace(c.Suframa));

        /// <summary>
        /// As operações que a DOT-ES declara: compras, vendas, transferências, devoluções e prestações de serviço; ficam de fora
        /// as do ativo e do uso e consumo (x55x, x406, x407), os créditos e ressarcimentos (x6xx) e as outras entradas e saídas (x9xx).
        /// </summary>
        public static IEnumerable<Movimento> SomenteComCfopsDOTES(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => c.Cfop != null && c.Cfop.Length == 4 && c.Cfop[1] != '6' && c.Cfop[1] != '9'
                && !c.Cfop.Substring(1).StartsWith("55") && c.Cfop.Substring(1) != "406" && c.Cfop.Substring(1) != "407");

        /// <summary>Os serviços de transporte: nota fiscal de serviço de transporte e os conhecimentos (modelos 07, 08, 8B, 09, 10, 11, 26, 27, 57 e 67).</summary>
        public static IEnumerable<Movimento> SomenteTransporte(this IEnumerable<Movimento> movimentos) =>
            movimentos.SomenteModelos(Consts.ModeloNotaFiscalServicoTransporte, Consts.ModeloConhecimentoTransporteRodoviarioCargas, Consts.ModeloConhecimentoTransporteCargasAvulso,
                Consts.ModeloConhecimentoTransporteAquaviarioCargas, Consts.ModeloConhecimentoAereo, Consts.ModeloConhecimentoTransporteFerroviarioCargas,
                Consts.ModeloConhecimentoTransporteMultimodalCargas, Consts.ModeloNotaFiscalTransporteFerroviarioCarga, Consts.ModeloConhecimentoTransporteEletronico,
                Consts.ModeloConhecimentoTransporteEletronicoOutrosServicos);

        /// <summary>Os de pessoa física: o parceiro tem CPF.</summary>
        public static IEnumerable<Movimento> SomenteComCpfPreenchido(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => !string.IsNullOrWhiteSpace(c.Cpf));

        /// <summary>Os de parceiro sem inscrição estadual (vazia ou ISENTO).</summary>
        public static IEnumerable<Movimento> SemInscricaoEstadual(this IEnumerable<Movimento> movimentos) =>
            movimentos.Where(c => string.IsNullOrWhiteSpace(c.InscrEstadual) || c.InscrEstadual.Trim().ToUpper() == "ISENTO");

        public static IEnumerable<Movimento> SemProdutorRural(this IEnumerable<Movimento> movimentos) => movimentos.Where(c => c.ProdutorRural != "Y");
    }
}
