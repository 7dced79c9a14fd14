/*
 * Writes one C390 line per group of outgoing movements when the SPED Fiscal profile is A. It uses
 * the same filter and grouping as C320 but has no child records. Each group is keyed by ICMS CST,
 * CFOP, ICMS rate and source document. Its accounting, base and ICMS values are summed into the
 * field objects before the line is written.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC390 : Registro
    {
        private static readonly string[] ModelosRegistroC390 = { "02" };
        private static readonly string[] SituacoesRegistroC390 = { "00" };

        private readonly IFiscalStore _fiscalStore;

        private readonly Campos.NumericoCodigoIdentificacao _cstIcms = new Campos.NumericoCodigoIdentificacao("CST_ICMS", 3, false);
        private readonly Campos.NumericoCodigoIdentificacao _cfop = new Campos.NumericoCodigoIdentificacao("CFOP", 4, false);
        private readonly Campos.Numerico _aliqIcms = new Campos.Numerico("ALIQ_ICMS", 6, false, false, 2);
        private readonly Campos.Numerico _valorOper = new Campos.Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Campos.Numerico _valorBaseIcms = new Campos.Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Campos.Numerico _valorIcms = new Campos.Numerico("VL_ICMS", 18, false, false, 2);
        private readonly Campos.Numerico _valorReducaoBaseIcms = new Campos.Numerico("VL_RED_BC", 18, false, false, 2);
        private readonly Campos.Alpha _codObs = new Campos.Alpha("COD_OBS", 6, false);

        public RegistroC390(IFiscalStore fiscalStore) : base("C390")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_cstIcms);
            AddField(_cfop);
            AddField(_aliqIcms);
            AddField(_valorOper);
            AddField(_valorBaseIcms);
            AddField(_valorIcms);
            AddField(_valorReducaoBaseIcms);
            AddField(_codObs);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Profiles other than A return at once and write nothing.
            if (_fiscalStore.PerfilSpedFiscalEnum != PerfilSpedFiscalEnum.perfilA)
            {
                return;
            }

            // Movements from different documents (ObjType plus DocEntry) never share a group, even
            // when CST, CFOP and rate match.
            foreach (var movimentoC390 in ObterMovimentosRegistroC390()
                .ToList()
                .GroupBy(c => new { c.CstIcms, c.Cfop, c.AliqIcms, c.ObjType, c.DocEntry }))
            {
                _cstIcms.Value = movimentoC390.Key.CstIcms;
                _cfop.Value = movimentoC390.Key.Cfop;
                _aliqIcms.Value = movimentoC390.Key.AliqIcms;
                // The first value field receives the summed ValorContabil, so 60.00 plus 40.00
                // gives 100.00.
                _valorOper.Value = movimentoC390.Sum(c => c.ValorContabil);
                _valorBaseIcms.Value = movimentoC390.Sum(c => c.BaseIcms);
                _valorIcms.Value = movimentoC390.Sum(c => c.ValorIcms);
                // COD_OBS is written empty on every line.
                _codObs.Value = string.Empty;

                // Nothing is written after the line, because this record hands nothing to child
                // records.
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Applies the same model, situation and outgoing filter as C320 and C350. The result is
        /// evaluated once through ToList in Append.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Movimento> ObterMovimentosRegistroC390()
        {
            return _fiscalStore.Movimentos
                .SomenteModelos(ModelosRegistroC390)
                .SomenteSituacoes(SituacoesRegistroC390)
                .SomenteSaidas();
        }
    }
}
