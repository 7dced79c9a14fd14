/*
 * Binds the stored procedure sp314_FCont_M020 under the name FCont_M020.
 */
namespace GaldeZa.DI.FCont.Procedures
{
    public class sp314_FCont_M020 : TaxOneStoredProcedure
    {
        public sp314_FCont_M020() : base("FCont_M020", new string[] { "sp314_FCont_M020" })
        {

        }
    }
}
