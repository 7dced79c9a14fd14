/*
 * Binds the stored procedure sp306_FCont_I150_I155_I156 under the name FCont_I150_I155_I156,
 * nothing more.
 */
namespace GaldeZa.DI.FCont.Procedures
{
    public class sp306_FCont_I150_I155_I156 : TaxOneStoredProcedure
    {
        public sp306_FCont_I150_I155_I156() : base("FCont_I150_I155_I156", new string[] { "sp306_FCont_I150_I155_I156" })
        {

        }
    }
}
