/*
 * Wraps Sp_SFD_Bl0_0150. Declared without an access modifier, the class is internal to its
 * assembly.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script.SpedFiscal
{
    class sp0036_SFD_Bl0_0150 : TaxOneStoredProcedure
    {
        public sp0036_SFD_Bl0_0150() : base("Sp_SFD_Bl0_0150", "sp0036_SFD_Bl0_0150")
        {
        }
    }
}
