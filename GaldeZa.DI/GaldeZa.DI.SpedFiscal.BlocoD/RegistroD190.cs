/*
 * Writes D190 analytical lines. Movements of the listed models are grouped by document (ObjType,
 * DocEntry) together with CST, CFOP, ICMS rate and observation code. Each group produces one line
 * of summed amounts and is followed at once by its child records. The class is both a parent,
 * handing each group to RegistroFilhos, and a child that exposes Append. The field objects are
 * registered once in the constructor, and every group overwrites them before AppendLine.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;
using IStringBuilder = GaldeZa.DI.Sped.IStringBuilder;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD190 : Registro, IRegistroMovimentoPai, IRegistroMovimentoFilho
    {
        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3, false);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, true);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false, false, 2);
        private readonly Numerico _valorOperacao = new Numerico("VL_OPR", 18);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18);

        private readonly Numerico _valorReducaoBaseIcms = new Numerico("VL_RED_BC", 18);

        private readonly Alpha _codObs = new Alpha("COD_OBS", 6, false);

        public RegistroD190() : base("D190")
        {
            AddFields();
        }

        /// <summary>
        /// Model filter for Append. Unlike D120, Append does not restrict the movements to outgoing
        /// ones.
        /// </summary>
        private static readonly string[] ModelosRegistroD190 =
        {
            "07",
            "08",
            "8B",
            "09",
            "10",
            "11",
            "26",
            "27",
            "08",
            "57",
            "67"
        };

        /// <summary>
        /// The registration order here is the column order of each D190 line.
        /// </summary>
        private void AddFields()
        {
            AddField<NumericoCodigoIdentificacao>(_cstIcms);
            AddField<NumericoCodigoIdentificacao>(_cfop);
            AddField<Numerico>(_aliqIcms);
            AddField<Numerico>(_valorOperacao);
            AddField<Numerico>(_valorBaseIcms);
            AddField<Numerico>(_valorIcms);
            AddField<Numerico>(_valorReducaoBaseIcms);
            AddField<Alpha>(_codObs);
        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {
            // Two items of one document with the same CST, CFOP, rate and observation fall into
            // one group. A different rate or CFOP on a third item in the same document starts a
            // second line.
            var groups = movimentos.SomenteModelos(ModelosRegistroD190).GroupBy(c => new
            {
                c.ObjType,
                c.DocEntry,
                c.CstIcms,
                c.Cfop,
                c.AliqIcms,
                c.CodObservacaoLancamentoFiscal
            });

            foreach (var grupo in groups)
            {
                _cstIcms.Value = grupo.Key.CstIcms;
                _cfop.Value = grupo.Key.Cfop;
                _aliqIcms.Value = grupo.Key.AliqIcms;
                // Amounts are summed over the group: items with ValorContabil 100 and 50 give
                // VL_OPR 150.
                _valorOperacao.Value = grupo.Sum(c => c.ValorContabil);
                _valorBaseIcms.Value = grupo.Sum(c => c.BaseIcms);
                _valorIcms.Value = grupo.Sum(c => c.ValorIcms);
                // Filled only when TerminaCom matches "20" or "70" on the CST, and every other CST
                // gets 0. The value is the group's exempt plus other ICMS. For example, items with
                // 30 and 10, then 5 and 0, give 45.
                _valorReducaoBaseIcms.Value = grupo.Key.CstIcms.TerminaCom("20", "70") ? grupo.Sum(c => c.ValorIcsmIsentas + c.ValorIcmsOutras) : 0;
                // A null observation code becomes an empty string, so the column is written blank.
                _codObs.Value = grupo.Key.CodObservacaoLancamentoFiscal ?? string.Empty;

                AppendLine(stringBuilder);

                // Children are written right after their parent line and receive only this group's
                // movements. RegistroFilhos must be assigned before Append runs.
                RegistroFilhos.Append(stringBuilder, grupo);
            }
        }

        /// <summary>
        /// No default is set, so the property is null until a caller assigns it.
        /// </summary>
        public System.Collections.Generic.IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
