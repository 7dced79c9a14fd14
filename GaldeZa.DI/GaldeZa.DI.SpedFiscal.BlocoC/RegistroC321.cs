/*
 * Writes C321 lines for a set of movements handed down by a parent record, one line per item,
 * unit, ICMS CST and CFOP. Quantity and money values are summed over each group. The unit that is
 * written comes from the item registry in the fiscal store, not from the grouped UnitMsr.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC321 : Registro, IRegistroMovimentoFilho
    {
        private readonly IFiscalStore _fiscalStore;

        private readonly Campos.Alpha _codItem = new Campos.Alpha("COD_ITEM", 60, false);
        private readonly Campos.Numerico _qtde = new Campos.Numerico("QTD", 1, true, false, 3);
        private readonly Campos.Alpha _unidade = new Campos.Alpha("UNID", 6, false);
        private readonly Campos.Numerico _valorItem = new Campos.Numerico("VL_ITEM", 18, false, false, 2);
        private readonly Campos.Numerico _valorDesconto = new Campos.Numerico("VL_DESC", 18, false, false, 2);
        private readonly Campos.Numerico _valorBaseIcms = new Campos.Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Campos.Numerico _valorIcms = new Campos.Numerico("VL_ICMS", 18, false, false, 2);
        private readonly Campos.Numerico _valorPis = new Campos.Numerico("VL_PIS", 18, false, false, 2);
        private readonly Campos.Numerico _valorCofins = new Campos.Numerico("VL_COFINS", 18, false, false, 2);

        public RegistroC321(IFiscalStore fiscalStore) : base("C321")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_codItem);
            AddField(_qtde);
            AddField(_unidade);
            AddField(_valorItem);
            AddField(_valorDesconto);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorPis);
            AddField(_valorCofins);
        }

        /// <summary>
        /// There is no profile check here, so it runs for whatever movements the caller passes, and
        /// an empty list writes nothing.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            foreach (var movimentoC321 in movimentos
                .GroupBy(c => new { c.Item, c.UnitMsr, c.CstIcms, c.Cfop }))
            {
                // SingleOrDefault throws if two registry items share the code. A missing item
                // falls back to a new Item, so UNID takes that object's default Unidade.
                var itemMovimento = _fiscalStore.ItemsDoBlocoK.SingleOrDefault(c => c.Codigo == movimentoC321.Key.Item) ?? new Item();

                _codItem.Value = movimentoC321.Key.Item;
                // Example: movements of one item with Qtd 2 and 3.5 give QTD 5.5.
                _qtde.Value = movimentoC321.Sum(c => c.Qtd);
                // Groups that differ only by UnitMsr get the same UNID here, because the value
                // depends on the item code alone.
                _unidade.Value = itemMovimento.Unidade;
                _valorItem.Value = movimentoC321.Sum(c => c.ValorMercadoria);
                _valorDesconto.Value = movimentoC321.Sum(c => c.DescontoTotalLinha);
                _valorBaseIcms.Value = movimentoC321.Sum(c => c.BaseIcms);
                _valorIcms.Value = movimentoC321.Sum(c => c.ValorIcms);
                _valorPis.Value = movimentoC321.Sum(c => c.ValorPis);
                _valorCofins.Value = movimentoC321.Sum(c => c.ValorCofins);

                AppendLine(stringBuilder);
            }
        }
    }
}
