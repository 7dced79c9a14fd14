/*
 * Passes the name ValidateCnpjNumber and a one-item array holding sp0503_ValidateCnpjNumber to the
 * GaldeZaStoredProcedure base constructor.
 */
namespace GaldeZa.DI.TransNotificationValidation
{
    public class sp0503_ValidateCnpjNumber : GaldeZaStoredProcedure
    {
        public sp0503_ValidateCnpjNumber() : base("ValidateCnpjNumber", new[] { "sp0503_ValidateCnpjNumber" })
        {
        }
    }
}
