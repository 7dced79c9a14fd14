/*
 * Binds the stored procedure sp315_FCont_M025 under the name FCont_M025.
 */
namespace GaldeZa.DI.FCont.Procedures
{
    public class sp315_FCont_M025 : TaxOneStoredProcedure
    {
        public sp315_FCont_M025() : base("FCont_M025", new string[] { "sp315_FCont_M025" })
        {

        }
    }
}
