/*
 * Writes one D301 line per distinct serial among the cancelled movements that the parent register
 * passes in. For example, two cancelled movements with serial 7 produce a single line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD301 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _numerocancelado = new Numerico("NUM_DOC_CANC", 1, true, false, 0);

        public RegistroD301() : base("D301")
        {
        }

        /// <summary>
        /// Does nothing. Output comes from the list-based Append below.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // An empty or fully uncancelled list writes no lines.
            foreach (var canceladosPorSerie in movimentos.SomenteCancelados().GroupBy(c => new { c.Serial }))
            {
                _numerocancelado.Value = canceladosPorSerie.Key.Serial;
                AppendLine(stringBuilder);
            }
        }
    }
}
