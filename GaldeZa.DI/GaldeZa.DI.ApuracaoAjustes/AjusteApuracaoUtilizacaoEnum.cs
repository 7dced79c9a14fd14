/*
 * Adjustment-use kinds spaced in steps of 20 (1, 21, 41, 61, 81), plus 99 for Outros.
 */
namespace GaldeZa.DI.ApuracaoAjustes
{
    public enum AjusteApuracaoUtilizacaoEnum
    {
        Deducao = 1,
        Compensacao = 21,
        Transferencia = 41,
        Restituicao = 61,
        Estorno = 81,
        Outros = 99
    }
}
