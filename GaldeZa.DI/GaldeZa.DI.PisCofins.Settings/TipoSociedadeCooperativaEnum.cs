/*
 * Type of cooperative. The values are 1–6 and 99, and there is no zero member, so
 * default(TipoSociedadeCooperativaEnum) is not a named value.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    public enum TipoSociedadeCooperativaEnum
    {
        CooperativaAgricola = 1,
        CooperativaConsumo = 2,
        CooperativaCredito = 3,
        CooperativaEletrificacaoRural = 4,
        CooperativaTransporteRodoviarioDeCargas = 5,
        CooperataMedicos = 6,
        Outras = 99
    }
}
