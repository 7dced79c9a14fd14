/*
 * Builds the H005 inventory-totals record from the fiscal store. It writes one line for the main
 * inventory and, when present, a second line for the additional inventory. Both lines reuse the
 * same three field objects, which AppendInventario fills just before writing. The items and, if
 * loaded, the H010 price list are then passed to the child records. The stock total sums item
 * values per item, property code and participant, and can replace a group's value with its list
 * price.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoH
{
    public class RegistroH005 : Registro
    {
        /// <summary>
        /// Supplies both inventories, their items, the H010 price list and the entity setting that
        /// turns list-price valuation on.
        /// </summary>
        private readonly IFiscalStore _fiscalStore;
        /// <summary>
        /// These fields hold one line's values and are overwritten for each inventory written; they
        /// are registered once, in the constructor.
        /// </summary>
        private readonly Campos.NumericoData _dataInventario = new Campos.NumericoData("DT_INV", true);
        private readonly Campos.Numerico _valorTotalEstoque = new Campos.Numerico("VL_INV", 18);
        private readonly Campos.NumericoCodigoIdentificacao _motivoInventario = new Campos.NumericoCodigoIdentificacao("MOTIV_INV", 2, true);

        public RegistroH005(IFiscalStore fiscalStore) : base("H005")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }
        private void AddFields()
        {
            AddField(_dataInventario);
            AddField(_valorTotalEstoque);
            AddField(_motivoInventario);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var inventario = _fiscalStore.Inventario;
            var inventarioItens = _fiscalStore.InventarioItens;
            
            // With no main inventory nothing is written, not even the additional one.
            if (inventario.IsEmpty()) return;
            
            // Loaded once and shared by both inventories, for their totals and their child
            // records.
            var precosListaH010 = _fiscalStore.LoadPrecosListaH010();

            AppendInventario(stringBuilder, inventario, inventarioItens, precosListaH010);

            var inventarioAdicional = _fiscalStore.InventarioAdicional;
            var inventarioAdicionalItens = _fiscalStore.InventarioAdicionalItens;

            if (inventarioAdicional.IsEmpty()) return;

            AppendInventario(stringBuilder, inventarioAdicional, inventarioAdicionalItens, precosListaH010);
        }

        private void AppendInventario(
            IStringBuilder stringBuilder, 
            IEnumerable<InventarioFiscal> inventario, 
            IEnumerable<InventarioFiscalItem> inventarioItens,
            Dictionary<string, decimal> precosListaH010)
        {
            // A null item list is treated as empty, which gives a total of zero.
            var itens = inventarioItens ?? Enumerable.Empty<InventarioFiscalItem>();

            // Date and motive each take the largest value across the inventory's rows.
            _dataInventario.Value = inventario.Max(c => c.DataInventario);

            _valorTotalEstoque.Value = ObterValorTotalEstoque(itens, precosListaH010);

            _motivoInventario.Value = inventario.Max(c => c.MotivoId);

            // The line is written from the current field values, so all three must be set before
            // this call.
            AppendLine(stringBuilder);

            AppendFilhos(stringBuilder, ObterParametrosFilhos(itens, precosListaH010));
        }

        private object[] ObterParametrosFilhos(
            IEnumerable<InventarioFiscalItem> itens, 
            Dictionary<string, decimal> precosListaH010)
        {
            // Each item becomes its own child parameter, and the price dictionary, when present,
            // is added as the last one.
            var parametros = itens.Cast<object>();
            if (precosListaH010 != null)
                parametros = parametros.Concat(new object[] { precosListaH010 });
            return parametros.ToArray();
        }

        private decimal ObterValorTotalEstoque(
            IEnumerable<InventarioFiscalItem> inventarioItens, 
            Dictionary<string, decimal> precosListaH010)
        {
            var itens = inventarioItens ?? Enumerable.Empty<InventarioFiscalItem>();
            
            // Without list-price valuation, items A qty 3 value 30 and A qty -3 value -30 under
            // one key net to zero quantity and add nothing, while a group with net quantity 5 adds
            // its summed value.
            if (!_fiscalStore.Entidade.ConsiderarListaPrecoH010)
                return itens.GroupBy(c => new { c.Item, c.CodPropriedade, c.Participante }).Where(g => g.Sum(c => c.Qtd) > 0).Sum(g => g.Sum(c => c.VlTotal));
                      
            return itens
                .OrderBy(x => x.Item)
                    .ThenByDescending(x => x.Qtd)
                .GroupBy(c => new { c.Item, c.CodPropriedade, c.Participante })
                .Where(g => g.Sum(c => c.Qtd) > 0)
                .Sum(grupo =>
                {
                    var valorInventario = grupo.Sum(c => c.VlTotal);
                    return ObterValorComListaPrecoH010(grupo.Key.Item, valorInventario, precosListaH010);
                });
        }

        private decimal ObterValorComListaPrecoH010(
            string itemCode, 
            decimal valorInventario, 
            Dictionary<string, decimal> precosListaH010)
        {
            // A price found for the item code replaces the group's summed value; otherwise the
            // summed value is kept.
            if (precosListaH010 != null && precosListaH010.TryGetValue(itemCode, out decimal preco))
                return preco;
            
            return valorInventario;
        }
    }
}
