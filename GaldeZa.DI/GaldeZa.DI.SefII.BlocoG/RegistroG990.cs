/*
 * Defines the G990 closing record, handing its code and registro to RegistroEncerramento.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.BlocoG
{
 
    public class RegistroG990 : RegistroEncerramento
    {
        public RegistroG990(IRegistro registro) : base("G990",registro)
        {

        }
    }
}
