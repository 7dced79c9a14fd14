/*
 * Binds the stored procedure sp310_FCont_J001 under the name FCont_J001.
 */
namespace GaldeZa.DI.FCont.Procedures
{
    public class sp310_FCont_J001 : TaxOneStoredProcedure
    {
        public sp310_FCont_J001() : base("FCont_J001", new string[] { "sp310_FCont_J001" })
        {

        }
    }
}
