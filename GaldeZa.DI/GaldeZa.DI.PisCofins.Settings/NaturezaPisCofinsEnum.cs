/*
 * The member numbers are the codes themselves, 0 to 5, so renumbering or reordering members
 * changes the code each stands for.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>Indicador da natureza da pessoa jurídica (registro 0000, IND_NAT_PJ).</summary>
    public enum NaturezaPisCofinsEnum
    {
        SociedadeEmpresarialNaoParticipanteSPC = 0,
        SociedadeCooperativaNaoParticipanteSPC = 1,
        PisBaseFolhaSalario = 2,
        SociedadeEmpresarialParticipanteSPC = 3,
        SociedadeCooperativaParticipanteSPC = 4,
        SociedadeEmContaDeParticipacao = 5
    }
}
