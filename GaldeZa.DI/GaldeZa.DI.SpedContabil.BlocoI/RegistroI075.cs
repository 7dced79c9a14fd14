/*
 * Writes the I075 standard-history lines. When the store's RegistroI075 flag is off nothing is
 * written; otherwise each entry returned by HistoricoPadraoComMovimento yields one line with its
 * code and description.
 */
using GaldeZa.DI.Sped;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI075 : Registro
    {
        private readonly IContabilStore _contabilStore;

        private readonly Campos.Alpha COD_HIST = new Campos.Alpha("COD_HIST", 255);
        private readonly Campos.Alpha DESCR_HIST = new Campos.Alpha("DESCR_HIST", 255);

        public RegistroI075(IContabilStore contabilStore) : base("I075")
        {
            _contabilStore = contabilStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(COD_HIST);
            AddField(DESCR_HIST);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if(!_contabilStore.RegistroI075)
            {
                return;
            }

            // The same two field objects are overwritten on each pass, so AppendLine must run
            // before the next entry replaces them; an empty sequence writes no line.
            foreach (var hp in _contabilStore.HistoricoPadraoComMovimento())
            {
                COD_HIST.Value = hp.CodigoHistorico;
                DESCR_HIST.Value = hp.DescricaoHistorico;
                AppendLine(stringBuilder);
            }
        }
    }
}
