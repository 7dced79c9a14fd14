/*
 * Closing record E990 of block E, passing its counter registro to the base.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{

    public class RegistroE990 : RegistroEncerramento
    {
        public RegistroE990(IRegistro registroCount)
            : base("E990", registroCount)
        {

        }
    }
}
