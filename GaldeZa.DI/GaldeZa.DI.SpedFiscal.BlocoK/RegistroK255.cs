/*
 * Writes K255 lines for the inputs consumed to produce the item of a parent record. Append takes
 * the first entry of registros as the parent and selects IndTerItensProduzidos entries with the
 * same CodigoItem and DataProducao. It flattens their InsumosConsumidos and groups them by item
 * code and substituted-input code, and each group yields one line.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.SpedFiscal.BlocoKImport;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK255 : Registro, IRegistroFilho
    {
        private readonly IFiscalStore _fiscalStore;

        private readonly NumericoData _dtCons = new NumericoData("DT_CONS", true);

        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60);

        private readonly Numerico _qtd = new Numerico("QTD", 18, true, false, 3);

        private readonly Alpha _codInsSubst = new Alpha("COD_INS_SUBST", 60);

        public RegistroK255(IFiscalStore fiscalStore) : base("K255")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_dtCons);
            AddField(_codItem);
            AddField(_qtd);
            AddField(_codInsSubst);
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // The parent is read dynamically, so its CodigoItem and DataProducao are resolved at
            // run time. Only the first object is used.
            dynamic k250 = registros.FirstOrDefault();
            foreach (var i in _fiscalStore.BlocoKPeriodo.IndTerItensProduzidos.Where(c => c.CodigoItem == k250.CodigoItem && c.DataProducao == k250.DataProducao).SelectMany(d=>d.InsumosConsumidos).GroupBy(c => new {c.CodigoItem, c.CodigoInsumoSubstituido}))
            {
                // DT_CONS is the latest consumption date in the group and QTD the sum. For
                // example, consumptions of 2 and 3.5 on two days give QTD 5.5 with the later day.
                _dtCons.Value = i.Max(c => c.DataConsumo);
                _codItem.Value = i.Key.CodigoItem;
                _qtd.Value = i.Sum(c => c.QuantidadeConsumo);
                _codInsSubst.Value = i.Key.CodigoInsumoSubstituido;

                AppendLine(stringBuilder);
            }
        }
    }
}
