/*
 * Non-enforceability reasons with implicit values 0, 1 and 2; Nenhum is the default.
 */
namespace GaldeZa.DI.DES_IF
{
    public enum DesIfMotivoNaoExibilidadeEnum
    {
        Nenhum,
        Judicial,
        Administrativo
    }
}
