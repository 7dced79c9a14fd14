/*
 * Writes one H050 line per item type found in the inventory, totalling VlTotal over the inventory
 * rows whose Item code matches a Codigo in the store's Items.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal;

namespace GaldeZa.DI.SefII.BlocoH
{
    public class RegistroH050 : Registro, IRegistroFilhoInventario
    {
        private readonly IStoreSef _storeSef;
        private readonly Numerico _indicadorItem = new Numerico("IND_ITEM", 1, true, false, 0);
        private readonly Numerico _valorSubtotalItem = new Numerico("VL_SUB_ITEM", 1, false, false, 2);

        public RegistroH050(IStoreSef storeSef)
            : base("H050")
        {
            _storeSef = storeSef;
            AddField();
        }

        private void AddField()
        {
            AddField(_indicadorItem);
            AddField(_valorSubtotalItem);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<InventarioFiscalItem> inventarios)
        {
            // This is an inner join: rows with no matching store item are left out, and a code
            // listed twice in Items counts its row twice.
            foreach (var groupTipoItem in inventarios.Join(_storeSef.Items, inventatio => inventatio.Item, item => item.Codigo, (inventatio, item) => new { item.TipoItem, inventatio.VlTotal })
                                                     .GroupBy(c => c.TipoItem))
            {
                _indicadorItem.Value = groupTipoItem.Key;
                // Example: type 0 rows of 100 and 50 and a type 1 row of 30 give one line for type
                // 0 with 150 and one for type 1 with 30.
                _valorSubtotalItem.Value = groupTipoItem.Sum(c => c.VlTotal);

                AppendLine(stringBuilder);
            }
        }
    }
}
