/*
 * Builds the C790 analytical lines from the movements in the first element of
 * chaveRegistroSuperior. Rows not flagged Cancelado are grouped by observation code, CST, CFOP and
 * aliquot, and one line is written per group. It follows C690's grouping and sums but has no IPI
 * field. The ten field objects are shared and all overwritten on each pass before AppendLine.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC790 : Registro, IRegistroEstabelecimento
    {
        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3, false);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, false);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false);
        private readonly Numerico _valorOperacao = new Numerico("VL_OPR", 18, false);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false);
        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ICMS_ST", 18, false);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 18, false);
        private readonly Numerico _valorReducaoBaseIcms = new Numerico("VL_RED_BC", 18, false);
        private readonly Alpha _codObs = new Alpha("COD_OBS", 6);

        public RegistroC790()
            : base("C790")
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
            AddField(_codObs);
        }

        /// <summary>O registro analítico: uma linha por observação, CST, CFOP e alíquota do ICMS; a redução da base só nos CST 20 e 70.</summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // An empty argument array makes the indexing throw. If the first element is not an
            // IEnumerable<Movimento>, the as cast yields null and Where throws
            // ArgumentNullException. No document key is used, so equal combinations from different
            // documents are summed together.
            var movimentosAgrupados = (chaveRegistroSuperior[0] as IEnumerable<Movimento>).Where(c => !c.Cancelado).GroupBy(c => new
            {
                c.CodObservacaoLancamentoFiscal,
                c.CstIcms,
                c.Cfop,
                c.AliqIcms
            });

            foreach (var movimentoAgrupado in movimentosAgrupados)
            {
                // The key keeps the CST as stored; only the written value goes through
                // OnlyNumbers.
                _cstIcms.Value = movimentoAgrupado.Key.CstIcms.OnlyNumbers();
                _cfop.Value = movimentoAgrupado.Key.Cfop;
                _aliqIcms.Value = movimentoAgrupado.Key.AliqIcms;
                _valorOperacao.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
                _valorBaseIcms.Value = movimentoAgrupado.Sum(c => c.BaseIcms);
                _valorIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcms);
                _valorBaseIcmsSt.Value = movimentoAgrupado.Sum(c => c.BaseIcmsSt);
                _valorIcmsSt.Value = movimentoAgrupado.Sum(c => c.ValorIcmsSt);
                // For example, a group with CST 020 and rows (isentas 12, outras 3) and (isentas
                // 5, outras 0) gets VL_RED_BC 20, while CST 060 would get zero.
                _valorReducaoBaseIcms.Value = movimentoAgrupado.Key.CstIcms.TerminaCom("20", "70")
                    ? movimentoAgrupado.Sum(c => c.ValorIcsmIsentas + c.ValorIcmsOutras)
                    : decimal.Zero;
                // Null observation codes share one group and are written as an empty string.
                _codObs.Value = movimentoAgrupado.Key.CodObservacaoLancamentoFiscal ?? string.Empty;

                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
        }
    }
}
