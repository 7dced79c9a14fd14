/*
 * Binds the stored procedure sp311_FCont_J930 under the name FCont_J930.
 */
namespace GaldeZa.DI.FCont.Procedures
{
    public class sp311_FCont_J930 : TaxOneStoredProcedure
    {
        public sp311_FCont_J930() : base("FCont_J930", new string[] { "sp311_FCont_J930" })
        {

        }
    }
}
