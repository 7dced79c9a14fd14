/*
 * Builds E310 lines, one per CFOP found in a list of movements. The constructor registers the nine
 * field objects once, and these objects then act as shared, reusable state. The list-based Append
 * groups the movements by CFOP, writes each group's totals into the fields and emits one line per
 * group, while the inherited Append only throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE310 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _valorContabil = new Numerico("VL_CONT", 1, false, false, 2);
        private readonly Numerico _valorOperacaoIss = new Numerico("VL_OP_ISS", 1, false, false, 2);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, true, false, 0);
        private readonly Numerico _valorBaseCalculoIcms = new Numerico("VL_BC_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 1, false, false, 2);
        private readonly Numerico _valorIsentasIcms = new Numerico("VL_ISNT_ICMS", 1, false, false, 2);
        private readonly Numerico _valorOutrasIcms = new Numerico("VL_OUT_ICMS", 1, false, false, 2);
        private readonly Numerico _indicadorOperacaoImune = new Numerico("IND_IMUN", 1, true, false, 0);

        public RegistroE310() : base("E310")
        {
            // The fields are registered once per instance, so every emitted line reuses the same
            // nine objects.
            AddField();
        }

        private void AddField()
        {
            AddField(_valorContabil);
            AddField(_valorOperacaoIss);
            AddField(_cfop);
            AddField(_valorBaseCalculoIcms);
            AddField(_valorIcms);
            AddField(_valorIcmsSt);
            AddField(_valorIsentasIcms);
            AddField(_valorOutrasIcms);
            AddField(_indicadorOperacaoImune);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The key-based overload is rejected, so callers must pass the movement list to the
            // other overload.
            throw new NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Grouping is by CFOP value, and groups come out in order of first appearance; for
            // example, CFOPs 5102, 5102, 6102 give two lines, the first summing two movements. An
            // empty list emits nothing.
            foreach (var cfop in movimentos.GroupBy(c => new {c.Cfop}))
            {
                _valorContabil.Value = cfop.Sum(c => c.ValorContabil);
                _valorOperacaoIss.Value = cfop.Sum(c => c.ValorIss);
                _cfop.Value = cfop.Key.Cfop;
                _valorBaseCalculoIcms.Value = cfop.Sum(c => c.BaseIcms);
                _valorIcms.Value = cfop.Sum(c => c.ValorIcms);
                _valorIcmsSt.Value = cfop.Sum(c => c.ValorIcmsSt);
                _valorIsentasIcms.Value = cfop.Sum(c => c.ValorIcsmIsentas);
                _valorOutrasIcms.Value = cfop.Sum(c => c.ValorIcmsOutras);
                // The immune-operation indicator is always written as 0.
                _indicadorOperacaoImune.Value = 0;

                // Every field is overwritten before each line, so no total carries over between
                // groups.
                AppendLine(stringBuilder);
            }
        }
    }
}
