/*
 * Writes one C320 line per group of outgoing movements from the fiscal store, and only when the
 * SPED Fiscal profile is B. After each line it hands the same group to the child records in
 * RegistroFilhos. Append pulls movements through ObterMovimentosRegistroC320 and groups them by
 * ICMS CST, CFOP, ICMS rate and source document. It sums each group's values into the shared field
 * objects, then writes the line. The field objects are instance state that is overwritten for
 * every group.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC320 : Registro, IRegistroMovimentoPai
    {
        /// <summary>
        /// These are the model and situation codes that ObterMovimentosRegistroC320 keeps, and a
        /// movement must match both lists.
        /// </summary>
        private static readonly string[] ModelosRegistroC320 = { "02" };
        private static readonly string[] SituacoesRegistroC320 = { "00" };

        private readonly IFiscalStore _fiscalStore;

        private readonly Campos.NumericoCodigoIdentificacao _cstIcms = new Campos.NumericoCodigoIdentificacao("CST_ICMS", 3, false);
        private readonly Campos.NumericoCodigoIdentificacao _cfop = new Campos.NumericoCodigoIdentificacao("CFOP", 4, false);
        private readonly Campos.Numerico _aliqIcms = new Campos.Numerico("ALIQ_ICMS", 6, false, false, 2);
        private readonly Campos.Numerico _valorOperacao = new Campos.Numerico("VL_OPR", 18, false, false, 2);
        private readonly Campos.Numerico _valorBaseIcms = new Campos.Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Campos.Numerico _valorIcms = new Campos.Numerico("VL_ICMS", 18, false, false, 2);
        private readonly Campos.Numerico _valorReducaoBaseIcms = new Campos.Numerico("VL_RED_BC", 18, false, false, 2);
        private readonly Campos.Alpha _codObs = new Campos.Alpha("COD_OBS", 6, false);

        public RegistroC320(IFiscalStore fiscalStore) : base("C320")
        {
            _fiscalStore = fiscalStore;

            // Fields reach the base record only through AddField and are registered in this
            // sequence, so a newly declared field also has to be added here.
            AddField(_cstIcms);
            AddField(_cfop);
            AddField(_aliqIcms);
            AddField(_valorOperacao);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorReducaoBaseIcms);
            AddField(_codObs);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Any profile other than B writes nothing, neither this record nor its children.
            if (_fiscalStore.PerfilSpedFiscalEnum != PerfilSpedFiscalEnum.perfilB)
            {
                return;
            }

            // The anonymous key compares all five members, so lines with the same CST, CFOP and
            // rate but from different documents (ObjType plus DocEntry) form separate groups. For
            // example, two lines of one document with ValorContabil 100.00 and 50.50 give VL_OPR
            // 150.50.
            foreach (var movimentoC320 in ObterMovimentosRegistroC320()
                .ToList()
                .GroupBy(c => new { c.CstIcms, c.Cfop, c.AliqIcms, c.ObjType, c.DocEntry }))
            {
                _cstIcms.Value = movimentoC320.Key.CstIcms;
                _cfop.Value = movimentoC320.Key.Cfop;
                _aliqIcms.Value = movimentoC320.Key.AliqIcms;
                _valorOperacao.Value = movimentoC320.Sum(c => c.ValorContabil);
                _valorBaseIcms.Value = movimentoC320.Sum(c => c.BaseIcms);
                _valorIcms.Value = movimentoC320.Sum(c => c.ValorIcms);
                // The reduction base and the observation code are written as zero and empty for
                // every group.
                _valorReducaoBaseIcms.Value = decimal.Zero;
                _codObs.Value = string.Empty;

                AppendLine(stringBuilder);

                // Children receive this group's movements right after the parent line, so their
                // lines follow it.
                RegistroFilhos.Append(stringBuilder, movimentoC320);
            }
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }

        private IEnumerable<Movimento> ObterMovimentosRegistroC320()
        {
            return _fiscalStore.Movimentos
                .SomenteModelos(ModelosRegistroC320)
                .SomenteSituacoes(SituacoesRegistroC320)
                .SomenteSaidas();
        }
    }
}
