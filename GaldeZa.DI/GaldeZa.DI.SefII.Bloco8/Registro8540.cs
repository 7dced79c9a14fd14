/*
 * Writes one 8540 line per group of movimentos that share CFOP, ICMS rate and DocEntry, summing
 * accounting value, ICMS base and ICMS value within each group. Unlike 8535 and 8550, it groups
 * the list exactly as received, without the SomenteNaoCancelados filter.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco8
{
	public class Registro8540 : Sped.Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _valorContabil = new Numerico("VL_CONT_P", 1, isFixed: false, scale: 2);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, isFixed: true, scale: 0);
        private readonly Numerico _baseIcms = new Numerico("VL_BC_ICMS_P", 1, isFixed: false, scale: 2);
        private readonly Numerico _aliquotaIcms = new Numerico("ALIQ_ICMS", 1, isFixed: false, scale: 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS_P", 1, isFixed: false, scale: 2);
        private readonly Numerico _indSubApuracao = new Numerico("IND_AP", 1, isFixed: false, scale: 2);

        private readonly Numerico _indIncentivo =
            new Numerico("IND_ESP", 1, isFixed: false, scale: 2);

        public Registro8540() : base("8540")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_valorContabil);
            AddField(_cfop);
            AddField(_baseIcms);
            AddField(_aliquotaIcms);
            AddField(_valorIcms);
            AddField(_indSubApuracao);
            AddField(_indIncentivo);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The anonymous-type key compares all three members by value, so movimentos from the
            // same DocEntry but with different rates produce separate lines.
            foreach (var movimento in movimentos.GroupBy(c => new { c.Cfop, c.AliqIcms, c.DocEntry }))
            {
                _valorContabil.Value = movimento.Sum(c => c.ValorContabil);
                _cfop.Value = movimento.Key.Cfop;
                _baseIcms.Value = movimento.Sum(c => c.BaseIcms);
                _aliquotaIcms.Value = movimento.Key.AliqIcms;
                _valorIcms.Value = movimento.Sum(c => c.ValorIcms);
                // Both indicators are written as the constant 1 on every line, whatever the group
                // contains.
                _indSubApuracao.Value = 1;
                _indIncentivo.Value = 1;

                AppendLine(stringBuilder);
            }
        }
    }
}
