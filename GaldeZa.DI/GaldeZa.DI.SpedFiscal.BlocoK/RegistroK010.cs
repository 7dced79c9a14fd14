/*
 * Writes the single K010 line of block K, whose one field carries the layout indicator read from
 * the fiscal store and converted to an integer.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.Misc;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK010 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _indicadortipolayout = new Alpha("IND_TP_LEIAUTE", length: 255, isMandatory: false);
        public RegistroK010(IFiscalStore fiscalStore) : base("K010")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_indicadortipolayout);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The value is read when Append runs, not in the constructor, so the store's current
            // enum value is the one written.
            _indicadortipolayout.Value = _fiscalStore.IndicadorLeiauteRegistroK010Enum.To<int>();

            AppendLine(stringBuilder);
        }


    }
}
