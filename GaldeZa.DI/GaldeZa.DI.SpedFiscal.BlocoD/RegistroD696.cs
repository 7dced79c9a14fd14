/*
 * Writes D696 lines, one for each distinct CST, CFOP, rate and observation code among the outgoing
 * movements it receives. Each line carries totals of accounting value, ICMS base and ICMS,
 * other-UF base and ICMS, and the reduction value. The record is a child only and writes no
 * children. The ten field objects are registered once in the constructor and overwritten for each
 * group before AppendLine. This code reads BaseIcms, ValorIcms and the OutraUF properties, where
 * D690 reads the Mod21 and St properties. D696 also filters the movements with SomenteSaidas
 * itself.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD696 : Registro, IRegistroMovimentoFilho
    {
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

        public RegistroD696()
            : base("D696")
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
            AddField(_baseIcmsOutrasUf);
            AddField(_icmsOutrasUf);
            AddField(_valorReducaoBaseIcms);
            AddField(_codObs);
        }

        /// <summary>
        /// Output comes from the list overload; this keyed override writes nothing.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // ToList runs the filter and grouping once before the loop. Null observation codes all
            // fall into one group, because anonymous-type equality treats nulls as equal.
            var movimentosAgrupados = movimentos.SomenteSaidas().GroupBy(c => new { c.CstIcms, c.Cfop, c.AliqIcms, c.CodObservacaoLancamentoFiscal }).ToList();

            foreach (var grouping in movimentosAgrupados)
            {
                _cstIcms.Value = grouping.Key.CstIcms;
                _cfop.Value = grouping.Key.Cfop;
                _aliqIcms.Value = grouping.Key.AliqIcms;

                _valorOperacao.Value = grouping.Sum(c => c.ValorContabil);
                _valorBaseIcms.Value = grouping.Sum(c => c.BaseIcms);
                _valorIcms.Value = grouping.Sum(c => c.ValorIcms);
                _baseIcmsOutrasUf.Value = grouping.Sum(c => c.BaseIcmsOutraUF);
                _icmsOutrasUf.Value = grouping.Sum(c => c.ValorIcmsOutraUF);
                // The reduction rule is the same as in D690: the group's exempt plus other ICMS
                // amounts when the CST matches "20" or "70", and zero otherwise.
                _valorReducaoBaseIcms.Value = grouping.Key.CstIcms.TerminaCom("20", "70") ? grouping.Sum(c => c.ValorIcsmIsentas + c.ValorIcmsOutras) : decimal.Zero;
                // A null observation code is written as an empty string.
                _codObs.Value = grouping.Key.CodObservacaoLancamentoFiscal ?? string.Empty;
                AppendLine(stringBuilder);
            }
        }
    }
}
