/*
 * Binds the stored procedure sp316_FCont_M030 under the name FCont_M030.
 */
namespace GaldeZa.DI.FCont.Procedures
{
    public class sp316_FCont_M030 : TaxOneStoredProcedure
    {
        public sp316_FCont_M030() : base("FCont_M030", new string[] { "sp316_FCont_M030" })
        {

        }
    }
}
