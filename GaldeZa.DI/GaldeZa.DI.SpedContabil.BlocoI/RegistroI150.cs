/*
 * Writes one I150 line per accounting period in the store with its start and end dates, and after
 * each line hands the period to the child I155 registered in the constructor. The child reads that
 * period as its first key. Because AppendLine runs before AppendFilhos in each iteration, the
 * period line comes before that period's account balance lines.
 */
using GaldeZa.DI.Sped;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI150 : Registro
    {
        private readonly IContabilStore _contabilStore;

        private readonly Campos.NumericoData DT_INI = new Campos.NumericoData("DT_INI", true);
        private readonly Campos.NumericoData DT_FIN = new Campos.NumericoData("DT_FIN", true);

        public RegistroI150(IContabilStore contabilStore): base("I150")
        {
            _contabilStore = contabilStore;
            AddRecords();
            AddFields();
        }

        private void AddRecords()
        {
            AddRecord(new RegistroI155(_contabilStore));
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var p in _contabilStore.PeriodosContabeis)
            {
                DT_INI.Value = p.DataInicial;
                DT_FIN.Value = p.DataFinal;
                AppendLine(stringBuilder);
                AppendFilhos(stringBuilder, p);
            }
        }

        private void AddFields()
        {
            AddField(DT_INI);
            AddField(DT_FIN);
        }
    }
}
