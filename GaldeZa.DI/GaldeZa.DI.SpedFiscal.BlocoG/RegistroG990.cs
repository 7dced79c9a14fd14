/*
 * Declares the G990 closing record of block G, giving the counting record to its base.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.BlocoG
{
    public class RegistroG990 : RegistroEncerramento
    {
        public RegistroG990(IRegistro registroCount)
            : base("G990", registroCount)
        {
        }
    }
}
