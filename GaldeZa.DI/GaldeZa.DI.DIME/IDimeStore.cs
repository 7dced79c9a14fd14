/*
 * Contract for everything a DIME build reads about one entity and period: establishments,
 * movements, municipal codes, the accountant, ICMS apuração summaries and details, adjustments,
 * financial report documents, inventory, the declaration choices from the Enuns enums, and several
 * credit and fund totals. Almost every member is a settable property, so an implementation acts as
 * a shared mutable holder that callers fill and readers consume. The methods are LoadMovimento,
 * NaoPossuiMovimento and ExisteImpostoRecolherCreditoPresumido, a lookup keyed by
 * TipoCreditoAutorizacaoEspecial, and four ObterValor getters that each return one decimal.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.DIME.Settings;
using GaldeZa.DI.DIME.Settings.Dominio;
using GaldeZa.DI.DIME.Settings.Enuns;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal;

namespace GaldeZa.DI.DIME
{
    public interface IDimeStore
    {
        int EntidadeId { get; set; }
        List<Estabelecimento> Estabelecimentos { get; set; }
       
        Entidade Entidade { get; set; }
        /// <summary>
        /// Nothing in the contract requires DataInicio to fall before DataFinal. DataIniBalanco and
        /// DataFimBalanco form a second, separate range that sits beside BalancoCheck.
        /// </summary>
        DateTime DataInicio { get; set; }
        DateTime DataFinal { get; set; }
        List<Movimento> Movimentos { get; set; }
        List<CodigoMunicipioDime> CodigoMunicipioDimes { get; set; }
        Contabilista Contabilista { get; set; }

        /// <summary>
        /// Only the plain ICMS summary is a single object. The ST, DIFAL and sub-apuração summaries
        /// are lists, so each of them can carry several entries.
        /// </summary>
        ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; }
        List<ApuracaoPeriodoResumo> ResumoApuracaoicmsdifal { get; set; }
        List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSubApuracao { get; set; }

        List<InventarioFiscalItem> InventarioItens { get; set; }

        TipoDeclaracaoDimeEnum TipoDeclaracaoEnum { get; set; }
        RegimeApuracaoDimeEnum RegimeApuracaoEnum { get; set; }
        ApuracaoConsolidadaDimeEnum ApuracaoConsolidadaEnum { get; set; }
        TransferenciaCreditoPeriodoDimeEnum TransferenciaCreditoPeriodoEnum { get; set; }
        PossuiMovimentoDimeEnum PossuiMovimentoEnum { get; set; }
        SubstitutoTributarioDimeEnum SubstitutoTributarioEnum { get; set; }
        EscritaContabilDimeEnum EscritaContabilEnum { get; set; }
        List<AjusteApuracaoMovimento> AjusteDaApuracaoMov { get; set; }
        List<AjusteApuracao> AjusteDaApuracao { get; set; }
        List<AjusteApuracaoSFDIPI> AjusteApuracaoSfdipis { get; set; }
        List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }
        List<Imposto> Impostos { get; set; }
        List<RelFinanceiroDocument> RelFinanceiroDocumentAtivoPassivo { get; set; }
        List<RelFinanceiroDocument> RelFinanceiroDocumentResultado { get; set; }
        List<RelFinanceiroDocument> RelFinanceiroDocumentDespesas { get; set; }
        List<ClasseDeVencimentoDoCodigoDaReceita> ClasseDeVencimentoDoCodigoDaReceitas { get; set; }
        /// <summary>
        /// These ids sit beside the matching RelFinanceiroDocument lists and InventarioItens, but
        /// nothing here keeps an id and its list in agreement.
        /// </summary>
        int AtivoPassivoId { get; set; }
        int ResultadoId { get; set; }
        int DespesasId { get; set; }
        int InventarioId { get; set; }

        int QuantidadeFuncionarios { get; set; }
        /// <summary>
        /// Three independent setters. Nothing here derives EstoqueTotal from EstoqueInicial and
        /// EstoqueFinal, so whoever sets them must keep them consistent.
        /// </summary>
        decimal EstoqueInicial { get; set; }
        decimal EstoqueFinal { get; set; }
        decimal EstoqueTotal { get; set; }
        bool BalancoCheck { get; set; }
        DateTime DataIniBalanco { get; set; }
        DateTime DataFimBalanco { get; set; }
        decimal BaseDeCalculoCreditoPresumido { get; set; }
        decimal DebitoSaidaCreditoPresumido { get; set; }
        decimal CreditoPresumido { get; set; }
        decimal CreditoPresumidoCompensar { get; set; }
        decimal SaldoDevedorCreditoPresumido { get; set; }
        decimal ImpostoARecolherCreditoPresumido { get; set; }
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; }
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsStDetalhe { get; set; }
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalheSubApuracao { get; set; }
        
        List<Registro48Dime>  Registros48 { get; set; }
        bool InformacoesAdicionaisMunicipio { get;set;  }
        void LoadMovimento();
        bool NaoPossuiMovimento();
        bool PossuiCreditoPresumido { get; set; }
        decimal ValorCreditoDCIP { get; set; }
        decimal ValorCreditoCIAP { get; set; }
        decimal DebitoOperacaoImportacao { get; set; }
        decimal CreditoPagamentoAntecipadoImportacao { get; set; }
        /// <summary>
        /// Takes one of the three TipoCreditoAutorizacaoEspecial codes and returns a list of
        /// entries rather than a total.
        /// </summary>
        List<CreditosAutorizacaoEspeciais> ObterCreditosAutorizacaoEspeciais(TipoCreditoAutorizacaoEspecial tipoCreditoAutorizacaoEspecial);

        List<ConfiguracaoDimeReg36> Registro36Dime { get; set; }

        /// <summary>
        /// Members come in pairs of the same type: Registro36Dime with Registros36Anteriores, and
        /// DimeScSetting with DimeSettingtAnterior. The contract itself does not link the two
        /// members of a pair.
        /// </summary>
        List<ConfiguracaoDimeReg36> Registros36Anteriores { get; set; }

        DimeSCSetting  DimeScSetting { get; set; }

        
        DimeSCSetting DimeSettingtAnterior { get; set; }
        DIMEServico DimeServico { get; set; }
        decimal ValorFUMDES { get; set; }
        decimal ValorFUNDOSocial { get; set; }
        bool ExisteImpostoRecolherCreditoPresumido();
        decimal ObterValorSaldosDevedoresRecebidosEstabelecimentosConsolidados();
        decimal ObterValorCreditosPagamentoIndevidoPeriodoAnterior();
        decimal ObterValor130SaldoDevedorTransferidoEstabelecimentoConsolidador();
        decimal ObterValor150SaldoCredorTransferidoEstabelecimentoConsolidador();
        /// <summary>
        /// Unlike the ObterValor methods above, this total is a settable property rather than a
        /// method.
        /// </summary>
        decimal ValorCampo990Registro25 { get; set; }

    }
}
