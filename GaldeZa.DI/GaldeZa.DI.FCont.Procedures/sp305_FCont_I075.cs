/*
 * Binds the stored procedure sp305_FCont_I075 under the name FCont_I075.
 */
namespace GaldeZa.DI.FCont.Procedures
{
    public class sp305_FCont_I075 : TaxOneStoredProcedure
    {
        public sp305_FCont_I075() : base("FCont_I075", new string[] { "sp305_FCont_I075" })
        {

        }
    }
}
