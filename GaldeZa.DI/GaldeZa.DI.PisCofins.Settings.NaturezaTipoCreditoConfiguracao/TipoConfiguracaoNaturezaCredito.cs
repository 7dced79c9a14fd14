/*
 * Says whether a credit-nature setting is made by CFOP and usage (1) or by record (2).
 */
namespace GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao
{
    public enum TipoConfiguracaoNaturezaCredito
    {
        ConfiguracaoCFOPUtilizacao = 1,
        ConfiguracaoRegistro = 2
    }
}
