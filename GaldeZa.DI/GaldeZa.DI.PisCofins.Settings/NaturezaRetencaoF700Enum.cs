/*
 * Nature of an F700 deduction. Codes 1 to 4 are specific cases and 99 covers other deductions.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    public enum NaturezaRetencaoF700Enum
    {
        CreditosPresumidosMedicamentos = 1,
        CreditosAdmitidosRegimeCumulativo = 2,
        ContribuicaoPagaSubstitutoTributario = 3,
        SubstituicaoTributariaNaoOcorrenciaFato = 4,
        OutrasDeducoes = 99,
    }
}
