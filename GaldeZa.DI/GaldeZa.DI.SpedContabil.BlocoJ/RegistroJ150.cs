/*
 * Writes one numbered J150 line for each income-statement line in the financial report. The
 * constructor picks the field set from the layout code, and SetPeriodos stores the date range.
 * Append fetches the lines for the income-statement template and projects each one, comparing it
 * with the matching line in the store's RelatoriosFinanceirosPeriodoAnterior. After writing,
 * Append replaces that list with the current lines. That store list is therefore state shared
 * between calls. An Append for an earlier period must run first, or every previous-period value
 * comes out zero. Each call's lines become the "previous" lines for the next call.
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
    public class RegistroJ150 : Sped.Registro
    {
        /// <summary>
        /// Supplies layout, parameters and report lines, and also holds the previous-period lines
        /// read and replaced by Append.
        /// </summary>
        private readonly IContabilStore _contabilStore;
        private DateTime _dataInicial;
        private DateTime _dataFinal;
        private List<Sped.RelFinanceiroDocument> RelatoriosFinanceiros;
        /// <summary>
        /// indicadorDetalhe and totalizadorReducaoLucro are both "D"; which meaning applies depends
        /// on the field being filled.
        /// </summary>
        private static readonly string indicadorDetalhe = "D";
        private static readonly string indicadorTotalizador = "T";
        private static readonly string totalizadorReducaoLucro = "D";
        private static readonly string totalizadorIncrementoLucro = "R";

        /// <summary>
        /// The sequence number is registered only in the newest layout's field set.
        /// </summary>
        private readonly Sped.Campos.Numerico NU_ORDEM = new Sped.Campos.Numerico(nameof(NU_ORDEM), 1);
        private readonly Sped.Campos.Alpha COD_AGL = new Sped.Campos.Alpha(nameof(COD_AGL), 255);
        private readonly Sped.Campos.Alpha IND_COD_AGL = new Sped.Campos.Alpha(nameof(IND_COD_AGL), 1);
        private readonly Sped.Campos.Numerico NIVEL_AGL = new Sped.Campos.Numerico(nameof(NIVEL_AGL), 1);
        private readonly Sped.Campos.Alpha COD_AGL_SUP = new Sped.Campos.Alpha(nameof(COD_AGL_SUP), 255);
        private readonly Sped.Campos.Alpha DESCR_COD_AGL = new Sped.Campos.Alpha(nameof(DESCR_COD_AGL), 255);
        private readonly Sped.Campos.Numerico VL_CTA = new Sped.Campos.Numerico(nameof(VL_CTA), 19, true, false, 2);
        private readonly Sped.Campos.Alpha IND_DC_CTA = new Sped.Campos.Alpha(nameof(IND_DC_CTA), 1);
        private readonly Sped.Campos.Alpha IND_VL = new Sped.Campos.Alpha(nameof(IND_VL), 1);
        private readonly Sped.Campos.Numerico VL_CTA_ULT_DRE = new Sped.Campos.Numerico(nameof(VL_CTA_ULT_DRE), 19, true, false, 2);
        private readonly Sped.Campos.Alpha IND_VL_ULT_DRE = new Sped.Campos.Alpha(nameof(IND_VL_ULT_DRE), 1);
        private readonly Sped.Campos.Alpha IND_GRP_DRE = new Sped.Campos.Alpha(nameof(IND_GRP_DRE), 1);
        private readonly Sped.Campos.Alpha NOTA_EXP_REF = new Sped.Campos.Alpha(nameof(NOTA_EXP_REF), 255);
        /// <summary>
        /// Filled from the previous period's amount, not from this period's Amount00.
        /// </summary>
        private readonly Sped.Campos.Numerico VL_CTA_INI_ = new Sped.Campos.Numerico(nameof(VL_CTA_INI_), 19, true, false, 2);
        private readonly Sped.Campos.Alpha IND_DC_CTA_INI = new Sped.Campos.Alpha(nameof(IND_DC_CTA_INI), 1);

        public RegistroJ150(IContabilStore contabilStore) : base("J150")
        {
            _contabilStore = contabilStore;
            AddFields();
        }

        public void SetPeriodos(DateTime dataInicial, DateTime dataFinal)
        {
            _dataInicial = dataInicial;
            _dataFinal = dataFinal;
        }

        private void AddFields()
        {
            // The first matching bound wins; any code above Apartir_2018 falls to the final else.
            if (_contabilStore.CodigoLayoutEcd <= LayoutEcd.Ate_2015)
            {
                this.AddFields1LayoutAte2015();
            }
            else if (_contabilStore.CodigoLayoutEcd <= LayoutEcd.Apartir_2013)
            {
                this.AddFields2LayoutApartirDe2015();
            }
            else if (_contabilStore.CodigoLayoutEcd <= LayoutEcd.Apartir_2017)
            {
                this.AddFields2LayoutApartirDe2017();
            }
            else if (_contabilStore.CodigoLayoutEcd <= LayoutEcd.Apartir_2018)
            {
                this.AddFields2LayoutApartirDe2018();
            }
            else
            {
                this.AddFields8LayoutApartirDe2019();
            }
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Fetches with the income-statement template id; the query filters on TemplateId
            // again.
            RelatoriosFinanceiros = _contabilStore.GetRelatoriosFinanceiros(_dataInicial, _dataFinal, _contabilStore.ParametroSpedContabil.IDDre, true);
            var dados =
                from relatorio in RelatoriosFinanceiros
                where relatorio.TemplateId == _contabilStore.ParametroSpedContabil.IDDre
                select new
                {
                    COD_AGL_INTERNO = relatorio.CatId,
                    COD_AGL_INTERNO_FATHER = relatorio.FatherNum,
                    COD_AGL = !_contabilStore.ConsiderarCodigoContaDR ? $"{relatorio.TemplateId}{relatorio.CatId}" : relatorio.CatCode,
                    IND_COD_AGL = GetIndicadorGrupoJ150(_contabilStore.ContasModeloFinanceiro, relatorio.TemplateId, relatorio.CatId),
                    COD_AGL_SUP = relatorio.Levels > 1 ? $"{relatorio.TemplateId}{relatorio.FatherNum}" : null,
                    NIVEL_AGL = relatorio.Levels,
                    DESCR_COD_AGL = relatorio.Name.TrimStart().RemoverAcentos(),
                    VL_CTA = Math.Abs(Math.Abs(relatorio.Amount00 + relatorio.Amount01 - relatorio.Amount02)),
                    IND_DC_CTA = (relatorio.Amount00 + relatorio.Amount01 - relatorio.Amount02) > 0 ? "D" : "C",
                    IND_VL = GetIndicador(relatorio),
                    VL_CTA_ULT_DRE = Math.Abs(GetValorPeriodoAnterior(relatorio)),
                    IND_VL_ULT_DRE = GetUltimoIndicador(relatorio),
                    VL_CTA_INI = Math.Abs(GetValorPeriodoAnterior(relatorio)),
                    IND_DC_CTA_INI = GetValorPeriodoAnterior(relatorio) > 0 ? "D" : "C",
                    IND_GRP_DRE = GetIndicadorGrpDre(relatorio),
                    NOTA_EXP_REF = relatorio.Notes,
                };

            // Pre-incremented, so the first emitted line is numbered 1 and each following line
            // adds one.
            var NuOrdem = 0;
            foreach (var relatorio in dados)
            {
                NU_ORDEM.Value = ++NuOrdem;
                COD_AGL.Value = relatorio.COD_AGL;
                IND_COD_AGL.Value = relatorio.IND_COD_AGL;
                NIVEL_AGL.Value = relatorio.NIVEL_AGL;
                if (!_contabilStore.ConsiderarCodigoContaDR)
                {
                    COD_AGL_SUP.Value = relatorio.COD_AGL_SUP;
                }
                else
                {
                    // Finds the parent by matching CatId to FatherNum. This re-enumerates the
                    // deferred query, which recomputes every projection (including the
                    // previous-period lookups) before the store list is replaced below.
                    COD_AGL_SUP.Value = dados
                        .Where(c => c.COD_AGL_INTERNO == relatorio.COD_AGL_INTERNO_FATHER)
                        .Select(c => c.COD_AGL)
                        .FirstOrDefault();
                }
                DESCR_COD_AGL.Value = relatorio.DESCR_COD_AGL;
                VL_CTA.Value = relatorio.VL_CTA;
                IND_DC_CTA.Value = relatorio.IND_DC_CTA;
                IND_VL.Value = relatorio.IND_VL;
                VL_CTA_ULT_DRE.Value = relatorio.VL_CTA_ULT_DRE;
                IND_VL_ULT_DRE.Value = relatorio.IND_VL_ULT_DRE;
                VL_CTA_INI_.Value = relatorio.VL_CTA_INI;
                IND_DC_CTA_INI.Value = relatorio.IND_DC_CTA_INI;
                IND_GRP_DRE.Value = relatorio.IND_GRP_DRE;
                NOTA_EXP_REF.Value = relatorio.NOTA_EXP_REF;
                AppendLine(stringBuilder);
            }
            // Must stay after the loop. Because the query is deferred and is enumerated only
            // inside the loop, every line reads the older list. Assigning this earlier would make
            // each line compare with its own period.
            _contabilStore.RelatoriosFinanceirosPeriodoAnterior = RelatoriosFinanceiros;
        }

        /// <summary>
        /// Returns "D" for a template/category pair present in the model account list, else "T".
        /// </summary>
        private static string GetIndicadorGrupoJ150(List<Sped.ContasModeloFinanceiro> contasModeloFinanceiro, int templateId, int catId)
        {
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
        /// The leaf level is the deepest Levels among all fetched lines, taken before the
        /// TemplateId filter. Example with a maximum of 3: a level 2 line with +10 gives "N", and
        /// with -10 gives "P". A level 3 line with -10 gives "R". A zero balance at any level, or a
        /// positive one at level 3, gives "D".
        /// </summary>
        private string GetIndicador(Sped.RelFinanceiroDocument relatorio)
        {
            var nivelFolha = RelatoriosFinanceiros.Max(c => c.Levels);
            var saldoContas = relatorio.Amount00 + relatorio.Amount01 - relatorio.Amount02;
            if (relatorio.Levels != nivelFolha && saldoContas > 0)
            {
                return "N";
            }
            else if (relatorio.Levels != nivelFolha && saldoContas < 0)
            {
                return "P";
            }
            else if (saldoContas < 0)
            {
                return "R";
            }
            else
            {
                return "D";
            }
        }

        /// <summary>
        /// A negative balance gives "R"; zero or positive gives "D".
        /// </summary>
        private static string GetIndicadorGrpDre(Sped.RelFinanceiroDocument relatorio)
        {
            return (relatorio.Amount00 + relatorio.Amount01 - relatorio.Amount02) < 0 ?
                totalizadorIncrementoLucro : totalizadorReducaoLucro;
        }

        /// <summary>
        /// Applies GetIndicador to the previous line, but the leaf level is still measured against
        /// the current period's lines.
        /// </summary>
        private string GetUltimoIndicador(Sped.RelFinanceiroDocument relatorio)
        {
            var relatorioAnterior = GetRelatorioAnterior(relatorio);
            if (relatorioAnterior != null)
            {
                return this.GetIndicador(relatorioAnterior);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the previous line's Amount, not its Amount00 + Amount01 - Amount02, or 0 when no
        /// previous line exists.
        /// </summary>
        private decimal GetValorPeriodoAnterior(Sped.RelFinanceiroDocument relatorio)
        {
            var relatorioAnterior = GetRelatorioAnterior(relatorio);
            if (relatorioAnterior != null)
            {
                return relatorioAnterior.Amount;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns null when the store list is null, empty, or has no line with this template and
        /// category; with duplicates, the first match is used.
        /// </summary>
        private Sped.RelFinanceiroDocument GetRelatorioAnterior(Sped.RelFinanceiroDocument relatorio)
        {
            if (_contabilStore.RelatoriosFinanceirosPeriodoAnterior != null && _contabilStore.RelatoriosFinanceirosPeriodoAnterior.Any())
            {
                return _contabilStore.RelatoriosFinanceirosPeriodoAnterior.FirstOrDefault(c => c.TemplateId == relatorio.TemplateId && c.CatId == relatorio.CatId);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The oldest layout has five fields and no previous-period comparison.
        /// </summary>
        private void AddFields1LayoutAte2015()
        {
            this.AddField(COD_AGL);
            this.AddField(NIVEL_AGL);
            this.AddField(DESCR_COD_AGL);
            this.AddField(VL_CTA);
            this.AddField(IND_VL);
        }

        /// <summary>
        /// Adds the previous statement's value and its indicator.
        /// </summary>
        private void AddFields2LayoutApartirDe2015()
        {
            this.AddField(COD_AGL);
            this.AddField(NIVEL_AGL);
            this.AddField(DESCR_COD_AGL);
            this.AddField(VL_CTA);
            this.AddField(IND_VL);
            this.AddField(VL_CTA_ULT_DRE);
            this.AddField(IND_VL_ULT_DRE);
        }

        /// <summary>
        /// Same as the previous set, plus the explanatory note reference.
        /// </summary>
        private void AddFields2LayoutApartirDe2017()
        {
            this.AddField(COD_AGL);
            this.AddField(NIVEL_AGL);
            this.AddField(DESCR_COD_AGL);
            this.AddField(VL_CTA);
            this.AddField(IND_VL);
            this.AddField(VL_CTA_ULT_DRE);
            this.AddField(IND_VL_ULT_DRE);
            this.AddField(NOTA_EXP_REF);
        }

        /// <summary>
        /// Drops the IND_VL and previous-statement fields. It adds the account-type, parent code,
        /// debit/credit and group indicators in their place.
        /// </summary>
        private void AddFields2LayoutApartirDe2018()
        {
            this.AddField(COD_AGL);
            this.AddField(IND_COD_AGL);
            this.AddField(NIVEL_AGL);
            this.AddField(COD_AGL_SUP);
            this.AddField(DESCR_COD_AGL);
            this.AddField(VL_CTA);
            this.AddField(IND_DC_CTA);
            this.AddField(IND_GRP_DRE);
            this.AddField(NOTA_EXP_REF);
        }

        /// <summary>
        /// Starts with NU_ORDEM and places the opening value and its indicator before the closing
        /// ones.
        /// </summary>
        private void AddFields8LayoutApartirDe2019()
        {
            this.AddField(NU_ORDEM);
            this.AddField(COD_AGL);
            this.AddField(IND_COD_AGL);
            this.AddField(NIVEL_AGL);
            this.AddField(COD_AGL_SUP);
            this.AddField(DESCR_COD_AGL);
            this.AddField(VL_CTA_INI_);
            this.AddField(IND_DC_CTA_INI);
            this.AddField(VL_CTA);
            this.AddField(IND_DC_CTA);
            this.AddField(IND_GRP_DRE);
            this.AddField(NOTA_EXP_REF);
        }
    }
}
