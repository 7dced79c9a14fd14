/*
 * An enum with no named members; any value it takes, including the default 0, has no name.
 */
namespace GaldeZa.DI.EFDContribuicoes
{
    public enum EnumProvisaoContabilParaPisCofins
    {
    }
}
