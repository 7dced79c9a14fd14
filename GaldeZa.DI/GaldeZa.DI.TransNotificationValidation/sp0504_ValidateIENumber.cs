/*
 * Wraps a stored procedure by passing its two names to GaldeZaStoredProcedure.
 */
namespace GaldeZa.DI.TransNotificationValidation
{
    public class sp0504_ValidateIENumber : GaldeZaStoredProcedure
    {
        public sp0504_ValidateIENumber() : base("ValidateIENumber", "sp0504_ValidateIENumber")
        {
        }
    }

}
