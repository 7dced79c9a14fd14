/*
 * Writes one C601 line for each distinct Serial among the movements flagged Cancelado, setting the
 * single field before each AppendLine.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC601 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _numDocFiscalCancel = new Numerico("NUM_DOC_CANC", 9, false, false, 0);

        public RegistroC601()
            : base("C601")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numDocFiscalCancel);
        }

        /// <summary>Uma linha por documento cancelado da consolidação (C600).</summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Any cancelled row qualifies, so a document that C600 does not count as cancelled,
            // because only some of its rows are, can still appear here. Distinct keeps a repeated
            // serial to one line.
            foreach (var serial in movimentos.Where(c => c.Cancelado).Select(c => c.Serial).Distinct())
            {
                _numDocFiscalCancel.Value = serial;

                AppendLine(stringBuilder);
            }
        }
    }
}
