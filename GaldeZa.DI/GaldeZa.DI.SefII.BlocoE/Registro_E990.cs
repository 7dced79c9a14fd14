/*
 * Closing register of block E, built with code E990 and a given register.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE990 : RegistroEncerramento
    {
        public RegistroE990(IRegistro registro) : base("E990", registro)
        {
        }
    }
}
