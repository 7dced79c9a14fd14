/*
 * Binds the stored procedure sp307_FCont_I200_I250_I256 under the name FCont_I200_I250_I256,
 * nothing more.
 */
namespace GaldeZa.DI.FCont.Procedures
{
    public class sp307_FCont_I200_I250_I256 : TaxOneStoredProcedure
    {
        public sp307_FCont_I200_I250_I256() : base("FCont_I200_I250_I256", new string[] { "sp307_FCont_I200_I250_I256" })
        {

        }
    }
}
