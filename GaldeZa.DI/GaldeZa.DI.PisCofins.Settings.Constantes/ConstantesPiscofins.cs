/*
 * Holds PIS/COFINS lookup data as statics: a constant string and two dictionaries that map integer
 * enum values to the text GetDescription returns for them. One dictionary covers the
 * TipoDataContabilizacaoPISCOFINSEnum accounting-date options and the other covers the
 * CampoApuracaoPISCOFINSEnum apuração fields.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings.Constantes
{
    public class ConstantesPiscofins
    {
        /// <summary>
        /// Every member is static or const, so an instance carries no data.
        /// </summary>
        public ConstantesPiscofins()
        {
        }

        /// <summary>
        /// Because it is const, the value is copied into calling assemblies when they compile, so
        /// changing it means rebuilding them.
        /// </summary>
        public const string NenhumaDepreciacaoSelecionada = "Nenhum";

        /// <summary>
        /// Keys are boxed ints, not enum values, so a lookup must cast to int first; a boxed enum
        /// never equals a boxed int of the same number, and the lookup would miss. The dictionaries
        /// are filled the first time the class is used, and a repeated key makes the initializer
        /// throw, which surfaces as a TypeInitializationException.
        /// </summary>
        public static Dictionary<object, string> TiposDataContabilizacaoPISCOFINS = new Dictionary<object, string>()
        {
            { (int) TipoDataContabilizacaoPISCOFINSEnum.GerarLCMTodasDatasUltimoDiaMesApurado, ((Enum) TipoDataContabilizacaoPISCOFINSEnum.GerarLCMTodasDatasUltimoDiaMesApurado).GetDescription()},
            { (int) TipoDataContabilizacaoPISCOFINSEnum.GerarLCMTodasDatasIguaisRecolhimento, ((Enum) TipoDataContabilizacaoPISCOFINSEnum.GerarLCMTodasDatasIguaisRecolhimento).GetDescription()},
            { (int) TipoDataContabilizacaoPISCOFINSEnum.GerarLCMDatasUltimoDiaMesApuradoApenasVencimentoConformeRecolhimento, ((Enum) TipoDataContabilizacaoPISCOFINSEnum.GerarLCMDatasUltimoDiaMesApuradoApenasVencimentoConformeRecolhimento).GetDescription()}
        };
        /// <summary>
        /// Fourteen apuração fields, each keyed by its enum's int value and labelled with its
        /// GetDescription text.
        /// </summary>
        public static Dictionary<object, string> TiposCamposContabilizacaoPISCOFINS = new Dictionary<object, string>()
        {
            { (int) CampoApuracaoPISCOFINSEnum.ValorTotalContribuicaoRecolherPagarPeriodo,((Enum) CampoApuracaoPISCOFINSEnum.ValorTotalContribuicaoRecolherPagarPeriodo).GetDescription()},
            { (int) CampoApuracaoPISCOFINSEnum.ValorDaContribuicaoNaoCumulativoRecolherPagar,((Enum) CampoApuracaoPISCOFINSEnum.ValorDaContribuicaoNaoCumulativoRecolherPagar).GetDescription()},
            { (int) CampoApuracaoPISCOFINSEnum.ValorDaContribuicaoCumulativaRecolherPagar,((Enum) CampoApuracaoPISCOFINSEnum.ValorDaContribuicaoCumulativaRecolherPagar).GetDescription()},
            { (int) CampoApuracaoPISCOFINSEnum.SaldoCreditoUtilizarApuracaoFutura,((Enum) CampoApuracaoPISCOFINSEnum.SaldoCreditoUtilizarApuracaoFutura).GetDescription()},
            { (int) CampoApuracaoPISCOFINSEnum.ValorCreditoDescontadoPeriodoProprio,((Enum) CampoApuracaoPISCOFINSEnum.ValorCreditoDescontadoPeriodoProprio).GetDescription()},
            { (int) CampoApuracaoPISCOFINSEnum.ValorCreditoDescontadoPeriodoAnterior,((Enum) CampoApuracaoPISCOFINSEnum.ValorCreditoDescontadoPeriodoAnterior).GetDescription()},
            { (int) CampoApuracaoPISCOFINSEnum.ValorTotalDaContribuicaoNaoCumulativa, ((Enum) CampoApuracaoPISCOFINSEnum.ValorTotalDaContribuicaoNaoCumulativa).GetDescription()},
            { (int) CampoApuracaoPISCOFINSEnum.ValorTotalDaContribuicaoNaoCumulativaDevida, ((Enum) CampoApuracaoPISCOFINSEnum.ValorTotalDaContribuicaoNaoCumulativaDevida).GetDescription()},
            { (int) CampoApuracaoPISCOFINSEnum.ValorRetidoDonteDeduzidoPeriodoNaoCumulativo, ((Enum) CampoApuracaoPISCOFINSEnum.ValorRetidoDonteDeduzidoPeriodoNaoCumulativo).GetDescription()},
            { (int) CampoApuracaoPISCOFINSEnum.ValorOutrasDeducoesPeriodoNaoCumulativo, ((Enum) CampoApuracaoPISCOFINSEnum.ValorOutrasDeducoesPeriodoNaoCumulativo).GetDescription()},
            { (int) CampoApuracaoPISCOFINSEnum.ValorTotalContribuicaoCumulativoPeriodo, ((Enum) CampoApuracaoPISCOFINSEnum.ValorTotalContribuicaoCumulativoPeriodo).GetDescription()},
            { (int) CampoApuracaoPISCOFINSEnum.ValorRetidoDonteDeduzidoPeriodoCumulativo, ((Enum) CampoApuracaoPISCOFINSEnum.ValorRetidoDonteDeduzidoPeriodoCumulativo).GetDescription()},
            { (int) CampoApuracaoPISCOFINSEnum.ValorOutrasDeducoesPeriodoCumulativo, ((Enum) CampoApuracaoPISCOFINSEnum.ValorOutrasDeducoesPeriodoCumulativo).GetDescription()},
            { (int) CampoApuracaoPISCOFINSEnum.ValorDaApuracaoCreditoPropporcionalPISCOFINS, ((Enum) CampoApuracaoPISCOFINSEnum.ValorDaApuracaoCreditoPropporcionalPISCOFINS).GetDescription()}
        };
    }
}
