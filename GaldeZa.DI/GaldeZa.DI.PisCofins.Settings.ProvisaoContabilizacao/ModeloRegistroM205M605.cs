/*
 * Carries the values of one M205/M605 line: tax, field number, revenue code, period totals split
 * into non-cumulative and cumulative parts, credit balances and deductions, and the owning entity.
 * It has no base class and no behavior, so it is filled and read entirely by outside code. The
 * FieldsName constants repeat each property's name exactly, and FieldsDescription pairs each one
 * with a human-readable label. Nothing in the class ties the constants to the properties, so a
 * property rename must be copied into both structs by hand.
 */
namespace GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao
{
    /// <summary>
    /// Until they are assigned, strings default to null, and ints and decimals default to 0.
    /// </summary>
    public class ModeloRegistroM205M605
    {
        /// <summary>
        /// Free text; nothing here limits it to particular tax names.
        /// </summary>
        public string Imposto { get; set; }
        public int NumeroCampo { get; set; }
        public string CodigoReceita { get; set; }
        /// <summary>
        /// The period total is stored apart from the non-cumulative and cumulative amounts to pay;
        /// nothing here computes it or checks that it equals their sum.
        /// </summary>
        public decimal ValorTotalContribuicaoRecolherPagarPeriodo { get; set; }
        public decimal ValorDaContribuicaoNaoCumulativoRecolherPagar { get; set; }
        public decimal ValorDaContribuicaoCumulativaRecolherPagar { get; set; }
        /// <summary>
        /// Its label ties this balance to registers 1100 and 1500.
        /// </summary>
        public decimal SaldoCreditoUtilizarApuracaoFutura { get; set; }
        /// <summary>
        /// Credit discounted in the current period and credit from a previous period are kept as
        /// separate amounts.
        /// </summary>
        public decimal ValorCreditoDescontadoPeriodoProprio { get; set; }
        public decimal ValorCreditoDescontadoPeriodoAnterior { get; set; }
        /// <summary>
        /// This and the next three properties are the non-cumulative group: total, total due,
        /// withheld at source and other deductions.
        /// </summary>
        public decimal ValorTotalDaContribuicaoNaoCumulativa { get; set; }
        public decimal ValorTotalDaContribuicaoNaoCumulativaDevida { get; set; }
        public decimal ValorRetidoDonteDeduzidoPeriodoNaoCumulativo { get; set; }
        public decimal ValorOutrasDeducoesPeriodoNaoCumulativo { get; set; }
        /// <summary>
        /// The cumulative group mirrors the non-cumulative one with its total, withheld-at-source
        /// and other-deduction amounts, but it has no separate "due" total.
        /// </summary>
        public decimal ValorTotalContribuicaoCumulativoPeriodo { get; set; }
        public decimal ValorRetidoDonteDeduzidoPeriodoCumulativo { get; set; }
        public decimal ValorOutrasDeducoesPeriodoCumulativo { get; set; }
        public int EntidadeId { get; set; }

        /// <summary>
        /// Every constant equals the name of the property it describes, so code that matches these
        /// strings to properties relies on that equality holding.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Imposto = "Imposto";
            public static readonly string NumeroCampo = "NumeroCampo";
            public static readonly string CodigoReceita = "CodigoReceita";

            public static readonly string ValorTotalContribuicaoRecolherPagarPeriodo =
                "ValorTotalContribuicaoRecolherPagarPeriodo";

            public static readonly string ValorDaContribuicaoNaoCumulativoRecolherPagar =
                "ValorDaContribuicaoNaoCumulativoRecolherPagar";

            public static readonly string ValorDaContribuicaoCumulativaRecolherPagar =
                "ValorDaContribuicaoCumulativaRecolherPagar";

            public static readonly string SaldoCreditoUtilizarApuracaoFutura =
                "SaldoCreditoUtilizarApuracaoFutura";

            public static readonly string ValorCreditoDescontadoPeriodoProprio =
                "ValorCreditoDescontadoPeriodoProprio";

            public static readonly string ValorCreditoDescontadoPeriodoAnterior =
                "ValorCreditoDescontadoPeriodoAnterior";

            public static readonly string ValorTotalDaContribuicaoNaoCumulativa =
                "ValorTotalDaContribuicaoNaoCumulativa";

            public static readonly string ValorTotalDaContribuicaoNaoCumulativaDevida =
                "ValorTotalDaContribuicaoNaoCumulativaDevida";

            public static readonly string ValorRetidoDonteDeduzidoPeriodoNaoCumulativo =
                "ValorRetidoDonteDeduzidoPeriodoNaoCumulativo";

            public static readonly string ValorOutrasDeducoesPeriodoNaoCumulativo =
                "ValorOutrasDeducoesPeriodoNaoCumulativo";
            
            public static readonly string ValorTotalContribuicaoCumulativoPeriodo =
                "ValorTotalContribuicaoCumulativoPeriodo";

            public static readonly string ValorRetidoDonteDeduzidoPeriodoCumulativo =
                "ValorRetidoDonteDeduzidoPeriodoCumulativo";

            public static readonly string ValorOutrasDeducoesPeriodoCumulativo =
                "ValorOutrasDeducoesPeriodoCumulativo";

            public static readonly string EntidadeId = "EntidadeId";
        }

        /// <summary>
        /// The labels follow the same order as FieldsName; for EntidadeId the label is simply the
        /// name itself.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Imposto = "Imposto";
            public static readonly string NumeroCampo = "Número Campo";
            public static readonly string CodigoReceita = "Código Receita";

            public static readonly string ValorTotalContribuicaoRecolherPagarPeriodo =
                "Valor Total Da Contribuição a Recolher/Pagar no Período";

            public static readonly string ValorDaContribuicaoNaoCumulativoRecolherPagar =
                "Valor Da Contribuição Não Cumulativa a Recolher/Pagar";

            public static readonly string ValorDaContribuicaoCumulativaRecolherPagar =
                "Valor Da Contribuição Cumulativa a Recolher/Pagar";

            /// <summary>
            /// The register numbers in this label are part of the displayed text itself.
            /// </summary>
            public static readonly string SaldoCreditoUtilizarApuracaoFutura =
                "Saldo De Crédito a Utilizar em Apuração Futura (Registro 1100/1500)";

            public static readonly string ValorCreditoDescontadoPeriodoProprio =
                "Valor Crédito Descontado no Período Próprio";

            public static readonly string ValorCreditoDescontadoPeriodoAnterior =
                "Valor Crédito Descontado Período Anterior";

            public static readonly string ValorTotalDaContribuicaoNaoCumulativa =
                "Valor Total Da Contribuição Não Cumulativa";

            public static readonly string ValorTotalDaContribuicaoNaoCumulativaDevida =
                "Valor Total Da Contribuição Não Cumulativa Devida";

            public static readonly string ValorRetidoDonteDeduzidoPeriodoNaoCumulativo =
                "Valor Retido Fonte Deduzido No Período(Não Cumulativo)";

            public static readonly string ValorOutrasDeducoesPeriodoNaoCumulativo =
                "Valor de Outras Deduções no Período (Não Cumulativo)";

            public static readonly string ValorTotalContribuicaoCumulativoPeriodo =
                "Valor Total da Contribuição Cumulativa do Período";

            public static readonly string ValorRetidoDonteDeduzidoPeriodoCumulativo =
                "Valor Retido Fonte Deduzido No Período (Cumulativo)";

            public static readonly string ValorOutrasDeducoesPeriodoCumulativo =
                "Valor de Outras Deduções no Período (Cumulativo)";

            public static readonly string EntidadeId = "EntidadeId";
        }
    }
}
