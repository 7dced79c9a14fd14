/*
 * Which credit is used first. NaoInformado = 0 is the default.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    public enum PrioridadeUsoCreditoEnum
    {
        NaoInformado = 0,
        PriorizarCreditoAtual = 1,
        PriorizarCreditoAnterior = 2
    }
}
