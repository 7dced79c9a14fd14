/*
 * Integer codes passed to IDimeStore.ObterCreditosAutorizacaoEspeciais. The values are 1, 14 and
 * 16, so they are not consecutive.
 */
namespace GaldeZa.DI.DIME.Settings.Dominio
{
    public enum TipoCreditoAutorizacaoEspecial
    {
        CreditoTransferencia = 1,
        CreditoDCIP = 14,
        SubstituicaoTributaria = 16
    }
}
