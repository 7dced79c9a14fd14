/*
 * Passes the name CountyRecordsInQuery and a one-item array holding sp0500_CountyRecordsInQuery to
 * the GaldeZaStoredProcedure base constructor.
 */
namespace GaldeZa.DI.TransNotificationValidation
{
    public class sp0500_CountyRecordsInQuery : GaldeZaStoredProcedure
    {
        public sp0500_CountyRecordsInQuery() : base("CountyRecordsInQuery", new[] { "sp0500_CountyRecordsInQuery" })
        {
        }
    }
}
