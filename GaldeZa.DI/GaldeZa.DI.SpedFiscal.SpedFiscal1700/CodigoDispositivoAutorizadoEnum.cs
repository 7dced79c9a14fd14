/*
 * Six authorized-device codes numbered 0 to 5, so an unset value reads as FormularioDeSeguranca.
 */
#region


#endregion

namespace GaldeZa.DI.SpedFiscal.SpedFiscal1700
{
    public enum CodigoDispositivoAutorizadoEnum
    {
        FormularioDeSeguranca = 0,
        FSDA = 1,
        FormaularioDeSegurancaNfe = 2,
        FormularioContinuo = 3,
        Blocos = 4,
        JogosSoltos = 5
    }
}
