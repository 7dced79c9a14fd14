/*
 * Summarises IPI movements into E510 lines, one per distinct pair of IPI situation code and CFOP,
 * each followed by its child records.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.SpedFiscal.BlocoC;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    public class RegistroE510 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, false);
        private readonly NumericoCodigoIdentificacao _cstIpi = new NumericoCodigoIdentificacao("CST_IPI", 2, false);
        private readonly Numerico _valorContabil = new Numerico("VL_CONT_IPI", 18, false, false, 2);
        private readonly Numerico _valorBaseIpi = new Numerico("VL_BC_IPI", 18, false, false, 2);
        private readonly Numerico _valorIpi = new Numerico("VL_IPI", 18, false, false, 2);

        public static string[] ModeloDocumentoServico = { "99", "03", "3A", "3B" };

        public RegistroE510(IFiscalStore fiscalStore) : base("E510")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_cfop);
            AddField(_cstIpi);
            AddField(_valorContabil);
            AddField(_valorBaseIpi);
            AddField(_valorIpi);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Keeps only movements of the C100 document models that show some IPI base, tax,
            // exempt or other amount above zero; groups come out sorted by CFOP, and groups
            // sharing a CFOP keep the order in which their pair first appeared, since LINQ OrderBy
            // is stable.
            var GrupoCst = _fiscalStore.Movimentos.SomenteModelos(RegistroC100.ModelosRegistroC100)
                .Where(c => c.BaseIpi > 0 || c.ValorIpi > 0 || c.ValorIpiIsentas > 0 || c.ValorIpiOutras > 0)
                .GroupBy(c => new { c.CstIpi, c.Cfop }).OrderBy(c => c.Key.Cfop);

            foreach (var item in GrupoCst)
            {
                _cfop.Value = item.Key.Cfop;
                _cstIpi.Value = item.Key.CstIpi;
                // Only accounting value, IPI base and IPI tax are totalled per group. Example: two
                // CFOP 5101, CST 50 movements with IPI 10 and 5 yield one line with VL_IPI 15.
                _valorContabil.Value = item.Sum(c => c.ValorContabil);
                _valorBaseIpi.Value = item.Sum(c => c.BaseIpi);
                _valorIpi.Value = item.Sum(c => c.ValorIpi);
                AppendLine(stringBuilder);
                // Children are appended right after each group's line, so every E510 line precedes
                // its own detail.
                AppendFilhos(stringBuilder);
            }
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
