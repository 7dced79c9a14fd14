/*
 * Status codes for CIAP credit movements and closings, and whether an asset is a whole good or a
 * component.
 */
namespace GaldeZa.DI.Ciap
{
    public enum CiapBemMovCreditosStatusEnum
    {
        Aberto = 0,
        Apropriada = 1,
        Baixada = 2,
    }

    public enum CiapEncerramentoStatusEnum
    {
        Aberto = 0,
        Fechado = 1,
        Cancelado = 2,
    }

    public enum CiapTipoBemEnum
    {
        Bem = 1,
        Componente = 2
    }
}
