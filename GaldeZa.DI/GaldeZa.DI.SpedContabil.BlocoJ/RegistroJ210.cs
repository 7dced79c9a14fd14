/*
 * Writes one J210 line for each pairing of a financial-report row with a DMPL account whose
 * aggregation code matches the row's CatId, and follows each line with the J215 lines for that
 * account's facts. Append fetches the report rows for the dates and balance held in the store. It
 * keeps only the result-statement periods that lie inside the dates given by SetPeriodos, joins
 * them to their DMPL accounts, and derives the values and debit/credit indicators from the report
 * amounts. SetPeriodos must be called before Append, because both dates otherwise stay at
 * default(DateTime).
 */
using System;
using System.Linq;
using GaldeZa.DI.Archives;
using GaldeZa.DI.SpedContabil;
using GaldeZa.DI.SpedContabil.DemonstracaoDeResultado;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;
using System.Collections.Generic;

namespace GaldeZa.DI.SpedContabil.BlocoJ
{
    public class RegistroJ210 : Sped.Registro
    {
        private DateTime dataInicial;
        private DateTime dataFinal;
        /// <summary>
        /// One child instance is shared by all J210 lines, and its values are replaced before each
        /// of its lines is written.
        /// </summary>
        private RegistroJ215 RegistroJ215;
        private IContabilStore contabilStore;
        private List<RelFinanceiroDocument> RelatoriosFinanceiros;

        private readonly Sped.Campos.Numerico IND_TIP = new Sped.Campos.Numerico("IND_TIP", 1, true, false, 0);
        private readonly Sped.Campos.Alpha COD_AGL = new Sped.Campos.Alpha("COD_AGL", 255, false, false, null);
        private readonly Sped.Campos.Alpha DESCR_COD_AGL = new Sped.Campos.Alpha("DESCR_COD_AGL", 255, false, false, null);
        private readonly Sped.Campos.Numerico VL_CTA_INI = new Sped.Campos.Numerico("VL_CTA_INI", 19, true, false, 2);
        private readonly Sped.Campos.Alpha IND_DC_CTA_INI = new Sped.Campos.Alpha("IND_DC_CTA_INI", 1, false, false, null);
        private readonly Sped.Campos.Numerico VL_CTA_FIN = new Sped.Campos.Numerico("VL_CTA_FIN", 19, true, false, 2);
        private readonly Sped.Campos.Alpha IND_DC_CTA_FIN = new Sped.Campos.Alpha("IND_DC_CTA_FIN", 1, false, false, null);
        private readonly Sped.Campos.Alpha NOTA_EXP_REF = new Sped.Campos.Alpha("NOTA_EXP_REF", 255, false, false, null);

        public RegistroJ210(IContabilStore contabilStore)
            : base("J210")
        {
            this.contabilStore = contabilStore;

            AddRecords();
            AddFields();
        }


        private void AddRecords()
        {
            RegistroJ215 = new RegistroJ215();
            AddRecord(RegistroJ215);
        }

        public void SetPeriodos(DateTime dataInicial, DateTime dataFinal)
        {
            this.dataInicial = dataInicial;
            this.dataFinal = dataFinal;
        }

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {            
            RelatoriosFinanceiros = contabilStore.GetRelatoriosFinanceiros(dataInicial, dataFinal, contabilStore.ParametroSpedContabil.IDBalanco, true);

            //o join só funciona se a tabela tiver as operações recorrentes, caso contrario retornara dados vazios

            var demonstracoesperiodos = contabilStore.DemonstracaoResultadoPeriodo.Where(demonstracoesperiodo =>
            {
                // A period qualifies only if it lies wholly inside the range, so one that starts
                // before dataInicial or ends after dataFinal is dropped.
                return demonstracoesperiodo.DataInicial >= dataInicial
                    && demonstracoesperiodo.DataFinal <= dataFinal;
            }).Select(demonstracoesperiodo => new
            {
                demonstracoesperiodo.Id,
                demonstracoesperiodo.IdentificacaoDaDesmonstracaoId,
                demonstracoesperiodo.TipoDemonstracao,
            });

            // This is an inner join on PeriodoId: with no qualifying periods there are no accounts
            // and therefore no lines.
            var demonstracaodmpl = from dmplperiodo in demonstracoesperiodos
                                   join dmplcontas in contabilStore.DemonstracaoResultadoDMPL
                                   on dmplperiodo.Id equals dmplcontas.PeriodoId

                                   select new
                                   {
                                       dmplcontas.Id,
                                       dmplcontas.CodigoAglutinacao,
                                       dmplcontas.DescCodigoAglutinacao,
                                       dmplcontas.NotaExplicativa,
                                   };

            // Every report row is paired with every account whose aggregation code, converted to
            // int, equals CatId, so a row that matches two accounts yields two lines.
            var relatorios = from relatorio in RelatoriosFinanceiros

                             from dmplcontas in demonstracaodmpl

                             where relatorio.CatId == dmplcontas.CodigoAglutinacao.To<int>()

                             select new
                             {
                                 IDDMPL = dmplcontas.Id,
                                 COD_AGL = contabilStore.ConsiderarCodigoContaDR ? relatorio.CatCode : string.Format("{0}{1}", relatorio.TemplateId, relatorio.CatId),
                                 DESCR_COD_AGL = dmplcontas.DescCodigoAglutinacao,
                                 VL_CTA_INI = Math.Abs(relatorio.Amount00),
                                 IND_DC_CTA_INI = relatorio.Amount00 > 0 ? "D" : "C",
                                 VL_CTA_FIN = Math.Abs(relatorio.Amount00 + relatorio.Amount01 - relatorio.Amount02),
                                 IND_DC_CTA_FIN = (relatorio.Amount00 + relatorio.Amount01 - relatorio.Amount02) > 0 ? "D" : "C",
                                 NOTA_EXP_REF = dmplcontas.NotaExplicativa
                             };

            foreach (var relatorio in relatorios)
            {
                // Every line gets the highest TipoDemonstracao among the qualifying periods. The
                // loop only runs when some period qualified, so Max never sees an empty sequence.
                IND_TIP.Value = demonstracoesperiodos.Max(c => c.TipoDemonstracao);
                // When ConsiderarCodigoContaDR is set, the report's CatCode is used; otherwise
                // TemplateId is followed by CatId, so 3 and 15 give "315".
                COD_AGL.Value = relatorio.COD_AGL;
                DESCR_COD_AGL.Value = relatorio.DESCR_COD_AGL;
                // The value is the absolute Amount00, and the indicator is D only for a positive
                // Amount00, so zero is reported as C.
                VL_CTA_INI.Value = relatorio.VL_CTA_INI;
                IND_DC_CTA_INI.Value = relatorio.IND_DC_CTA_INI;
                // The final balance is Amount00 + Amount01 - Amount02. With -100, 30 and 50 it is
                // -120, written as 120 with C; with 100, 30 and 50 it is 80, written with D.
                VL_CTA_FIN.Value = relatorio.VL_CTA_FIN;
                IND_DC_CTA_FIN.Value = relatorio.IND_DC_CTA_FIN;
                NOTA_EXP_REF.Value = relatorio.NOTA_EXP_REF;

                AppendLine(stringBuilder);

                // Instanciado Registro Filho                
                var data = contabilStore.DemonstracaoResultadoDMPLFatos.Where(c => c.DlpaDmplId == relatorio.IDDMPL);

                // Facts are matched by this line's DMPL id, and when none match the J210 line has
                // no children.
                foreach (var fato in data)
                {
                    // Each fact is written right after SetFields, because the next fact overwrites
                    // the shared child's values.
                    RegistroJ215.SetFields(fato.CodigoHistFatoContabil,
                        fato.DescricaoDoFatoContabil,
                        fato.ValorFatoContabil,
                        fato.SituacaoDoSaldo);

                    RegistroJ215.Append(stringBuilder);
                }
            }
        }

        private void AddFields()
        {
            AddField(IND_TIP);
            AddField(COD_AGL);
            AddField(DESCR_COD_AGL);
            AddField(VL_CTA_INI);
            AddField(IND_DC_CTA_INI);
            AddField(VL_CTA_FIN);
            AddField(IND_DC_CTA_FIN);
            AddField(NOTA_EXP_REF);
        }
    }
}
