/*
 * Binds the stored procedure sp317_FCont_M990 under the name FCont_M990.
 */
namespace GaldeZa.DI.FCont.Procedures
{
    public class sp317_FCont_M990 : TaxOneStoredProcedure
    {
        public sp317_FCont_M990() : base("FCont_M990", new string[] { "sp317_FCont_M990" })
        {

        }
    }
}
