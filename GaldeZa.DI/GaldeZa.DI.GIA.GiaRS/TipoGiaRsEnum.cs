/*
 * These members carry no EnumDescription attributes, and Normal is 0, the default.
 */
namespace GaldeZa.DI.GIA.GiaRS
{
    public enum TipoGiaRsEnum
    {
        Normal = 0,
        Retificadora = 1
    }
}
