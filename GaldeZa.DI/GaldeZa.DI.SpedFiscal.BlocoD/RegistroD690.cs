/*
 * Writes D690 lines, which summarise movements passed in by a caller, and then the child records
 * of each summary. The record is both a child (IRegistroMovimentoFilho) and a parent
 * (IRegistroMovimentoPai). The constructor keeps the fiscal store and registers ten field objects
 * once. The list overload of Append then reuses those same objects for every output line. For each
 * group it overwrites every field value, calls AppendLine, and then hands the group to the
 * RegistroFilhos list. Each summary line is therefore followed directly by the lines built from
 * the same movements.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD690 : Registro, IRegistroMovimentoPai, IRegistroMovimentoFilho
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3, false);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, false);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false, false, 2);
        private readonly Numerico _valorOperacao = new Numerico("VL_OPR", 18, false, false, 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false, false, 2);
        private readonly Numerico _baseIcmsOutrasUf = new Numerico("VL_BC_ICMS_UF", 18, false, false, 2);
        private readonly Numerico _icmsOutrasUf = new Numerico("VL_ICMS_UF", 18, false, false, 2);
        private readonly Numerico _valorReducaoBaseIcms = new Numerico("VL_RED_BC", 18, false, false, 2);
        private readonly Alpha _codObs = new Alpha("COD_OBS", 6, false);

        public RegistroD690(IFiscalStore fiscalStore)
            : base("D690")
        {
            _fiscalStore = fiscalStore;
            // The fields must be registered here, before any Append call, because AppendLine has
            // nothing to write for a field that was never added.
            AddFields();
        }

        /// <summary>
        /// Registers the fields in a fixed sequence. Reordering these calls changes the sequence
        /// the base class holds them in.
        /// </summary>
        private void AddFields()
        {
            AddField(_cstIcms);
            AddField(_cfop);
            AddField(_aliqIcms);
            AddField(_valorOperacao);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_baseIcmsOutrasUf);
            AddField(_icmsOutrasUf);
            AddField(_valorReducaoBaseIcms);
            AddField(_codObs);
        }

        /// <summary>
        /// This record's output comes from the list overload below; this keyed override writes
        /// nothing.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        /// <summary>
        /// Uses an anonymous-type key, so movements are grouped only when all four members are
        /// equal, and null keys group together. The loop writes nothing for an empty list.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var movimentosAgrupados = movimentos.GroupBy(v => new { v.CstIcms, v.Cfop, v.AliqIcms, v.Oberservacao });
            foreach (var grouping in movimentosAgrupados)
            {
                // The CST is also needed below to decide whether VL_RED_BC gets a value.
                string cst = grouping.Key.CstIcms;
                _cstIcms.Value = cst;
                _cfop.Value = grouping.Key.Cfop;
                _aliqIcms.Value = grouping.Key.AliqIcms;
                // The value fields are totals over the group, taken from ValorContabil and the
                // Mod21 and St properties of each movement.
                _valorOperacao.Value = grouping.Sum(v => v.ValorContabil);
                _valorBaseIcms.Value = grouping.Sum(v => v.BaseIcmsMod21);
                _valorIcms.Value = grouping.Sum(v => v.ValorIcmsMod21);
                _baseIcmsOutrasUf.Value = grouping.Sum(v => v.BaseIcmsSt);
                _icmsOutrasUf.Value = grouping.Sum(v => v.ValorIcmsSt);
                // VL_RED_BC is filled only when TerminaCom matches "20" or "70". Example: a group
                // with exempt 10 and other 5 on one movement and 3 and 0 on another gives 18; the
                // same amounts under a CST not matching either suffix give 0.
                _valorReducaoBaseIcms.Value = cst.TerminaCom("20", "70") ? grouping.Sum(c => c.ValorIcsmIsentas + c.ValorIcmsOutras) : decimal.Zero;
                _codObs.Value = grouping.Key.Oberservacao;

                AppendLine(stringBuilder);
                // Children are written after the parent line and receive only this group's
                // movements. RegistroFilhos must be assigned before Append runs.
                RegistroFilhos.Append(stringBuilder, grouping);
            }
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
