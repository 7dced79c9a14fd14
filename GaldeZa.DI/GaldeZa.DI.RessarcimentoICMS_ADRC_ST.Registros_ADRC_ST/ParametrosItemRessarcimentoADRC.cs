/*
 * Carries a single settable decimal rate, AliqFECOP, for one item.
 */
namespace GaldeZa.DI.RessarcimentoICMS_ADRC_ST.Registros_ADRC_ST
{
    public class ParametrosItemRessarcimentoADRC
    {
        public decimal AliqFECOP { get; set; }
    }
}
