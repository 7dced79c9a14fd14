/*
 * Binds the stored procedure Sp_ECD_BlI_157 to the base class and declares no parameter fields of
 * its own.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script.SpedContabil
{
    public class sp0111_ECD_BlI_157 : TaxOneStoredProcedure
    {
        public sp0111_ECD_BlI_157() : base("Sp_ECD_BlI_157", "sp0111_ECD_BlI_157")
        {
        }
    }
}
