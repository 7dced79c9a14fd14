/*
 * Binds the stored procedure sp309_FCont_I990 under the name FCont_I990.
 */
namespace GaldeZa.DI.FCont.Procedures
{
    public class sp309_FCont_I990 : TaxOneStoredProcedure
    {
        public sp309_FCont_I990() : base("FCont_I990", new string[] { "sp309_FCont_I990" })
        {

        }
    }
}
