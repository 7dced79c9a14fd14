/*
 * Lists the kinds of economic-fiscal information guia. The first three members take 0, 1 and 2.
 * ResultadoRecalculoValorAddOperIcms is pinned to 8, so GuiaSemDadosInformados follows as 9 and no
 * member has a value from 3 to 7.
 */
namespace GaldeZa.DI.SefII.TabelaExternas
{
    public enum GuiaInformacoesEconomicoFiscaisEnum
    {
        /// <summary>GuiaInformacoesOperacoesIss</summary>
        GuiaInformacoesOperacoesIss,

        /// <summary>GuiaInformacoesOperacoesIcms</summary>
        GuiaInformacoesOperacoesIcms,

        /// <summary>GuiaInformacoesOperacoesSimplesNacional</summary>
        GuiaInformacoesOperacoesSimplesNacional,

        /// <summary>ResultadoRecalculoValorAddOperIcms</summary>
        ResultadoRecalculoValorAddOperIcms = 8,

        /// <summary>GuiaSemDadosInformados</summary>
        GuiaSemDadosInformados
    }
}
