/*
 * Writes one E100 line holding the store's period start and end dates, then writes its child
 * records.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    public class RegistroE100 : Registro
    {
        private readonly NumericoData _dataInicial = new NumericoData("DT_INI");
        private readonly NumericoData _dataFinal = new NumericoData("DT_FIN");
        private readonly IFiscalStore _fiscalStore;

        public RegistroE100(IFiscalStore fiscalStore) : base("E100")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_dataInicial);
            AddField(_dataFinal);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The dates are read from the store on each Append, not at construction, so the line
            // reflects the store's state when output is generated.
            _dataInicial.Value = _fiscalStore.DataInicio;
            _dataFinal.Value = _fiscalStore.DataFinal;
            AppendLine(stringBuilder);
            // Children are written after the E100 line, so the E110 subtree follows it in the
            // output.
            Registros.Append(stringBuilder);
        }
    }
}
