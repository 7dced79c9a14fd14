/*
 * Binds the stored procedure sp301_FCont_0000 under the name FCont_0000.
 */
namespace GaldeZa.DI.FCont.Procedures
{
    public class sp301_FCont_0000 : TaxOneStoredProcedure
    {
        public sp301_FCont_0000() : base("FCont_0000", new string[] { "sp301_FCont_0000" })
        {

        }
    }
}
