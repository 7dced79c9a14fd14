/*
 * Origin of a credit. SemVinculoExplicito is an alias that shares the value 2 with ValorEmBranco.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    public enum OrigemCreditoEnum
    {
        MercadoInterno = 0,
        Importacao = 1,
        ValorEmBranco = 2,
        SemVinculoExplicito = ValorEmBranco,

    }
}
