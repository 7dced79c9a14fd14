/*
 * Builds C190 lines by summarising movements of the models accepted by RegistroC100 into groups,
 * and after each line hands that group to the registers in RegistroFilhos. The field objects are
 * instance state reused across groups, so Append overwrites each of them before AppendLine writes
 * them out. RegistroFilhos is not assigned in this class and must be set before Append is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC190 : Registro,
        IRegistroMovimentoPai, IRegistroMovimentoFilho
    {
        /// <summary>
        /// Registers that receive each group right after its C190 line; it stays null unless a
        /// caller assigns it.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }

        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3, false);

        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, true);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false, false, 2);
        private readonly Numerico _valorOperacao = new Numerico("VL_OPR", 18, false, false, 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false, false, 2);
        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ICMS_ST", 18, false, false, 2);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 18, false, false, 2);
        private readonly Numerico _valorReducaoBaseIcms = new Numerico("VL_RED_BC", 18, false, false, 2);
        private readonly Numerico _valorIpi = new Numerico("VL_IPI", 18, false, false, 2);
        private readonly Alpha _codObs = new Alpha("COD_OBS", 6);

        /// <summary>
        /// CST values for which ObterAliqIcms reports AdRemICMS instead of AliqIcms.
        /// </summary>
        private string[] _CstIcms = { "0.02", "0.15", "0.53" };

        public RegistroC190() : base("C190")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_cstIcms);
            AddField(_cfop);
            AddField(_aliqIcms);
            AddField(_valorOperacao);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorBaseIcmsSt);
            AddField(_valorIcmsSt);
            AddField(_valorReducaoBaseIcms);
            AddField(_valorIpi);
            AddField(_codObs);
        }

        /// <summary>
        /// This overload writes nothing; C190 lines come only from the list overload below.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // One group per document (ObjType plus DocEntry) and per combination of observation
            // code, CST, CFOP, rate and ad rem value, so a document with two CFOPs yields two
            // lines.
            var grupoMovimentosRegistroC100 = movimentos.SomenteModelos(RegistroC100.ModelosRegistroC100).GroupBy(
                c => new
                {
                    c.ObjType,
                    c.DocEntry,
                    c.CodObservacaoLancamentoFiscal,
                    c.CstIcms,
                    c.Cfop,
                    c.AliqIcms,
                    c.AdRemICMS
                });

            foreach (var movimento in grupoMovimentosRegistroC100)
            {
                _cstIcms.Value = movimento.Key.CstIcms;
                _cfop.Value = movimento.Key.Cfop;
                // Every member shares the group's DocEntry, so the predicate picks the first
                // movement; AliqIcms and AdRemICMS are group keys too, so any member gives the
                // same rate.
                _aliqIcms.Value = ObterAliqIcms(movimento.FirstOrDefault(c => c.DocEntry == movimento.Key.DocEntry));
                _valorOperacao.Value = movimento.Sum(c => c.ValorContabil);
                _valorBaseIcms.Value = movimento.Sum(c => c.BaseIcms);
                _valorIcms.Value = movimento.Sum(c => c.ValorIcms);
                _valorBaseIcmsSt.Value = movimento.Sum(c => c.BaseIcmsSt);
                _valorIcmsSt.Value = movimento.Sum(c => c.ValorIcmsSt);
                // The reduction is the summed exempt plus other ICMS only when TerminaCom matches
                // "20" or "70" on the CST; e.g. two movements with 10.00 exempt and 5.00 other
                // each give 30.00, and any other CST gives zero.
                _valorReducaoBaseIcms.Value = movimento.Key.CstIcms.TerminaCom("20", "70")
                    ? movimento.Sum(c => c.ValorIcsmIsentas + c.ValorIcmsOutras)
                    : decimal.Zero;
                _valorIpi.Value = movimento.Sum(c => c.ValorIpi);
                _codObs.Value = movimento.Key.CodObservacaoLancamentoFiscal ?? string.Empty;

                // All fields are set before this line is written, and the children follow it so
                // they sit under their parent line.
                AppendLine(stringBuilder);
                RegistroFilhos.Append(stringBuilder, movimento);
            }
        }

        private decimal ObterAliqIcms(Movimento movimento)
        {
            if (_CstIcms.Contains(movimento.CstIcms))
            {
                return movimento.AdRemICMS;
            }
            return movimento.AliqIcms;
        }
    }
}
