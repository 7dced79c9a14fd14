/*
 * Passes the name ValidateCpfNumber and a one-item array holding sp0502_ValidateCpfNumber to the
 * GaldeZaStoredProcedure base constructor.
 */
namespace GaldeZa.DI.TransNotificationValidation
{
    public class sp0502_ValidateCpfNumber : GaldeZaStoredProcedure
    {
        public sp0502_ValidateCpfNumber() : base("ValidateCpfNumber", new[] { "sp0502_ValidateCpfNumber" })
        {
        }
    }
}
