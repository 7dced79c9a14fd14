/*
 * Settings and loaded data for building a DIEF PA declaration, exposed as read-write properties
 * with no logic of their own. The first region holds the period, the parties, the apuracao
 * adjustments and summaries, the ECF data, the movements and four inventory lists. LoadMovimento,
 * in the same region, takes no arguments and returns nothing. The remaining members are flags,
 * enum selections and decimal amounts. Every property has a setter, so any list can be replaced
 * wholesale or set to null by a caller.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal;

namespace GaldeZa.DI.DiefPA.Settings
{
    public interface IDiefPaStore
    {
        #region Propriedade do Projeto


        int EntidadeId { get; set; }
        
        DateTime DataInicio { get; set; }

        DateTime DataFinal { get; set; }

        Entidade Entidade { get; set; }

        Estabelecimento Estabelecimento { get; set; }

        /// <summary>
        /// Despite its plural name, this property holds a single Contabilista.
        /// </summary>
        Contabilista Contabilistas { get; set; }

        Responsavel Responsavel { get; set; }

        List<AjusteApuracao> AjusteDaApuracao { get; set; }

        List<AjusteApuracaoMovimento> AjusteDaApuracaoMov { get; set; }

        List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }

        List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; }

        List<Imposto> Impostos { get; set; }

        /// <summary>
        /// The plain and the St summaries are separate properties of the same type.
        /// </summary>
        ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }

        ApuracaoPeriodoResumo ResumoApuracaoIcmsSt { get; set; }

        List<ReducaoZ> ReducoesZ { get; set; }

        List<EquipamentoEcf> EquipamentosEcfs { get; set; }

        List<Movimento> Movimentos { get; set; }

        /// <summary>
        /// Four independent inventory lists: the previous and current periods, each with an initial
        /// and a final list.
        /// </summary>
        List<InventarioFiscalItem> EstoqueIncialAnterior { get; set; }

        List<InventarioFiscalItem> EstoqueFinalAnterior { get; set; }

        List<InventarioFiscalItem> EstoqueIncialAtual { get; set; }

        List<InventarioFiscalItem> EstoqueFinalAtual { get; set; }

        void LoadMovimento();

        #endregion


        int InventarioId { get; set; }

        bool PossuiMovimento { get; set; }

        bool AnexoIMensalDeclaracaoSemServico { get; set; }

        bool AnexoIAnualDeclaracaoSemServico { get; set; }

        bool AnexoIIIDeclaracaoSemReceitas { get; set; }

        bool AnexoVSemOperacoesCartaoCreditoDebito { get; set; }

        bool TrocouMunicipio { get; set; }

        /// <summary>
        /// Each of these properties shares its enum type's name, and C# picks the type or the
        /// property by context. TipoDeclaracao, TipoTributacao and FormaEscrituracao start at 1, so
        /// 0 names none of their members. TipoContribuinte has 0 as ContribuinteNormal.
        /// </summary>
        TipoDeclaracaoDiefEnum TipoDeclaracaoDiefEnum { get; set; }

        TipoTributacaoDiefEnum TipoTributacaoDiefEnum { get; set; }

        FormaEscrituracaoDiefEnum FormaEscrituracaoDiefEnum { get; set; }

        TipoContribuinteDiefEnum TipoContribuinteDiefEnum { get; set; }

        /// <summary>
        /// These are decimal rather than double, so sums of money avoid binary rounding.
        /// </summary>
        decimal OutrasReceitasMes { get; set; }

        decimal IcmsDiferenciado { get; set; }

        decimal IcmsDiferenciadoStInterna { get; set; }
    }
}
