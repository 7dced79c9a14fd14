/*
 * Writes one I100 line per cost center that has movement in the store's reporting period, and only
 * when GerarCentroDeCusto is set. Append uses the entity's DimensaoId to pick which movement field
 * identifies the cost center. AppendCentroDeCusto then joins the store's cost centers to the
 * period's movements on that field and writes each distinct center once.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI100 : Registro
    {
        private readonly IContabilStore _contabilStore;

        private readonly Campos.NumericoData DT_ALT = new Campos.NumericoData("DT_ALT", true);
        private readonly Campos.Alpha COD_CCUS = new Campos.Alpha("COD_CCUS", 255);
        private readonly Campos.Alpha CCUS = new Campos.Alpha("CCUS", 255);

        public RegistroI100(IContabilStore contabilStore) : base("I100")
        {
            _contabilStore = contabilStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(DT_ALT);
            AddField(COD_CCUS);
            AddField(CCUS);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if(!_contabilStore.GerarCentroDeCusto)
            {
                return;
            }

            // Only dimensions 1 to 5 are mapped; any other DimensaoId writes nothing.
            switch (_contabilStore.Entidade.DimensaoId)
            {
                case 1:
                    AppendCentroDeCusto(stringBuilder, contabil => contabil.ProfitCode);
                    break;
                case 2:
                    AppendCentroDeCusto(stringBuilder, contabil => contabil.OcrdCode2);
                    break;
                case 3:
                    AppendCentroDeCusto(stringBuilder, contabil => contabil.OcrdCode3);
                    break;
                case 4:
                    AppendCentroDeCusto(stringBuilder, contabil => contabil.OcrdCode4);
                    break;
                case 5:
                    AppendCentroDeCusto(stringBuilder, contabil => contabil.OcrdCode5);
                    break;

            }
        }

        private void AppendCentroDeCusto(IStringBuilder stringBuilder, System.Func<MovimentoContabil, string> innerJoin)
        {
            // Keeps movements whose absolute debit plus absolute credit is above zero, so a row
            // with Debit 5 and Credit -5 stays, while one with both at zero is dropped.
            var mvtos = _contabilStore
                .MovimentosContabeisNoPeriodo(_contabilStore.DataInicial, _contabilStore.DataFinal)
                .Where(c => System.Math.Abs(c.Debit) + System.Math.Abs(c.Credit) > 0);

            // The inner join yields one cost center per matching movement, so a center with three
            // movements appears three times. Grouping on code, name and change date collapses
            // those copies into one line, and centers with no movement are left out.
            var centrosDeCusto =
                _contabilStore
                .CentrosDeCusto
                .Join(mvtos, x => x.Codigo, innerJoin, (custo, contabil) => custo)
                .GroupBy(x => new { x.Codigo, x.Nome, x.DataAlteracao });

            foreach (var centroDeCusto in centrosDeCusto)
            {
                // DT_ALT receives the period start date, not the center's DataAlteracao.
                DT_ALT.Value = _contabilStore.DataInicial;
                COD_CCUS.Value = centroDeCusto.Key.Codigo;
                CCUS.Value = centroDeCusto.Key.Nome;
                AppendLine(stringBuilder);
            }
        }
    }
}
