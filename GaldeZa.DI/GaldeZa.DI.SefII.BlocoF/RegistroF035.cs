/*
 * Writes one F035 line per document model among the movements passed in. The group's first
 * movement, in list order, supplies the series, sub-series, release date, NUM_DOC and observation
 * code, while the number range and the count from SomenteCancelados are taken over the whole
 * group.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoF
{
    public class RegistroF035 : Registro, IRegistroMovimentoFilho
    {
        private readonly Alpha _codModeloDocFiscal = new Alpha("COD_MOD", 2, false, false);
        private readonly Alpha _serie = new Alpha("SER", 3, false, false);
        private readonly Alpha _subSerie = new Alpha("SER", 2, false, false);
        private readonly NumericoData _dataLiberacao = new NumericoData("DT_LIB", true);
        private readonly Numerico _numDocGrafica = new Numerico("NUM_DOC", 1, true, false, 0);
        private readonly Numerico _numPrimeiroDocLiberado = new Numerico("NUM_DOC_INI", 1, true, false, 0);
        private readonly Numerico _numUltimoDocLiberado = new Numerico("NUM_DOC_FIN", 1, true, false, 0);
        private readonly Numerico _qtdeDocsCancelados = new Numerico("QTD_DEV", 1, true, false, 0);
        private readonly Alpha _codInfObs = new Alpha("COD_INF_OBS", 9, false, false);

        public RegistroF035() : base("F035")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codModeloDocFiscal);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_dataLiberacao);
            AddField(_numDocGrafica);
            AddField(_numPrimeiroDocLiberado);
            AddField(_numUltimoDocLiberado);
            AddField(_qtdeDocsCancelados);
            AddField(_codInfObs);
        }

        /// <summary>
        /// Writes nothing; the lines come from the list overload.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Grouping is by Model only, so movements with different series share one line and
            // only the first movement's series is reported.
            foreach (var group in movimentos.GroupBy(c => new { c.Model }))
            {
                var movimento = group.First();
                _codModeloDocFiscal.Value = group.Key.Model;
                _serie.Value = movimento.SeriesStr;
                _subSerie.Value = movimento.SubStr;
                _dataLiberacao.Value = movimento.DocDoc;
                _numDocGrafica.Value = movimento.Serial;
                // Example: serials 10, 12 and 15 under one model give NUM_DOC_INI 10 and
                // NUM_DOC_FIN 15; if the first listed movement is 12, NUM_DOC is 12.
                _numPrimeiroDocLiberado.Value = group.Min(c => c.Serial);
                _numUltimoDocLiberado.Value = group.Max(c => c.Serial);
                // QTD_DEV is the count that SomenteCancelados returns for the group.
                _qtdeDocsCancelados.Value = group.SomenteCancelados().Count();
                _codInfObs.Value = movimento.Oberservacao;

                AppendLine(stringBuilder);
            }
        }
    }
}
