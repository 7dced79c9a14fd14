/*
 * Document situation codes are 1 and 2, and the default 0 is unnamed.
 */
namespace GaldeZa.DI.DES_BH.Enuns
{
    public enum SituacaoDoDocumentoEnum
    {
        NaoCancelado = 1,
        Cancelado = 2
    }
}
