/*
 * Parameters and loaded data for building a DAC declaration. It carries the entity, establishment
 * and period, the movements, accountant and responsible person, ICMS summaries with ICMS-ST, IPI,
 * DIFAL and FCP details, taxes to collect, fiscal documents used, start and end inventory items,
 * and an asset-liability financial report. Below them sit the values typed into the DAC1–DAC3 and
 * DAC4 panels. Only two members are methods, LoadMovimento and NaoPossuiMovimento; everything else
 * is a settable property that the implementer or caller must fill.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Apuracao.InormacoesAdicionais;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.SpedFiscal.SpedFiscal1700;
using GaldeZa.DI.Sped;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.DAC.Enuns;

namespace GaldeZa.DI.DAC.Settings
{
    public interface IParametroDac
    {
        int EntidadeId { get; set; }
        Estabelecimento Estabelecimento { get; set; }
        DateTime DataInicio { get; set; }
        DateTime DataFinal { get; set; }
        List<Movimento> Movimentos { get; set; }
        Contabilista Contabilista { get; set; }
        Responsavel Responsavel { get; set; }
        /// <summary>
        /// ICMS has one summary, while ICMS-ST on the next line has a list of them.
        /// </summary>
        ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; }
        List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        List<ApuracaoPeriodoInfAdicional> ResumoApuracaoIcmsInfAdicional { get; set; }
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; }
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsStDetalhe { get; set; }
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoIpiDetalhe { get; set; }
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoDifalDetalhe { get; set; }
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoFcpDetalhe { get; set; }
        List<ImpostoRecolhimento> ImpostosRecolhimento { get; set; }
        List<DocumentosFiscaisUtilizados1700> DocumentosFiscaisUtilizados { get; set; }
        /// <summary>
        /// Inventory items go here, while the panel keeps only the inventory ids in InventarioIniId
        /// and InventarioFinId.
        /// </summary>
        List<InventarioFiscalItem> InventarioItensInicial { get; set; }
        List<InventarioFiscalItem> InventarioFiscalItemsFinal { get; set; }
        List<RelFinanceiroDocument> RelFinanceiroDocumentAtivoPassivo { get; set; }

        /* PAINEL DAC1, DAC2, DAC3 */
        FinalidadeDacEnum FinalidadeArquivo { get; set; }
        /// <summary>
        /// An unset value defaults to 0, which is Mensal.
        /// </summary>
        PeriodicidadeDacEnum Periodicidade { get; set; }
        /// <summary>
        /// Members are Sim = 1 and Nao = 2, so an unset property holds 0, which matches neither.
        /// </summary>
        EncerramentoAtividadesDacEnum EncerramentoAtividades { get; set; }
        int QuantidadeEnquadramento { get; set; }
        decimal OutrasReceitas { get; set; }
        decimal BaseDeCalculoCreditoPresumido { get; set; }
        decimal DebitoSaidaCreditoPresumido { get; set; }
        decimal CreditoPresumido { get; set; }
        decimal SaldoDevedorCreditoPresumido { get; set; }
        decimal ImpostoARecolherCreditoPresumido { get; set; }
        bool ExisteCreditoPresumido { get; set; }
        int InventarioIniId { get; set; }
        int InventarioFinId { get; set; }

        /* PAINEL DAC4 */
        decimal ApuracaoLucroBruto { get; set; }
        /// <summary>
        /// Typed decimal rather than SistemaInventarioDacEnum (Anual 1, Periodico 2); any
        /// conversion between the two happens outside this contract.
        /// </summary>
        decimal SistemaInventario { get; set; }
        /// <summary>
        /// Also decimal rather than MetodoCalculoEstoqueDacEnum (CustoMedio 1, Peps 2).
        /// </summary>
        decimal MetodoCalculoEstoque { get; set; }
        int QuantidadeFuncionarios { get; set; }
        int AtivoPassivoId { get; set; }

        /// <summary>
        /// The flag is paired with the balance start and end dates that follow.
        /// </summary>
        bool BalancoCheck { get; set; }
        DateTime DataIniBalanco { get; set; }
        DateTime DataFimBalanco { get; set; }

        int RegInventarioCheck { get; set; }

        int NumeroMedidor { get; set; }
        int QuantidadeConsumo { get; set; }

        void LoadMovimento();
        bool NaoPossuiMovimento();
    }
}
