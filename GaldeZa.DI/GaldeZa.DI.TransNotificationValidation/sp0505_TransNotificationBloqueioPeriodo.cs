/*
 * Passes the name TransNotificationBloqueioPeriodo and a one-item array holding
 * sp0505_TransNotificationBloqueioPeriodo to the GaldeZaStoredProcedure base constructor. It takes
 * no other setup.
 */
namespace GaldeZa.DI.TransNotificationValidation
{
    public class sp0505_TransNotificationBloqueioPeriodo : GaldeZaStoredProcedure
    {
        public sp0505_TransNotificationBloqueioPeriodo() : base("TransNotificationBloqueioPeriodo", new[] { "sp0505_TransNotificationBloqueioPeriodo" })
        {
        }
    }
}
