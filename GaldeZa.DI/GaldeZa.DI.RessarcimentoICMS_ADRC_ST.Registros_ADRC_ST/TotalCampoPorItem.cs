/*
 * Pairs an item code with one accumulated decimal total for it.
 */
namespace GaldeZa.DI.RessarcimentoICMS_ADRC_ST.Registros_ADRC_ST
{
    public class TotalCampoPorItem
    {
        public string CodigoItem { get; set; }
        public decimal TotalCampo { get; set; }
    }
}
