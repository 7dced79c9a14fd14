/*
 * Writes one F030 line for each distinct pair of Model and SeriesStr among the movements passed
 * in, with the number of that pair's movements that SomenteNaoCancelados keeps.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoF
{
    public class RegistroF030 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _indTipoDocumento = new Numerico("IND_DOC", 2, true, false, 0);
        private readonly Alpha _codModeloDocFiscal = new Alpha("COD_MOD", 2, false, false);
        private readonly Alpha _serie = new Alpha("SER", 3, false, false);
        private readonly Alpha _subSerie = new Alpha("SER", 2, false, false);
        private readonly Numerico _qtdeDocAutorizados = new Numerico("QTD_AUT", 1, false, false, 2);

        public RegistroF030() : base("F030")
        {
            AddField(_indTipoDocumento);
            AddField(_codModeloDocFiscal);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_qtdeDocAutorizados);
        }

        /// <summary>
        /// Writes nothing; the lines come from the list overload.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Example: three movements with Model 55 and series 1 plus one with Model 55 and
            // series 2 give two lines.
            foreach (var group in movimentos.GroupBy(c => new { c.Model, c.SeriesStr }))
            {
                // IND_DOC is fixed at 99 and the sub-series is left empty for each group.
                _indTipoDocumento.Value = 99;
                _codModeloDocFiscal.Value = group.Key.Model;
                _serie.Value = group.Key.SeriesStr;
                _subSerie.Value = string.Empty;
                _qtdeDocAutorizados.Value = group.SomenteNaoCancelados().Count();

                AppendLine(stringBuilder);
            }
        }
    }
}
