/*
 * Lists the fields of a PIS/COFINS calculation that a provision or accounting entry can take its
 * value from. Each member is numbered 1 to 14 and has a Description text.
 */
using System.ComponentModel;

namespace GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao
{
    public enum CampoApuracaoPISCOFINSEnum
    {
        [Description("Valor Total Da Contribuição a Recolher/Pagar no Período")]
        ValorTotalContribuicaoRecolherPagarPeriodo = 1,
        [Description("Valor Da Contribuição Não Cumulativa a Recolher/Pagar")]
        ValorDaContribuicaoNaoCumulativoRecolherPagar = 2,
        [Description("Valor Da Contribuição Cumulativa a Recolher/Pagar")]
        ValorDaContribuicaoCumulativaRecolherPagar = 3,
        /// <summary>
        /// Its description names records 1100/1500, the carry-forward credit balances used in later
        /// periods.
        /// </summary>
        [Description("Saldo De Crédito a Utilizar em Apuração Futura (Registro 1100/1500)")]
        SaldoCreditoUtilizarApuracaoFutura = 4,
        [Description("Valor do Crédito Descontado no Período Próprio")]
        ValorCreditoDescontadoPeriodoProprio = 5,
        [Description("Valor Crédito Descontado Período Anterior")]
        ValorCreditoDescontadoPeriodoAnterior = 6,
        [Description("Valor Total Da Contribuição Não Cumulativa")]
        ValorTotalDaContribuicaoNaoCumulativa = 7,
        [Description("Valor Total Da Contribuição Não Cumulativa Devida")]
        ValorTotalDaContribuicaoNaoCumulativaDevida = 8,
        [Description("Valor Retido Fonte Deduzido No Período (Não Cumulativo)")]
        ValorRetidoDonteDeduzidoPeriodoNaoCumulativo = 9,
        [Description("Valor de Outras Deduções no Período (Não Cumulativo)")]
        ValorOutrasDeducoesPeriodoNaoCumulativo = 10,
        [Description("Valor Total da Contribuição Cumulativa do Período")]
        ValorTotalContribuicaoCumulativoPeriodo = 11,
        [Description("Valor Retido Fonte Deduzido No Período (Cumulativo)")]
        ValorRetidoDonteDeduzidoPeriodoCumulativo = 12,
        [Description("Valor de Outras Deduções no Período (Cumulativo)")]
        ValorOutrasDeducoesPeriodoCumulativo = 13,
        [Description("Valor da Apuração do Crédito Proporcional do PIS/COFINS")]
        ValorDaApuracaoCreditoPropporcionalPISCOFINS = 14,
        /// <summary>
        /// This alias has the value 8, the same as ValorTotalDaContribuicaoNaoCumulativaDevida. It
        /// has no Description of its own, so looking up the attribute through this member's name
        /// finds nothing. Enum.ToString on value 8 may return either name, because .NET does not
        /// say which name it picks when two names share a value.
        /// </summary>
        ValorDaContribuicaoNaoCumulativaDevida = ValorTotalDaContribuicaoNaoCumulativaDevida
    }
}
