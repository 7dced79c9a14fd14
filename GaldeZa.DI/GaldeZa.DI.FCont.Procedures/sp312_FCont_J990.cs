/*
 * Binds the stored procedure sp312_FCont_J990 under the name FCont_J990.
 */
namespace GaldeZa.DI.FCont.Procedures
{
    public class sp312_FCont_J990 : TaxOneStoredProcedure
    {
        public sp312_FCont_J990() : base("FCont_J990", new string[] { "sp312_FCont_J990" })
        {

        }
    }
}
