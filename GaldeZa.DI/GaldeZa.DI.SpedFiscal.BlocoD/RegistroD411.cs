/*
 * Writes D411 lines from a movement list. It takes only cancelled movements and writes one line
 * per distinct Serial, storing that serial in the NUM_DOC_CANC field.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD411 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _qtdeCancelados = new Numerico("NUM_DOC_CANC", 1, true, false, 0);

        public RegistroD411() : base("D411")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_qtdeCancelados);
        }

        /// <summary>Uma linha por documento cancelado do resumo diário (D410).</summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Example: cancelled movements with serials 10, 10 and 12 give two lines, one for 10
            // and one for 12. A list with no cancelled movement writes nothing.
            foreach (var serial in movimentos.Where(c => c.Cancelado).Select(c => c.Serial).Distinct())
            {
                _qtdeCancelados.Value = serial;

                AppendLine(stringBuilder);
            }
        }
    }
}
