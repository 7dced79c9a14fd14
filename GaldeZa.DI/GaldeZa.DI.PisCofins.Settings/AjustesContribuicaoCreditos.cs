/*
 * Defines a fixed lookup domain of adjustment types, each pairing an
 * AjustesContribuicaoCreditosEnum ID with a Portuguese description. The constructor binds the
 * domain to the table named in Definition and subscribes to OnBeforeLoadValues. When that event
 * fires, the handler replaces InicialValues with a new list holding one entry per description
 * constant. The constants therefore serve both as public names callers can compare against and as
 * the text those entries carry.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class AjustesContribuicaoCreditos : TableAdapterDomain<AjustesContribuicaoCreditosEnum>
    {

        #region Construtores

        /// <summary>
        /// The base receives the table name from Definition, and the handler is attached here so
        /// the initial rows are supplied whenever this instance raises OnBeforeLoadValues.
        /// </summary>
        public AjustesContribuicaoCreditos() : base(Definition.TableName)
        {
            this.OnBeforeLoadValues += AjustesContribuicaoCreditos_OnBeforeLoadValues;
        }

        #endregion

        #region Campos

        /// <summary>
        /// Each constant is also the Description of the matching entry in InicialValues, so editing
        /// a string here changes the text those rows carry.
        /// </summary>
        public const string AjusteOriundoAcaoJudicial = "Ajuste Oriundo de Ação Judicial";
        public const string AjusteOriundoProcessoAdministrativo = "Ajuste Oriundo de Processo Administrativo";
        public const string AjusteOriundoLegislacaoTributaria = "Ajuste Oriundo da Legislação Tributária";
        public const string AjusteOriundoEspecificamenteRTT = "Ajuste Oriundo Especificamente do RTT";
        public const string AjusteOriundoOutrasSituacoes = "Ajuste Oriundo de Outras Situações";
        public const string Estorno = "Estorno";
        /// <summary>
        /// The three CPRB descriptions end with a period that is part of the value, so comparisons
        /// against these constants must include it.
        /// </summary>
        public const string AjusteCPRBAdocaoRegimeCaixa = "Ajuste da CPRB: Adoção do Regime de Caixa.";
        public const string AjusteCPRBDiferimentoValoresRecolherPeriodo = "Ajuste da CPRB: Diferimento de Valores a Recolher no Período.";
        public const string AjusteCPRBAdicaoValoresDiferidosPeriodoAnterior = "Ajuste da CPRB: Adição de Valores Diferidos em Período(s) Anterior(es).";
        /// <summary>
        /// The three reduction descriptions differ only in the benefit named and the article cited,
        /// so match them whole rather than by prefix.
        /// </summary>
        public const string AjusteReducaoLinearIsencao = "Ajuste referente à redução linear dos incentivos e benefícios de natureza tributária, financeira ou creditícia - isenção (LCP nº 224/2025 e art. 8º da IN RFB nº 2.305/2025)";
        public const string AjusteReducaoLinearAliquotaZero = "Ajuste referente à redução linear dos incentivos e benefícios de natureza tributária, financeira ou creditícia - alíquota zero (LCP nº 224/2025 e art. 8º da IN RFB nº 2.305/2025)";
        public const string AjusteReducaoLinearCreditoTributario = "Ajuste referente à redução linear dos incentivos e benefícios de natureza tributária, financeira ou creditícia - concessão de crédito tributário (LCP nº 224/2025 e art. 10º da IN RFB nº 2.305/2025)";
        #endregion

        #region Eventos

        /// <summary>
        /// Builds a new list on every call, so InicialValues never keeps entries from a previous
        /// load; the sender and event arguments are not used.
        /// </summary>
        private void AjustesContribuicaoCreditos_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Order follows the enum members as listed here; an enum member needs both a constant
            // above and a line in this list, or it gets no initial entry.
            InicialValues = new List<TableAdapter>()
            {
                new AjustesContribuicaoCreditos() { ID = AjustesContribuicaoCreditosEnum.AjusteOriundoAcaoJudicial, Description = AjusteOriundoAcaoJudicial },
                new AjustesContribuicaoCreditos() { ID = AjustesContribuicaoCreditosEnum.AjusteOriundoProcessoAdministrativo, Description = AjusteOriundoProcessoAdministrativo },
                new AjustesContribuicaoCreditos() { ID = AjustesContribuicaoCreditosEnum.AjusteOriundoLegislacaoTributaria, Description = AjusteOriundoLegislacaoTributaria},
                new AjustesContribuicaoCreditos() { ID = AjustesContribuicaoCreditosEnum.AjusteOriundoEspecificamenteRTT, Description = AjusteOriundoEspecificamenteRTT},
                new AjustesContribuicaoCreditos() { ID = AjustesContribuicaoCreditosEnum.AjusteOriundoOutrasSituacoes, Description = AjusteOriundoOutrasSituacoes},
                new AjustesContribuicaoCreditos() { ID = AjustesContribuicaoCreditosEnum.Estorno, Description = Estorno},
                new AjustesContribuicaoCreditos() { ID = AjustesContribuicaoCreditosEnum.AjusteCPRBAdocaoRegimeCaixa, Description = AjusteCPRBAdocaoRegimeCaixa},
                new AjustesContribuicaoCreditos() { ID = AjustesContribuicaoCreditosEnum.AjusteCPRBDiferimentoValoresRecolherPeriodo, Description = AjusteCPRBDiferimentoValoresRecolherPeriodo},
                new AjustesContribuicaoCreditos() { ID = AjustesContribuicaoCreditosEnum.AjusteCPRBAdicaoValoresDiferidosPeriodoAnterior, Description = AjusteCPRBAdicaoValoresDiferidosPeriodoAnterior},
                new AjustesContribuicaoCreditos() { ID = AjustesContribuicaoCreditosEnum.AjusteReducaoLinearIsencao, Description = AjusteReducaoLinearIsencao},
                new AjustesContribuicaoCreditos() { ID = AjustesContribuicaoCreditosEnum.AjusteReducaoLinearAliquotaZero, Description = AjusteReducaoLinearAliquotaZero},
                new AjustesContribuicaoCreditos() { ID = AjustesContribuicaoCreditosEnum.AjusteReducaoLinearCreditoTributario, Description = AjusteReducaoLinearCreditoTributario}

            };
        }

        #endregion

        #region Definições

        /// <summary>
        /// Holds the table name passed to the base constructor; the value is the same text as the
        /// enum type's name.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "AjustesContribuicaoCreditosEnum";
        }

        #endregion

    }
}
