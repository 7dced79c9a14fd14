/*
 * Closing record for code 9990, linked to the given record, with Count fixed at 1.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.Bloco9
{
    public sealed class Registro9990 : RegistroEncerramento
    {
        public Registro9990(IRegistro registro) : base("9990", registro)
        {
            Count = 1;
        }
    }
}
