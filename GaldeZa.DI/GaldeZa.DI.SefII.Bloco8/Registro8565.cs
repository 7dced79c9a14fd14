/*
 * Writes the 8565 adjustment lines from the store's AjusteApuracaoIcms collection, one per
 * distinct AjusteApuracao code, with the Valor amounts summed. The movimentos argument is not
 * used.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco8
{
    public class Registro8565 : Sped.Registro, IRegistroMovimentoFilho
    {
        private readonly IStoreSef _storeSef;
        private const string Zero = "0";

        private readonly Numerico _codAjusteApuracaoIcms = new Numerico("COD_AJ", 3, true, scale: 0);

        private readonly Numerico _valorAjusteSomatorio =
            new Numerico("VL_AJ", 1, isFixed: false, scale: 2);

        public Registro8565(IStoreSef storeSef) : base("8565")
        {
            _storeSef = storeSef;
            AddFields();
        }

        private void AddFields()
        {
            #region Do arquivo EFD
            // 01 - REG texto - - Texto fixo contendo "8565".
            // 02 - COD_AJ número(3) - Código do ajuste da apuração do ICMS.
            // 03 - VL_AJ número(1-11) 2 Valor do ajuste.
            #endregion

            AddField(_codAjusteApuracaoIcms);
            AddField(_valorAjusteSomatorio);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Even with no adjustments, a single line is written, with code "0" and the sum of an
            // empty sequence, which is 0.
            if (_storeSef.AjusteApuracaoIcms.Count() == 0)
            {
                _codAjusteApuracaoIcms.Value = Zero;
                _valorAjusteSomatorio.Value = _storeSef.AjusteApuracaoIcms.Sum(v => v.Valor);

                AppendLine(stringBuilder);
                // Returning here skips the grouping loop, which would write nothing for an empty
                // collection anyway.
                return;
            }

            // Example: adjustments with codes 101, 101 and 205 valued 10, 15 and 7 give two lines:
            // 101 with 25 and 205 with 7.
            foreach (var grupo in _storeSef.AjusteApuracaoIcms.GroupBy(a => a.AjusteApuracao))
            {
                _codAjusteApuracaoIcms.Value = grupo.Key;
                _valorAjusteSomatorio.Value = grupo.Sum(v => v.Valor);

                AppendLine(stringBuilder);
            }
        }
    }
}
