/*
 * Builds C590 lines from a list of movements. Append narrows the list with SomenteModelos over
 * ModelosRegistroC590 and then SomenteCredito, groups what remains by document and ICMS
 * combination, and writes one line per group. The ten field objects are created once, registered
 * in the constructor and reused as shared state. Each loop pass overwrites every Value before
 * AppendLine, so no figure carries over from the previous group.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Dominio;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC590 : Registro, IRegistroMovimentoFilho
    {
        private readonly IFiscalStore _fiscalStore;
        /// <summary>
        /// Model codes handed to SomenteModelos in Append; being static, they are shared by all
        /// instances.
        /// </summary>
        private readonly static string[] ModelosRegistroC590 = new[] { "06", "66", "29", "28" };

        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3, false);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, false);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false);
        private readonly Numerico _valorOperacao = new Numerico("VL_OPR", 18, false);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18);
        private readonly Numerico _valorBaseIcmsSt = new Numerico("VL_BC_ICMS_ST", 18);
        private readonly Numerico _valorIcmsSt = new Numerico("VL_ICMS_ST", 18);
        private readonly Numerico _valorReducaoBaseIcms = new Numerico("VL_RED_BC", 18);
        private readonly Alpha _codObs = new Alpha("COD_OBS", 6);


        public RegistroC590(IFiscalStore fiscalStore)
            : base("C590")
        {
            _fiscalStore = fiscalStore;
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

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {

            // An empty list, or one with nothing left after both filters, produces no lines.
            var movimentosFiltrados = movimentos
                .SomenteModelos(ModelosRegistroC590)
                .SomenteCredito()
                .ToList();

            // ObjType and DocEntry are in the key but are not written. So two documents with the
            // same CST, CFOP, aliquot and observation yield two separate lines, not one summed
            // line.
            var grupos = movimentosFiltrados.GroupBy(c => new { c.ObjType, c.DocEntry, c.CstIcms, c.Cfop, c.AliqIcms, c.CodObservacaoLancamentoFiscal });

            foreach (var grupo in grupos)
            {
                _cstIcms.Value = grupo.Key.CstIcms;
                _cfop.Value = grupo.Key.Cfop;
                _aliqIcms.Value = grupo.Key.AliqIcms;
                _valorOperacao.Value = grupo.Sum(c => c.ValorContabil);
                _valorBaseIcms.Value = grupo.Sum(c => c.BaseIcms);
                _valorIcms.Value = grupo.Sum(c => c.ValorIcms);
                _valorBaseIcmsSt.Value = grupo.Sum(c => c.BaseIcmsSt);
                _valorIcmsSt.Value = grupo.Sum(c => c.ValorIcmsSt);
                // The reduction is summed only when the CST ends in 20 or 70. For example, CST 020
                // with rows (isentas 10, outras 5) and (isentas 3, outras 0) gives 18, while CST
                // 000 gives 0.
                _valorReducaoBaseIcms.Value = grupo.Key.CstIcms.TerminaCom(new[] { "20", "70" }) ? grupo.Sum(c => c.ValorIcsmIsentas + c.ValorIcmsOutras) : 0m;
                _codObs.Value = grupo.Key.CodObservacaoLancamentoFiscal;

                AppendLine(stringBuilder);
            }
        }
    }
}
