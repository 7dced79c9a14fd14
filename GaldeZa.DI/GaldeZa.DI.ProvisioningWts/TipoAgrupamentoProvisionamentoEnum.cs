/*
 * How provisions are grouped: by account, account and cost centre, cost centre, or not at all.
 */
namespace GaldeZa.DI.ProvisioningWts
{
    public enum TipoAgrupamentoProvisionamentoEnum
    {
        ContaContabil = 1,
        ContaContabilECentroDeCusto = 2,
        CentroDeCusto = 3,
        SemAgrupamento = 4
    }
}
