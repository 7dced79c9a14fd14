/*
 * Writes one K100 line carrying the reporting period's start and end dates, taken from the fiscal
 * store.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoK
{
    public class RegistroK100 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly NumericoData _dataInicial = new Sped.Campos.NumericoData("DT_INI", true);
        private readonly NumericoData _dataFinal = new Sped.Campos.NumericoData("DT_FIN", true);

        public RegistroK100(IFiscalStore fiscalStore) : base("K100")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_dataInicial);
            AddField(_dataFinal);
        }

        /// <summary>
        /// AppendLine reads the shared field objects, so both dates are copied from the store on
        /// each call, right before the line is written.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            _dataInicial.Value = _fiscalStore.DataInicio;
            _dataFinal.Value = _fiscalStore.DataFinal;
            AppendLine(stringBuilder);
        }
    }
}
