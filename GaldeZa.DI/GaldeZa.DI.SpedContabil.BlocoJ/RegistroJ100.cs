/*
 * Writes one J100 line for each balance-sheet line in the financial report. The constructor reads
 * the store's layout code once and registers the fields that layout carries. SetPeriodos stores
 * the date range. Append then fetches the report lines for that range and the balance-sheet
 * template, and projects each line into codes, level, group indicator, and closing and opening
 * amounts with their debit/credit signs. It copies these values into the field objects and appends
 * a line. The same field objects are reused for every line, so each value is overwritten before
 * each AppendLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.ContabilidadeRepositorio;
using GaldeZa.Tipos;
using LayoutEcd = GaldeZa.DI.SpedContabil.VersaoECDLayoutEnum;

namespace GaldeZa.DI.SpedContabil.BlocoJ
{
    public class RegistroJ100 : Sped.Registro
    {
        /// <summary>
        /// Supplies the layout code, parameters, report lines and model account list; it is kept so
        /// that Append can read it later.
        /// </summary>
        private IContabilStore contabilStore;
        /// <summary>
        /// Set only by SetPeriodos; if Append runs first, the range is two default DateTime values.
        /// </summary>
        private DateTime dataInicial;
        private DateTime dataFinal;
        private List<Sped.RelFinanceiroDocument> RelatoriosFinanceiros;
        private List<Sped.RelFinanceiroDocument> RelatoriosFinanceirosPeriodoAnterior;

        /// <summary>
        /// Every field is assigned on each line in Append, but AddFields registers only the subset
        /// that the layout uses.
        /// </summary>
        private readonly Sped.Campos.Alpha COD_AGL = new Sped.Campos.Alpha(nameof(COD_AGL), 255);
        private readonly Sped.Campos.Alpha IND_COD_AGL = new Sped.Campos.Alpha(nameof(IND_COD_AGL), 1);
        private readonly Sped.Campos.Numerico NIVEL_AGL = new Sped.Campos.Numerico(nameof(NIVEL_AGL), 1);
        private readonly Sped.Campos.Alpha COD_AGL_SUP = new Sped.Campos.Alpha(nameof(COD_AGL_SUP), 255);
        private readonly Sped.Campos.Alpha IND_GRP_BAL = new Sped.Campos.Alpha(nameof(IND_GRP_BAL), 1);
        private readonly Sped.Campos.Alpha DESCR_COD_AGL = new Sped.Campos.Alpha(nameof(DESCR_COD_AGL), 255);
        private readonly Sped.Campos.Numerico VL_CTA = new Sped.Campos.Numerico(nameof(VL_CTA), 19, true, false, 2);
        private readonly Sped.Campos.Alpha IND_DC_BAL = new Sped.Campos.Alpha(nameof(IND_DC_BAL), 1);
        private readonly Sped.Campos.Numerico VL_CTA_INI = new Sped.Campos.Numerico(nameof(VL_CTA_INI), 19, true, false, 2);
        private readonly Sped.Campos.Alpha IND_DC_BAL_INI = new Sped.Campos.Alpha(nameof(IND_DC_BAL_INI), 1);
        private readonly Sped.Campos.Alpha NOTA_EXP_REF = new Sped.Campos.Alpha(nameof(NOTA_EXP_REF), 255);

        /// <summary>
        /// The field set is fixed here from the layout code, while Append reads the layout code
        /// again to choose the account-type codes.
        /// </summary>
        public RegistroJ100(IContabilStore contabilStore) : base("J100")
        {
            this.contabilStore = contabilStore;
            AddFields(contabilStore);
        }

        public void SetPeriodos(DateTime dataInicial, DateTime dataFinal)
        {
            this.dataInicial = dataInicial;
            this.dataFinal = dataFinal;
        }

        private void AddFields(IContabilStore contabilStore)
        {
            // The bounds are tested in order, so a layout code takes the first branch whose bound
            // it meets.
            if (contabilStore.CodigoLayoutEcd <= LayoutEcd.Ate_2013)
            {
                AddFields1LayoutAte2013();
            }
            else if (contabilStore.CodigoLayoutEcd <= LayoutEcd.Apartir_2013)
            {
                AddFields2LayoutAPartir2013();
            }
            else if (contabilStore.CodigoLayoutEcd <= LayoutEcd.Apartir_2017)
            {
                AddFields2LayoutAPartir2017();
            }
            else if (contabilStore.CodigoLayoutEcd >= LayoutEcd.Apartir_2018)
            {
                AddFields2LayoutAPartir2018();
            }
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Fetches with the balance-sheet template id; the query below filters on TemplateId
            // again.
            RelatoriosFinanceiros = contabilStore.GetRelatoriosFinanceiros(dataInicial, dataFinal, contabilStore.ParametroSpedContabil.IDBalanco, true);
            string codigoAtivo = "A";
            string codigoPassivo = "P";
            // Layouts up to Apartir_2017 get "1"/"2" and later ones get "A"/"P"; NatAccount "01"
            // selects the first of the pair.
            if (contabilStore.CodigoLayoutEcd <= LayoutEcd.Apartir_2017)
            {
                codigoAtivo = "1";
                codigoPassivo = "2";
            }

            // This query is deferred: it runs when the foreach enumerates it, and again on each
            // parent lookup inside the loop.
            var dados =
                from relatorio in RelatoriosFinanceiros
                where relatorio.TemplateId == contabilStore.ParametroSpedContabil.IDBalanco
                select new
                {
                    COD_AGL_INTERNO = relatorio.CatId,
                    COD_AGL_INTERNO_FATHER = relatorio.FatherNum,
                    COD_AGL = !contabilStore.ConsiderarCodigoContaDR ? $"{relatorio.TemplateId}{relatorio.CatId}" : relatorio.CatCode,
                    NIVEL_AGL = relatorio.Levels,
                    IND_GRP_BAL = GetIndicadorGrupoJ100(contabilStore.ContasModeloFinanceiro, relatorio.TemplateId, relatorio.CatId),
                    COD_AGL_SUP = relatorio.Levels > 1 ? $"{relatorio.TemplateId}{relatorio.FatherNum}" : null,
                    IND_COD_AGL = relatorio.NatAccount == "01" ? codigoAtivo : codigoPassivo,
                    DESCR_COD_AGL = relatorio.Name.TrimStart().RemoverAcentos(),
                    VL_CTA = Math.Abs(relatorio.Amount00 + relatorio.Amount01 - relatorio.Amount02),
                    IND_DC_BAL = (relatorio.Amount00 + relatorio.Amount01 - relatorio.Amount02) > 0 ? "D" :
                                 (relatorio.Amount00 + relatorio.Amount01 - relatorio.Amount02) < 0 ? "C" :
                                 relatorio.NatAccount == "01" ? "D" :
                                  "C",
                    VL_CTA_INI = Math.Abs(relatorio.Amount00),
                    IND_DC_BAL_INI = relatorio.Amount00 > 0 ? "D" :
                                     relatorio.Amount00 < 0 ? "C" :
                                     relatorio.NatAccount == "01" ? "D" :
                                      "C",
                    NOTA_EXP_REF = relatorio.Notes,
                };

            foreach (var relatorio in dados)
            {
                COD_AGL.Value = relatorio.COD_AGL;
                IND_COD_AGL.Value = relatorio.IND_COD_AGL;
                NIVEL_AGL.Value = relatorio.NIVEL_AGL;
                // When CatCode is used, the parent code can't be rebuilt from template and
                // FatherNum. Instead, the code finds the projected line whose CatId equals this
                // line's FatherNum and takes its COD_AGL. The result is null if that parent isn't
                // among the filtered lines.
                if (!contabilStore.ConsiderarCodigoContaDR)
                {
                    COD_AGL_SUP.Value = relatorio.COD_AGL_SUP;
                }
                else
                {
                    COD_AGL_SUP.Value = dados
                        .Where(c => c.COD_AGL_INTERNO == relatorio.COD_AGL_INTERNO_FATHER)
                        .Select(c => c.COD_AGL)
                        .FirstOrDefault();
                }
                IND_GRP_BAL.Value = relatorio.IND_GRP_BAL;
                DESCR_COD_AGL.Value = relatorio.DESCR_COD_AGL;
                VL_CTA.Value = relatorio.VL_CTA;
                IND_DC_BAL.Value = relatorio.IND_DC_BAL;
                VL_CTA_INI.Value = relatorio.VL_CTA_INI;
                IND_DC_BAL_INI.Value = relatorio.IND_DC_BAL_INI;
                NOTA_EXP_REF.Value = relatorio.NOTA_EXP_REF;
                // Emits the current field values as one line.
                AppendLine(stringBuilder);
            }
            RelatoriosFinanceirosPeriodoAnterior = RelatoriosFinanceiros;
        }

        /// <summary>
        /// Returns "D" when the template/category pair appears in the model account list, else "T";
        /// an empty list marks every line "T".
        /// </summary>
        private string GetIndicadorGrupoJ100(List<Sped.ContasModeloFinanceiro> contasModeloFinanceiro, int templateId, int catId)
        {
            var indicadorDetalhe = "D";
            var indicadorTotalizador = "T";
            if (contasModeloFinanceiro.Any(c => c.TemplateId == templateId && c.CatId == catId))
            {
                return indicadorDetalhe;
            }
            else
            {
                return indicadorTotalizador;
            }
        }

        /// <summary>
        /// The earliest layout has six fields and no opening balance.
        /// </summary>
        private void AddFields1LayoutAte2013()
        {

            this.AddField(COD_AGL);
            this.AddField(NIVEL_AGL);
            this.AddField(IND_GRP_BAL);
            this.AddField(DESCR_COD_AGL);
            this.AddField(VL_CTA);
            this.AddField(IND_DC_BAL);
        }

        /// <summary>
        /// Adds the opening balance and its debit/credit indicator to the earlier set.
        /// </summary>
        private void AddFields2LayoutAPartir2013()
        {
            this.AddField(COD_AGL);
            this.AddField(NIVEL_AGL);
            this.AddField(IND_GRP_BAL);
            this.AddField(DESCR_COD_AGL);
            this.AddField(VL_CTA);
            this.AddField(IND_DC_BAL);
            this.AddField(VL_CTA_INI);
            this.AddField(IND_DC_BAL_INI);
        }

        /// <summary>
        /// Same as the previous set, plus the explanatory note reference.
        /// </summary>
        private void AddFields2LayoutAPartir2017()
        {
            this.AddField(COD_AGL);
            this.AddField(NIVEL_AGL);
            this.AddField(IND_GRP_BAL);
            this.AddField(DESCR_COD_AGL);
            this.AddField(VL_CTA);
            this.AddField(IND_DC_BAL);
            this.AddField(VL_CTA_INI);
            this.AddField(IND_DC_BAL_INI);
            this.AddField(NOTA_EXP_REF);
        }

        /// <summary>
        /// Adds IND_COD_AGL and COD_AGL_SUP, and places the opening balance and its indicator
        /// before the closing ones.
        /// </summary>
        private void AddFields2LayoutAPartir2018()
        {
            this.AddField(COD_AGL);
            this.AddField(IND_COD_AGL);
            this.AddField(NIVEL_AGL);
            this.AddField(COD_AGL_SUP);
            this.AddField(IND_GRP_BAL);
            this.AddField(DESCR_COD_AGL);
            this.AddField(VL_CTA_INI);
            this.AddField(IND_DC_BAL_INI);
            this.AddField(VL_CTA);
            this.AddField(IND_DC_BAL);
            this.AddField(NOTA_EXP_REF);
        }
    }
}
