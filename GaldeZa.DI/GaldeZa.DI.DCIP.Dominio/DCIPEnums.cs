/*
 * Single member, Registro40 = 1, so default 0 names nothing.
 */
namespace GaldeZa.DI.DCIP.Dominio
{
    public enum RegistroDCIPEnum
    {
        Registro40 = 1
    }
}
