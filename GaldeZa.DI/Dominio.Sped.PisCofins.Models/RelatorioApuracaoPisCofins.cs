using System;

namespace Dominio.Sped.PisCofins.Models
{
    /// <summary>O cabeçalho do relatório da apuração PIS/COFINS: o contribuinte, o período e o regime da escrituração.</summary>
    public class CabecalhoRelatorio
    {
        public string Contribuinte { get; set; }
        public string Cnpj { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFim { get; set; }
        public string Regime { get; set; }
    }

    /// <summary>Uma linha dos registros fiscais do relatório: os valores de um CST (por indicador de operação ou por registro e alíquota).</summary>
    public class DetalhesRelatorioRegistrosFiscais
    {
        public string Cst { get; set; }
        public string IndOper { get; set; }
        public string Registro { get; set; }
        public decimal ValorTotalItem { get; set; }
        public decimal BaseCalculoPis { get; set; }
        public decimal AliquotaPis { get; set; }
        public decimal ValorPis { get; set; }
        public decimal BaseCalculoCofins { get; set; }
        public decimal AliquotaCofins { get; set; }
        public decimal ValorCofins { get; set; }
    }

    /// <summary>A consolidação da contribuição do período (M200 ou M600) e o total de cada código de contribuição (M210 ou M610).</summary>
    public class ConsolidacaoContribuicaoPeriodo
    {
        public decimal ValorTotalContribuicaoNaoAcumulativaPeriodo { get; set; }
        public decimal ValorCreditoDescontoApuradoEscrituracao { get; set; }
        public decimal ValorCreditoDescontadoApuradoPeriodoAnterior { get; set; }
        public decimal ValorTotalContribuicaoNaoCumutavidaDevida { get; set; }
        public decimal ValorTotalContribuicaoNaoCumulativaRetidaFonte { get; set; }
        public decimal OutrasDeducoesRegimeNaoAcumulativo { get; set; }
        public decimal ValorContruicaoNaoCumulativoRecolherPagar { get; set; }
        public decimal ValorTotalContriuicaoCumulativaPeriodo { get; set; }
        public decimal ValorContribuicaoCumulativaRetidaFonteDeduzidoPeriodo { get; set; }
        public decimal OutrasDeducoesRegimeCumulativoPeriodo { get; set; }
        public decimal ValorContribuicaoCumulativaRecolherPagar { get; set; }
        public decimal ValotTotalContribuicaoRecolherPagarPeriodo { get; set; }
        public decimal Contribuicao1 { get; set; }
        public decimal Contribuicao2 { get; set; }
        public decimal Contribuicao3 { get; set; }
        public decimal Contribuicao4 { get; set; }
        public decimal Contribuicao31 { get; set; }
        public decimal Contribuicao32 { get; set; }
        public decimal Contribuicao51 { get; set; }
        public decimal Contribuicao52 { get; set; }
        public decimal Contribuicao53 { get; set; }
        public decimal Contribuicao54 { get; set; }
        public decimal Contribuicao71 { get; set; }
        public decimal Contribuicao72 { get; set; }
        public decimal Contribuicao99 { get; set; }
    }

    /// <summary>Um tipo de crédito na demonstração dos créditos: o M100 e o M500 do tipo lado a lado.</summary>
    public class DemostracaoCreditosCabecalho
    {
        public string CodigoTipoCredito { get; set; }
        public string DescricaoTipoCredito { get; set; }
        public decimal BaseCalculoPis { get; set; }
        public decimal BaseCalculoCofins { get; set; }
        public decimal BaseCalculoQuantidadePis { get; set; }
        public decimal BaseCalculoQuantidadeCofins { get; set; }
        public decimal AliquotaPis { get; set; }
        public decimal AliquotaCofins { get; set; }
        public decimal ValorTotalCreditoApuradoPis { get; set; }
        public decimal ValorTotalCreditoApuradoCofins { get; set; }
        public decimal ValorTotalAjustesAcrescimoPis { get; set; }
        public decimal ValorTotalAjustesAcrescimoCofins { get; set; }
        public decimal ValorTotalAjustesReducaoPis { get; set; }
        public decimal ValorTotalAjustesRecucaoCofins { get; set; }
        public decimal ValorTotalCreditoDisponivelPis { get; set; }
        public decimal ValorTotalCreditoDisponivelCofins { get; set; }
        public decimal ValorCreditoDisponivelDescontadoApuracaoPis { get; set; }
        public decimal ValorCreditoDisponivelDescontadoApuracaoCofins { get; set; }
        public decimal SalcoCreditoPeriodosFuturosPis { get; set; }
        public decimal SalcoCreditoPeriodosFuturosCofins { get; set; }
    }

    /// <summary>Uma base de cálculo do crédito (M105 e M505) dentro do seu tipo de crédito.</summary>
    public class DemostracaoCreditosLinha
    {
        public string TipoCredito { get; set; }
        public string Descricao { get; set; }
        public decimal ValorPis { get; set; }
        public decimal ValorCofins { get; set; }
    }
}
