/*
 * Pairs an Item object with an item code string, and holds no logic.
 */
using Obberel.DI.B1.Itens;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.Cat52
{
    public class CatalogoItem
    {
        public Item Item { get; set; }

        public string ItemCode { get; set; }
    }
}
