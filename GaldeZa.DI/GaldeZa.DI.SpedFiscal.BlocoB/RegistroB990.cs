/*
 * Declares the closing record B990 of block B, passing the given record to the base closing type.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoB
{
    public class RegistroB990 : RegistroEncerramento
    {
        public RegistroB990(IRegistro registro) : base("B990", registro)
        {
        }
    }
}
