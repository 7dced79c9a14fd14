/*
 * Operation type for PIS/COFINS. Faturamento is an alias for 0.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    public enum TipoOperacaoEnum
    {
        IncidenciaPisCofins = 0,
        PagamentoContribuicao = 1,
        NaoSujeitaPisCofins = 2,
        Faturamento = IncidenciaPisCofins

    }
}
