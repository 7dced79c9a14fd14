/*
 * Declares closing record C990, passing the given registro to the base.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC990 : RegistroEncerramento
    {
        public RegistroC990(IRegistro registro) : base("C990", registro) { }
    }
}
