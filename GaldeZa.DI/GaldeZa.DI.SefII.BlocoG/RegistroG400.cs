/*
 * Builds G400 lines that total movement values per CFOP. The constructor registers eight Numerico
 * fields with the base Registro. Append then groups the given movements and writes the sums into
 * those same field objects. It calls AppendLine once per group, so the fields keep the values of
 * the last group written.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoG
{
    public class RegistroG400 : Registro, IRegistroMovimentoFilho
    {
        private readonly IStoreSef _storeSef;
        private readonly Numerico _valorContabil = new Numerico("VL_CONT", 1, true, false, 2);
        private readonly Numerico _valorOperIss = new Numerico("VL_OP_ISS", 1, false, false, 2);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, true, false, 0);
        private readonly Numerico _valorBcIcms = new Numerico("VL_BC_ICMS", 1, false, false, 2);
        private readonly Numerico _valorBcSt = new Numerico("VL_BC_ST", 1, false, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 1, false, false, 2);
        private readonly Numerico _valorIsentasIcms = new Numerico("VL_ISNT_ICMS", 1, false, false, 2);
        private readonly Numerico _valorOutrasIcms = new Numerico("VL_OUT_ICMS", 1, false, false, 2);

        /// <summary>
        /// AddFields runs in the constructor, so the fields are registered before any Append call
        /// fills them.
        /// </summary>
        public RegistroG400(IStoreSef storeSef) : base("G400")
        {
            _storeSef = storeSef;
            AddFields();
        }
        private void AddFields()
        {
            AddField(_valorContabil);
            AddField(_valorOperIss);
            AddField(_cfop);
            AddField(_valorBcIcms);
            AddField(_valorBcSt);
            AddField(_valorIcmsSt);
            AddField(_valorIsentasIcms);
            AddField(_valorOutrasIcms);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Movements are first passed through SomenteNaoCancelados, then grouped by CFOP, and
            // an empty result writes no line. For example, CFOPs 5102, 5102 and 6102 give two
            // lines, the first summing two movements.
            foreach (var movimentoAgrupado in movimentos.SomenteNaoCancelados().GroupBy(c => new { c.Cfop }))
            {
                var movimento = movimentoAgrupado.ToList();
                _valorContabil.Value = movimento.Sum(c => c.ValorContabil);
                // VL_OP_ISS is written as zero for every group instead of being summed.
                _valorOperIss.Value = decimal.Zero;
                _cfop.Value = movimentoAgrupado.Key.Cfop;
                _valorBcIcms.Value = movimento.Sum(c => c.BaseIcms);
                _valorBcSt.Value = movimento.Sum(c => c.BaseIcmsSt);
                _valorIcmsSt.Value = movimento.Sum(c => c.ValorIcmsSt);
                _valorIsentasIcms.Value = movimento.Sum(c => c.ValorIcsmIsentas);
                _valorOutrasIcms.Value = movimento.Sum(c => c.ValorIcmsOutras);
                AppendLine(stringBuilder);
            }
        }
    }
}
