/*
 * Closing record of block C, built entirely on the shared closing base.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SefII.BlocoC
{
    public class RegistroC990 : RegistroEncerramento
    {
        public RegistroC990(IRegistro registro) : base("C990", registro)
        {
        }
    }
}
