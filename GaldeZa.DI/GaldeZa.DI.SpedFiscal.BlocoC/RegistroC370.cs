/*
 * Writes one C370 line for each movement in the list it is given, sorted by the existing LineNum
 * and renumbered from 1. Each line takes the code, quantity and values from the movement and the
 * unit from the matching block K item in the fiscal store.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC370 : Registro, IRegistroMovimentoFilho
    {
        private readonly IFiscalStore _fiscalStore;

        private readonly Numerico _numItem = new Numerico("NUM_ITEM", 3, true, false, 0);
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60, false, false, null);
        private readonly Numerico _qtde = new Numerico("QTD", 1, true, false, 5);
        private readonly Alpha _unidade = new Alpha("UNID", 6, false, false, null);
        private readonly Numerico _valorTotalIem = new Numerico("VL_ITEM", 18, false, false, 2);
        private readonly Numerico _valorTotalDesc = new Numerico("VL_DESC", 18, false, false, 2);

        public RegistroC370(IFiscalStore fiscalStore) : base("C370")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_numItem);
            AddField(_codItem);
            AddField(_qtde);
            AddField(_unidade);
            AddField(_valorTotalIem);
            AddField(_valorTotalDesc);
        }

        /// <summary>
        /// Writes nothing; C370 lines come only from the overload that takes the movement list.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var lineNum = 1;
            // Sorting by LineNum and then overwriting it renumbers the caller's movements: LineNum
            // 5, 2, 9 become 1, 2, 3 in that order, and the objects keep the new numbers after
            // this call.
            foreach (var c370 in movimentos.OrderBy(c => c.LineNum))
            {
                c370.LineNum = lineNum;
                // SingleOrDefault throws if two block K items share the code; with no match, a new
                // Item supplies the unit.
                var item = _fiscalStore.ItemsDoBlocoK.SingleOrDefault(c => c.Codigo == c370.Item) ?? new Item();

                _numItem.Value = c370.LineNum;
                _codItem.Value = c370.Item;
                _qtde.Value = c370.Qtd;
                _unidade.Value = item.Unidade;
                _valorTotalIem.Value = c370.ValorMercadoria;
                _valorTotalDesc.Value = c370.DescontoTotalLinha;
                AppendLine(stringBuilder);
                lineNum++;
            }
        }
    }
}
