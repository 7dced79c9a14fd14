/*
 * Writes one E200 line for each distinct UF found in the store's ResumoApuracaoIcmsSt, and each
 * line carries the period start and end dates from the store. After each line it calls
 * AppendFilhos with that UF, so child lines follow the state they belong to. RegistroE210.Append,
 * for one, filters by a UF string read from its first key.
 */
namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    using System.Linq;

    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;

    public class RegistroE200 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        
        private readonly Alpha _uf = new Alpha("UF", 2);
        private readonly NumericoData _dataInicial = new NumericoData("DT_INI", true);
        private readonly NumericoData _dataFinal = new NumericoData("DT_FIN", true);

        public RegistroE200(IFiscalStore fiscalStore)
            : base("E200")
        {
            this._fiscalStore = fiscalStore;
            this.AddFields();
        }

        private void AddFields()
        {
            this.AddField<Alpha>(this._uf);
            this.AddField<NumericoData>(this._dataInicial);
            this.AddField<NumericoData>(this._dataFinal);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Because the entries are grouped by UF, several summary entries for the same UF still
            // produce a single line.
            foreach (var resumo in _fiscalStore.ResumoApuracaoIcmsSt.GroupBy(c => c.UF))
            {
                this._uf.Value = resumo.Key;
                this._dataInicial.Value = this._fiscalStore.DataInicio;
                this._dataFinal.Value = this._fiscalStore.DataFinal;

                this.AppendLine(stringBuilder);

                AppendFilhos(stringBuilder, resumo.Key);
            }
        }

        private static readonly string[] ModelosRegistroC190 = new[] { "01", "1B", "04", "55" };
    }
}
