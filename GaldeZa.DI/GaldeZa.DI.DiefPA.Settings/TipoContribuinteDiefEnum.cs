/*
 * Taxpayer kinds. 0 is ContribuinteNormal, so an unset value reads as that member.
 */
namespace GaldeZa.DI.DiefPA.Settings
{
    public enum TipoContribuinteDiefEnum
    {
        ContribuinteNormal = 0,
        Rural = 1,
        Serviço = 2,
        ContribuinteInscricaoCentralizada = 3
    }
}
