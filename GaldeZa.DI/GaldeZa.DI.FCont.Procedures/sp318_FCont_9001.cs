/*
 * Binds the stored procedure sp318_FCont_9001 under the name FCont_9001.
 */
namespace GaldeZa.DI.FCont.Procedures
{
    public class sp318_FCont_9001 : TaxOneStoredProcedure
    {
        public sp318_FCont_9001() : base("FCont_9001", new string[] { "sp318_FCont_9001" })
        {

        }
    }
}
