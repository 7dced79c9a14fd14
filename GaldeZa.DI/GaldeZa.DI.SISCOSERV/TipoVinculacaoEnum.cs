/*
 * Type of link with a foreign party, numbered from 0 in declaration order.
 */
namespace GaldeZa.DI.SISCOSERV
{
    public enum TipoVinculacaoEnum
    {
        NaoHaVinculacao,
        Filial,
        Sucursal,
        Controlada,
        Outros
    }
}
