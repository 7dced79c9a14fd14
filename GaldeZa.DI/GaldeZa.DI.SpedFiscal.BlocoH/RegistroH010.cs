/*
 * Writes one H010 line for each inventory group. The InventarioFiscalItem arguments are grouped by
 * item, ownership code and participant, and groups whose quantities sum to zero or less are
 * dropped. The group totals fill the shared field instances, a line is written, and the group's
 * items go to the child records. An optional Dictionary<string, decimal> among the arguments holds
 * list prices that can replace the group value. Because the fields are shared instance state, each
 * group overwrites the values of the group before it.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoH
{
    public class RegistroH010 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Campos.Alpha _codigoItem = new Campos.Alpha("COD_ITEM", 60, false);
        private readonly Campos.Alpha _unidade = new Campos.Alpha("UNID", 6, false);
        private readonly Campos.Numerico _qtde = new Campos.Numerico("QTD", 18, scale: 3);
        private readonly Campos.Numerico _valorUnitario = new Campos.Numerico("VL_UNIT", 18, scale: 6);
        private readonly Campos.Numerico _valorItem = new Campos.Numerico("VL_ITEM", 18);
        private readonly Campos.Alpha _indicadorPropriedade = new Campos.Alpha("IND_PROP", 1, false);
        private readonly Campos.Alpha _codigoParticipante = new Campos.Alpha("COD_PART", 60, false);
        private readonly Campos.Alpha _descricao = new Campos.Alpha("TXT_COMPL", 255, false);
        private readonly Campos.Alpha _codigoConta = new Campos.Alpha("COD_CTA", 255, false);
        private readonly Campos.Numerico _valorItemIr = new Campos.Numerico("VL_ITEM_IR", 18);
        
        public RegistroH010(IFiscalStore fiscalStore) : base("H010")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoItem);
            AddField(_unidade);
            AddField(_qtde);
            AddField(_valorUnitario);
            AddField(_valorItem);
            AddField(_indicadorPropriedade);
            AddField(_codigoParticipante);
            AddField(_descricao);
            AddField(_codigoConta);
            AddField(_valorItemIr);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The price list is picked out by type from the mixed arguments. When none is passed
            // it is null, and ObterValorItemH010 falls back to the inventory value.
            var precosListaH010 = chaveRegistroSuperior
                .OfType<Dictionary<string, decimal>>()
                .FirstOrDefault();

            // The sort runs before grouping and LINQ grouping keeps element order, so the entry
            // with the largest quantity comes first in each group and supplies COD_CTA below.
            // Dropping groups with non-positive totals also keeps the VL_UNIT division away from
            // zero.
            var inventarios = chaveRegistroSuperior
                .OfType<InventarioFiscalItem>()
                .OrderBy(x => x.Item)
                .ThenByDescending(x => x.Qtd)
                .GroupBy(c => new { c.Item, c.CodPropriedade, c.Participante}).Where(d=>d.Sum(c=>c.Qtd) > 0).ToList();
            foreach (var inventario in inventarios)
            {
                // An item matches on either Codigo or ItemCode. With no match a new empty Item is
                // used, so UNID takes that default.
                var item = _fiscalStore.ItemsDoBlocoK.FirstOrDefault(c => c.Codigo == inventario.Key.Item || c.ItemCode == inventario.Key.Item) ?? new Item();
                var valorInventario = inventario.Sum(c => c.VlTotal);
                _codigoItem.Value = inventario.Key.Item;
                _unidade.Value = item.Unidade;
                _qtde.Value = inventario.Sum(c => c.Qtd);
                var valorItem = ObterValorItemH010(inventario.Key.Item, valorInventario, precosListaH010);
                // VL_UNIT is the chosen value over the total quantity. For example, a value of 150
                // for 3 units gives 50.
                _valorUnitario.Value = valorItem / inventario.Sum(c => c.Qtd);
                _valorItem.Value = valorItem;
                // VL_ITEM_IR always carries the summed inventory value, even when VL_ITEM took a
                // list price.
                _valorItemIr.Value = valorInventario;
                // Ownership code "1" becomes "0", "2" becomes "1", and any other value, null
                // included, becomes "2".
                if (inventario.Key.CodPropriedade == "1") { _indicadorPropriedade.Value = "0"; }
                else {
                    _indicadorPropriedade.Value = inventario.Key.CodPropriedade == "2" ? "1" : "2";
                }
                _codigoParticipante.Value = inventario.Key.Participante;
                _descricao.Value = string.Empty;
                _codigoConta.Value = inventario.First().ContaContabil;

                AppendLine(stringBuilder);
                AppendFilhos(stringBuilder, inventario.ToArray());
            }
        }

        private decimal ObterValorItemH010(
            string itemCode, 
            decimal valorInventario, 
            Dictionary<string, decimal> precosListaH010)
        {
            // A list price is used only when the entity enables it and the dictionary holds the
            // item code. Otherwise the summed inventory value is returned.
            if (!_fiscalStore.Entidade.ConsiderarListaPrecoH010)
                return valorInventario;
            
            if (precosListaH010 != null && precosListaH010.TryGetValue(itemCode, out decimal preco))
                return preco;
            
            return valorInventario;
        }
    }
}
