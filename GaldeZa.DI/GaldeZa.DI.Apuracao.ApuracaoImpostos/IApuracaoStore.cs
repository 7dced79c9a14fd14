/*
 * Holds the shared state of a tax assessment run: the entity, the date range, the period status
 * and ids, the movements and reference data, and per-tax summary lists. Most summaries pair the
 * current period with a previous-period list. Every member is a read-write property except
 * LoadMoviment, the single method, whose work is left to implementations. Callers and
 * implementations read and replace these lists through the same instance, so whoever assigns a
 * list owns what later readers see.
 */
using System;
using System.Collections.Generic;
using GaldeZa.Dominio.AjusteApuracaoMov;
using AjusteApuracaoMovimento = GaldeZa.Dominio.AjusteApuracaoMov.AjusteApuracaoMovimento;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Apuracao.InormacoesAdicionais;
using GaldeZa.DI.TabelasTemporarias;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public interface IApuracaoStore
    {
        int EntidadeId { get; set; }

        /// <summary>
        /// DataInicio and DataFinal bound the assessment period; nothing here enforces that the
        /// start comes before the end.
        /// </summary>
        DateTime DataInicio { get; set; }

        DateTime DataFinal { get; set; }

        /// <summary>
        /// An unset value is 0, which is StatusPeriodoEnum.Nenhum rather than Aberto (1) or Fechado
        /// (2).
        /// </summary>
        StatusPeriodoEnum Processo { get; set; }

        int ImpostoId { get; set; }

        int ApuracaoPeriodoId { get; set; }

        List<Movimento> Movimentos { get; set; }

        List<Participante> Participantes { get; set; }

        Estabelecimento Estabelecimento { get; set; }

        List<Municipio> Municipios { get; set; }

        /// <summary>
        /// Contabilistas and Ressarcimentos are typed as IList, so an implementation may assign an
        /// array or another IList, not only a List.
        /// </summary>
        IList<Contabilista> Contabilistas { get; set; }

        List<Unidade> Unidades { get; set; }

        List<Item> Items { get; set; }

        List<Imposto> Impostos { get; set; }

        List<ImpostoRecolhimento> ImpostosRecolhimento { get; set; }

        List<MovimentoAjusteVinculado> ImpostosMovimentoAjuste { get; set; }

        List<IndicadorApuracaoICMS> IndicadorApuracao { get; set; }

        List<ApuracaoPeriodo> ApuracaoPeriodos { get; set; }

        /// <summary>
        /// Shares its element type with ApuracaoPeriodos, so only the property chosen tells the two
        /// sets apart.
        /// </summary>
        List<ApuracaoPeriodo> ApuracaoPeriodosEntidades { get; set; }

        List<ApuracaoPeriodoInfAdicional> ApuracaoPeriodoInfAdicionalICMS { get; set; }

        List<ApuracaoPeriodoInfAdicionalAutomatico> ApuracaoPeriodoInfAdicionalAutomaticoICMS { get; set; }

        List<ApuracaoPeriodoResumo> ResumoApuracaoicms { get; set; }

        /// <summary>
        /// Lists named with periodoanterior or Anterior hold the previous period's summaries,
        /// beside the current-period list of the same tax.
        /// </summary>
        List<ApuracaoPeriodoResumo> ResumoApuracaoicmsperiodoanterior { get; set; }

        List<ApuracaoPeriodoResumo> ResumoApuracaoicmsdifal { get; set; }

        List<ApuracaoPeriodoResumo> ResumoApuracaoicmsdifalperiodoanterior { get; set; }

        List<ApuracaoPeriodoResumo> ResumoApuracaoipi { get; set; }

        List<ApuracaoPeriodoResumo> ResumoApuracaoipiperiodoanterior { get; set; }

        List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; }

        List<ApuracaoPeriodoResumo> ResumoApuracaoIcmStperiodoanterior { get; set; }

        List<ApuracaoPeriodoResumo> ResumoApuracaoFcp { get; set; }
        List<ApuracaoPeriodoResumo> ResumoApuracaoFcpperiodoanterior { get; set; }

        List<ApuracaoPeriodoResumo> ResumoApuracaoSubApuracao { get; set; }

        List<ApuracaoPeriodoResumo> ResumoApuracaoSubApuracaoAnterior { get; set; }

        List<ApuracaoPeriodoResumo> ResumoApuracaoFUST { get; set; }

        List<ApuracaoPeriodoResumo> ResumoApuracaoFUSTPeriodoanterior { get; set; }

        List<ApuracaoPeriodoResumo> ResumoApuracaoFUNTTEL { get; set; }

        List<ApuracaoPeriodoResumo> ResumoApuracaoISS { get; set; }

        List<ApuracaoPeriodoResumo> ResumoApuracaoISSAnterior { get; set; }

        List<AjusteApuracaoMovimento> AjusteDaApuracaoMov { get; set; }

        List<ApuracaoPeriodoResumo> ResumoApuracaoICMSSTRE { get; set; }

        List<ApuracaoPeriodoResumo> ResumoApuracaoICMSSTREPeriodoanterior { get; set; }

        List<AjusteApuracao> AjusteDaApuracao { get; set; }

        List<AjusteApuracaoSFDIPI> AjusteApuracaoSfdipis { get; set; }

        List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }

        List<UsageCreditoEstimulo> UtilizacaoCreditoEstimulo { get; set; }

        List<UtilizacaoProcesso> UtilizacaoProcessos { get; set; }

        IList<Ressarcimento> Ressarcimentos { get; set; }

        /// <summary>
        /// The interface does not say which lists this method fills, so readers should check the
        /// implementation before relying on Movimentos afterwards.
        /// </summary>
        void LoadMoviment();

        /// <summary>
        /// A decimal, so it reads 0 until assigned.
        /// </summary>
        decimal ValorAJusteFCP { get; set; }
    }
}
