/*
 * Writes at most one fuel-code line per item, when the store's product table holds an entry whose
 * Code equals the item's CodCombAnp. The general Append writes nothing.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Utils;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    public class Registro0206 : Registro, IRegistroItem
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codCombustivel = new Alpha("COD_COMB", 255, false, false);

        public Registro0206(IFiscalStore fiscalStore) : base("0206")
        {
            _fiscalStore = fiscalStore;
            AddField<Alpha>(_codCombustivel);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento, Item item)
        {
            var values = _fiscalStore.CodigoProdutoTabelaAnps
            .Where(c => c.Code == item.CodCombAnp).ToList();

            // Only the first match is used. The value written is the table's Code, which equals
            // the item's CodCombAnp by the filter.
            var field = values.FirstOrDefault();
            if (field == null)
            {
                return;
            }
            _codCombustivel.Value = field.Code;
            AppendLine(stringBuilder);
        }
    }
}
