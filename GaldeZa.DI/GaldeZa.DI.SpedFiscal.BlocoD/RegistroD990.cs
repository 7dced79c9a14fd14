/*
 * Closing record D990, built from its code and the supplied IRegistro passed to
 * RegistroEncerramento.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD990 : RegistroEncerramento
    {
        public RegistroD990(IRegistro registroCount)
            : base("D990", registroCount)
        {

        }
    }
}
