/*
 * Holds an item code with a unit and its conversion factor.
 */
namespace GaldeZa.DI.SpedFiscal
{
    public class UnidadeConvertida
    {
        public string CodigoItem { get; set; }
        public string Unidade { get; set; }
        public decimal FatorConversao { get; set; }
    }
}
