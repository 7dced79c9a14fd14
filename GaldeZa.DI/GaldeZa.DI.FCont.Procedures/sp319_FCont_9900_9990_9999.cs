/*
 * Binds the stored procedure sp319_FCont_9900_9990_9999 under the name FCont_9900_9990_9999,
 * nothing more.
 */
namespace GaldeZa.DI.FCont.Procedures
{
    public class sp319_FCont_9900_9990_9999 : TaxOneStoredProcedure
    {
        public sp319_FCont_9900_9990_9999() : base("FCont_9900_9990_9999", new string[] { "sp319_FCont_9900_9990_9999" })
        {

        }
    }
}
