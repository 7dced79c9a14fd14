/*
 * ST refund code: direct sender, indirect sender or the declarant itself.
 */
namespace GaldeZa.DI.RessarcimentoSt
{
    public enum RessarcimentoStCodigoRestituicaoEnum
    {
        RemetenteDireto = 1,
        RemetenteIndireto = 2,
        ProprioDeclarante = 3
    }
}
