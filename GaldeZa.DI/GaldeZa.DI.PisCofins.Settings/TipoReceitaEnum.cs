/*
 * Revenue type, numbered 0 through 9 with no gaps. default(TipoReceitaEnum) is ServicoPrestado.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    public enum TipoReceitaEnum
    {
        ServicoPrestado = 0,
        CobrancaDebitos = 1,
        FaturamentoAnterior = 2,
        FaturamentoPeriodo = 3,
        OutrasReceitasComunicacao = 4,
        CoFaturamento = 5,
        FaturamentoFuturo = 6,
        NaturezaNaoCumulativa = 7,
        OutrasReceitasTerceiro = 8,
        OutrasReceitas = 9,
    }
}
