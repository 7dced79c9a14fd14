/*
 * Cancellation reason codes, with 0 as none; values 3 and 5 to 8 are unassigned.
 */
namespace GaldeZa.DI.DES_BH
{
    public enum MotivoDeCancelamentoEnum
    {
        Nenhum = 0,
        ErroNaEmissao = 1,
        ServicoNaoPrestado = 2,
        DuplicidadeDaNota = 4,
        OutrosMotivos = 9
    }
}
