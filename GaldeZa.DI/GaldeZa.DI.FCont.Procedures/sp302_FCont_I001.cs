/*
 * Binds the stored procedure sp302_FCont_I001 under the name FCont_I001.
 */
namespace GaldeZa.DI.FCont.Procedures
{
    public class sp302_FCont_I001 : TaxOneStoredProcedure
    {
        public sp302_FCont_I001() : base("FCont_I001", new string[] { "sp302_FCont_I001" })
        {

        }
    }
}
