/*
 * Writes one K250 line per date and item of the period's IndTerItensProduzidos, summing the
 * produced quantity, and after each line passes that group's source rows to every child record.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.BlocoKImport;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK250: Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly List<IRegistroFilho> _registrosFilhos;
        private readonly NumericoData _dtProd = new NumericoData("DT_PROD", true);
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60, false);
        private readonly GaldeZa.DI.Sped.Campos.Numerico _qtd = new GaldeZa.DI.Sped.Campos.Numerico("QTD", 18, true, false, 3);

        public RegistroK250(IFiscalStore fiscalStore, List<IRegistroFilho> registrosFilhos) : base("K250")
        {
            _fiscalStore = fiscalStore;
            _registrosFilhos = registrosFilhos;
            registrosFilhos.ForEach(c => Registros.Add((IRegistro)c));
            AddFields();
        }

        private void AddFields()
        {
            AddField(_dtProd);
            AddField(_codItem);
            AddField(_qtd);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Example: rows for the same date and item with 10 and 5 produced give one line with
            // QTD 15, and the children then receive both rows.
            foreach (var item in _fiscalStore.BlocoKPeriodo.IndTerItensProduzidos.GroupBy(g => new { g.DataProducao, g.CodigoItem }))
            {
                _dtProd.Value = item.Key.DataProducao;
                _codItem.Value = item.Key.CodigoItem;
                _qtd.Value = item.Sum(c => c.QuantidadeProduzida);
                AppendLine(stringBuilder);

                foreach (IRegistroFilho registroFilho in _registrosFilhos)
                {
                    // The group is itself the sequence of its rows, so children see the ungrouped
                    // entries, not the summed value.
                    registroFilho.Append(stringBuilder, item);
                }
            }
        }
    }
}
