/*
 * Sums a Z reduction's items into one C490 line per distinct combination of CST ICMS, CFOP and
 * ICMS rate. Unlike C460, it does not check the fiscal profile and does not drop situation "02"
 * items. Each line sums the items' net value, ICMS base and ICMS amount over its group, and
 * COD_OBS is left empty.
 */
using System.Linq;
using GaldeZa.DI.ImpressoraFiscal;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC490 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly NumericoCodigoIdentificacao _cstIcms = new NumericoCodigoIdentificacao("CST_ICMS", 3, false);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, false);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6, false, false, 2);
        private readonly Numerico _valorOper = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false, false, 2);
        private readonly Alpha _codObs = new Alpha("COD_OBS", 6);

        public RegistroC490(IFiscalStore fiscalStore) :
            base("C490")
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
            AddField(_codObs);
        }



        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Without a ReducaoZ as the first key, no line is written.
            var reducao = chaveRegistroSuperior.FirstOrDefault() as ReducaoZ;
            if (reducao == null)
                return;

            // The anonymous key compares all three members by value. Items with the same CST and
            // CFOP but rates 18 and 12 form two groups and so two lines.
            foreach (var cfop in _fiscalStore.ItensDaReducao.SomenteReducaoZ(reducao).GroupBy(c => new { c.CstIcms, c.Cfop, c.AliqIcms }))
            {
                _cstIcms.Value = cfop.Key.CstIcms;
                _cfop.Value = cfop.Key.Cfop;
                _aliqIcms.Value = cfop.Key.AliqIcms;

                // Example: two items (10.00 - 1.00 + 0) and (5.00 - 0 + 0.50) sum to 14.50.
                _valorOper.Value = cfop.Sum(c => (c.PrecoItem - c.ValorDesconto) + c.ValorAcrescimos);
                _valorBaseIcms.Value = cfop.Sum(c => c.BaseIcms);
                _valorIcms.Value = cfop.Sum(c => c.ValorIcms);
                // It is reset to null on each pass, so no observation code carries over between
                // lines.
                _codObs.Value = null;

                AppendLine(stringBuilder);
            }
        }
    }
}
