/*
 * Writes one D590 line for each group of model 21 and 22 movements that share document, CST, CFOP,
 * rate and observation code. The constructor registers the field objects once, and they are reused
 * for every line. For each group, Append overwrites every field value and then calls AppendLine to
 * write the line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.TabelasTemporarias;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD590 : Registro, IRegistroMovimentoFilho
    {
        private readonly IFiscalStore _fiscalStore;

        private readonly NumericoCodigoIdentificacao _cstIcms =
            new NumericoCodigoIdentificacao("CST_ICMS", 3, false);

        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, false);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false);
        private readonly Numerico _valorOperacao = new Numerico("VL_OPR", 18, false);

        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false);

        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false);

        private readonly Numerico _baseIcmsOutrasUf = new Numerico("VL_BC_ICMS_UF", 18, false);
        private readonly Numerico _icmsOutrasUf = new Numerico("VL_ICMS_UF", 18, false);

        private readonly Numerico _valorReducaoBaseIcms = new Numerico("VL_RED_BC", 18, false);
        private readonly Alpha _codObs = new Alpha("COD_OBS", 6, false);

        public RegistroD590(IFiscalStore fiscalStore) : base("D590")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_cstIcms);
            this.AddField(_cfop);
            this.AddField(_aliqIcms);
            this.AddField(_valorOperacao);
            this.AddField(_valorBaseIcms);
            this.AddField(_valorIcms);
            this.AddField(_baseIcmsOutrasUf);
            this.AddField(_icmsOutrasUf);
            this.AddField(_valorReducaoBaseIcms);
            this.AddField(_codObs);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Movements are filtered by model before grouping. ObjType and DocEntry are part of
            // the key, so the same CST, CFOP and rate combination in two different documents still
            // produces two separate lines.
            foreach (var movimentoGroup in movimentos.SomenteModelos(ModelosRegistroD590).GroupBy(
                c => new { c.ObjType, c.DocEntry, c.CstIcms, c.Cfop, c.AliqIcms, c.CodObservacaoLancamentoFiscal }))
            {
                string cstIcms = movimentoGroup.Key.CstIcms;

                _cstIcms.Value = cstIcms;
                _cfop.Value = movimentoGroup.Key.Cfop;
                _aliqIcms.Value = movimentoGroup.Key.AliqIcms;
                // Amounts are summed across the group. GroupBy only yields keys that have members,
                // so a group is never empty.
                _valorOperacao.Value = movimentoGroup.Sum(c => c.ValorContabil);
                _valorBaseIcms.Value = movimentoGroup.Sum(c => c.BaseIcms);
                _valorIcms.Value = movimentoGroup.Sum(c => c.ValorIcms);
                _baseIcmsOutrasUf.Value = movimentoGroup.Sum(c => c.BaseIcmsSt);
                _icmsOutrasUf.Value = movimentoGroup.Sum(c => c.ValorIcmsSt);

                // An empty CST skips the trim and falls to the zero branch below. Otherwise the
                // characters at positions 1 to 3 are taken and dots are removed, which needs at
                // least four characters. For example, "0.20" becomes ".20" and then "20".
                if (cstIcms != string.Empty)
                {
                    cstIcms = movimentoGroup.Key.CstIcms.Substring(1, 3).Replace(".", "");
                }

                // Only CST 20 and 70 report a reduced base, computed as the group sum of the
                // other-ICMS and exempt amounts. Every other CST, including an empty one, writes
                // 0.
                if (cstIcms == "20" || cstIcms == "70")
                {
                    _valorReducaoBaseIcms.Value = movimentoGroup.Sum(c =>
                        c.ValorIcmsOutras + c.ValorIcsmIsentas);
                }
                else
                {
                    _valorReducaoBaseIcms.Value = 0m;
                }

                _codObs.Value = movimentoGroup.Key.CodObservacaoLancamentoFiscal;
                AppendLine(stringBuilder);
            }
        }

        private static readonly string[] ModelosRegistroD590 =
        {
            "21", "22",
        };
    }
}
