/*
 * Lists the six PIS/Cofins nature indicators, numbered 0 through 5 with no gaps.
 */
namespace GaldeZa.DI.PisCofins.Settings.Enumeradores
{
    /// <summary>
    /// The first member is worth 0, so default(IndicadorDeNaturezaDoPisCofins) is
    /// PessoaJurídicaEmGeralNãoParticipanteDeScpComoSociaOstensiva, not an unset value.
    /// </summary>
    public enum IndicadorDeNaturezaDoPisCofins
    {
        PessoaJurídicaEmGeralNãoParticipanteDeScpComoSociaOstensiva = 0,
        SociedadeCooperativaNãoParticipanteDeScpComoSóciaOstensiva = 1,
        EntidadeSujeitaAoPisPasepExclusivamenteComBaseNaFolhaDeSalários = 2,
        PessoaJurídicaEmGeralParticipanteDeScpComoSóciaOstensiva = 3,
        SociedadeCooperativaParticipanteDeScpComoSóciaOstensiva = 4,
        SociedadeEmContaDeParticipaçãoScp = 5
    }
}
