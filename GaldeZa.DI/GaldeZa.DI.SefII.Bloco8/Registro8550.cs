/*
 * Writes one 8550 line per CFOP, summing accounting value and ICMS value over the movimentos left
 * after the SomenteNaoCancelados filter.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.Bloco8
{
	public class Registro8550 : Sped.Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _valorContabil = new Numerico("VL_CONT", 1, isFixed: false, scale: 2);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, isFixed: true, scale: 0);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 1, isFixed: false, scale: 2);

        public Registro8550() : base("8550")
        {
            AddFields();
        }

        private void AddFields()
        {
            #region Do arquivo EFD
            // 01 - REG texto - - Texto fixo contendo "8550".
            // 02 - VL_CONT número(1-11) 2 Valor da nota fiscal.
            // 03 - CFOP número(4) - Código Fiscal de Operação e Prestação.

            // 04 - VL_ICMS número(1-11) 2 Valor do ICMS creditado, por CFOP.
            #endregion
            AddField(_valorContabil);
            AddField(_cfop);
            AddField(_valorIcms);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The key holds only the CFOP, so rates and documents are merged: CFOP 5102 on three
            // movimentos with ValorContabil 100, 200 and 300 gives one line with VL_CONT 600.
            foreach (var item in movimentos.SomenteNaoCancelados().GroupBy(c => new { c.Cfop }))
            {
                _valorContabil.Value = item.Sum(c => c.ValorContabil);
                _cfop.Value = item.Key.Cfop;
                _valorIcms.Value = item.Sum(c => c.ValorIcms);

                // Each group sets all three fields before AppendLine, so no value carries over
                // from the previous CFOP.
                AppendLine(stringBuilder);
            }
        }
    }
}
