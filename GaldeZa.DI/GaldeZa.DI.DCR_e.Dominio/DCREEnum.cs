/*
 * DCR-e indicators for origin and child-item kind, both numbered from 1.
 */
namespace GaldeZa.DI.DCR_e.Dominio
{
    public enum IndicadorOrigemDCREEnum
    {
        PGD = 1,
        EstruturaPropria = 2
    }

    public enum TipoItemFilhoEnum
    {
        Nacional = 1,
        Importado = 2
    }
}
