/*
 * Writes one C172 line for each service item in the given movement list, carrying that item's own
 * ISSQN base, rate and amount.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    /// <summary>
    /// Cálculo do ISSQN.
    /// </summary>
    public class RegistroC172 : Registro, IRegistroMovimentoFilho
    {
        #region Fields
        private readonly Numerico _valorBaseIssqn = new Numerico("VL_BC_ISSQN", 18, false, false, 2);
        private readonly Numerico _aliqIssqn = new Numerico("ALIQ_ISSQN", 6, false, false, 2);
        private readonly Numerico _valorIssqn = new Numerico("VL_ISSQN", 18, false, false, 2);
        #endregion

        #region Constructor
        public RegistroC172()
            : base("C172")
        {
            // The fields are registered once here and reused for every line; Append only changes
            // their values.
            AddFields();
        }
        #endregion

        private void AddFields()
        {
            AddField(_valorBaseIssqn);
            AddField(_aliqIssqn);
            AddField(_valorIssqn);
        }

        /// <summary>Uma linha por item de serviço do documento, com o ISSQN do item.</summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Non-service items are skipped, so a document without service items writes no C172
            // line. Unlike C130, the values are per item, not summed per document.
            foreach (var movimento in movimentos.Where(c => c.ItemServico))
            {
                _valorBaseIssqn.Value = movimento.ValorBaseIss;
                _aliqIssqn.Value = movimento.AliqIss;
                _valorIssqn.Value = movimento.ValorIss;

                AppendLine(stringBuilder);
            }
        }
    }
}
