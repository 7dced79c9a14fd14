/*
 * Describes the store a SEF file is built from: entity and period, layout, purpose, content and
 * profile choices, movements, ICMS, ICMS-ST and IPI assessment summaries and adjustments,
 * participants, items, units, natures, inventory, ECF data, and accounts. Every member except
 * LoadMoviment is a read-write property, so callers can fill or replace any part directly.
 * LoadMoviment takes no arguments, so anything it needs has to come from state the implementation
 * already holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Obberel.DI.B1.Documents;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.SefII;
using GaldeZa.DI.SefII.TabelaExternas;
using GaldeZa.DI.SEFII;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using CentroCusto = GaldeZa.DI.Sped.Models.CentroCusto;
using Item = GaldeZa.DI.Sped.Item;
using Unidade = GaldeZa.DI.Sped.Unidade;

namespace GaldeZa.DI.SefII
{
    public interface IStoreSef
    {
        /// <summary>
        /// EntidadeId and Entidade are set separately, and nothing in the contract keeps them
        /// pointing to the same entity.
        /// </summary>
        int EntidadeId { get; set; }
        Entidade Entidade { get; set; }
        /// <summary>
        /// DataInicio and DataFinal bound the period, and no ordering between them is enforced
        /// here.
        /// </summary>
        DateTime DataInicio { get; set; }
        DateTime DataFinal { get; set; }
        LayoutVersaoSefEnum VersaoLayout { get; set; }
        FinalidadeSpedFiscalEnum Finalidade { get; set; }
        ConteudoArquivoSefEnum ConteudoArquivo { get; set; }
        PerfilContribuinteSef PerfilContribuinte { get; set; }
        GuiaInformacoesEconomicoFiscaisEnum GuiaInformacoesEconomicoFiscaisEnum { get; set; }
        List<Movimento> Movimentos { get; set; }
        ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; }
        ApuracaoPeriodoResumo ResumoApuracaoIcmsSt { get; set; }
        ApuracaoPeriodoResumo ResumoApuracaoIpi { get; set; }
        List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        List<AjusteApuracaoMovimento> AjusteApuracaoIpi { get; set; }
        List<Participante> Participantes { get; set; }
        Estabelecimento Estabelecimento { get; set; }
        /// <summary>
        /// Holds a single Contabilista, not a list, despite the plural property name.
        /// </summary>
        Contabilista Contabilistas { get; set; }
        Responsavel Responsavel { get; set; }
        List<Unidade> Unidades { get; set; }
        List<Item> Items { get; set; }
        /// <summary>
        /// Typed as IList, so the implementation may supply any list type, not only List.
        /// </summary>
        IList<Natureza> NaturezasOperacoes { get; set; }
        List<InformacaoComplementar> InformacoesComplementares { get; set; }
        /// <summary>
        /// PlanoContas and CentroCustos are IEnumerable, so consumers can only enumerate them; no
        /// count or indexer is promised.
        /// </summary>
        IEnumerable<PlanoConta> PlanoContas { get; set; }
        IEnumerable<GaldeZa.DI.Sped.Models.CentroCusto> CentroCustos { get; set; }
        List<ReducaoZ> ReducoesZ { get; set; }
        List<EquipamentoEcf> EquipamentosEcfs { get; set; }
        List<GaldeZa.DI.SpedFiscal.InventarioFiscalItem> InventarioItens { get; set; }
        string CodigoBeneficiarioIcms { get; set; }
        string CodigoBeneficiarioIss { get; set; }
        /// <summary>
        /// Only one inventory id is held, alongside the InventarioItens list above.
        /// </summary>
        int InventarioId { get; set; }

        /// <summary>
        /// The only method on the store; it returns nothing, so its effect is seen only through the
        /// properties.
        /// </summary>
        void LoadMoviment();
    }
}
