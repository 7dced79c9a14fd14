/*
 * Nature of a withholding at source.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// The members ending in RC repeat the first five with 50 added (1–5 become 51–55).
    /// OutrasRetencoesRC is 59, not 149, so the plus-50 rule does not hold for 99.
    /// </summary>
    public enum NaturezaRetencaoFonteEnum
    {
        FundacoesFederais = 1,
        RetencaoEntidades = 2,
        RetençãoPessoasJurídicas = 3,
        SociedadeCooperativa = 4,
        FabricanteMaquinasVeiculos = 5,
        OutrasRetencoes = 99,
        FundacoesFederaisRC = 51,
        RetencaoEntidadesRC = 52,
        RetençãoPessoasJurídicasRC = 53,
        SociedadeCooperativaRC = 54,
        FabricanteMaquinasVeiculosRC = 55,
        OutrasRetencoesRC = 59
    }
}
