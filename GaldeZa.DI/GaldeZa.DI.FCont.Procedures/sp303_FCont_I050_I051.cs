/*
 * Binds the stored procedure sp303_FCont_I050_I051 under the name FCont_I050_I051.
 */
namespace GaldeZa.DI.FCont.Procedures
{
    public class sp303_FCont_I050_I051 : TaxOneStoredProcedure
    {
        public sp303_FCont_I050_I051() : base("FCont_I050_I051", new string[] { "sp303_FCont_I050_I051" })
        {

        }
    }
}
