/*
 * Binds the stored procedure sp313_FCont_M001 under the name FCont_M001.
 */
namespace GaldeZa.DI.FCont.Procedures
{
    public class sp313_FCont_M001 : TaxOneStoredProcedure
    {
        public sp313_FCont_M001() : base("FCont_M001", new string[] { "sp313_FCont_M001" })
        {

        }
    }
}
