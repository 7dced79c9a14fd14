/*
 * Binds the stored procedure sp308_FCont_I300_I350_I356 under the name FCont_I300_I350_I356,
 * nothing more.
 */
namespace GaldeZa.DI.FCont.Procedures
{
    public class sp308_FCont_I300_I350_I356 : TaxOneStoredProcedure
    {
        public sp308_FCont_I300_I350_I356() : base("FCont_I300_I350_I356", new string[] { "sp308_FCont_I300_I350_I356" })
        {

        }
    }
}
