/*
 * Parameters and loaded data for a DMA BA declaration: the period, establishment, movements,
 * contabilistas, apuracao summaries, adjustments and inventory, plus choices such as Retificadora,
 * the two filling enums and StatusEstoque. Unlike the DIEF store, ResumoApuracaoIcmsSt here is a
 * list while ResumoApuracaoIcms is a single summary.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal;

namespace GaldeZa.DI.DmaBA.Settings
{
    public interface IParametroDmaBA
    {
        int EntidadeId { get; set; }

        Estabelecimento Estabelecimento { get; set; }
        
        DateTime DataInicio { get; set; }
        
        DateTime DataFinal { get; set; }

        List<Movimento> Movimentos { get; set; }

        IList<Contabilista> Contabilistas { get; set; }

        ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }

        List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; }

         List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }

        List<InventarioFiscalItem> InventarioItensInicial { get; set; }

        List<InventarioFiscalItem> InventarioItensFinal { get; set; }

        List<InventarioFiscal> Inventario { get; set; }

        /// <summary>
        /// Retificadora is an int here, whereas the DIRF and DMED stores use a bool.
        /// </summary>
        int Retificadora { get; set; }

        MotivoPreenchimentoDmaEnum MotivoPreenchimento { get; set; }

        ObrigacaoPreenchimentoDmaEnum InformacoesContribuinte { get; set; }

        /// <summary>
        /// Both dates are non-nullable, so an unset value is DateTime.MinValue, never null.
        /// </summary>
        DateTime EncerramentoBalanco{ get; set; }

        DateTime DataReferencia { get; set; }

        /// <summary>
        /// Inventory ids kept beside the InventarioItensInicial and InventarioItensFinal lists.
        /// </summary>
        int InventarioFiscalIdInicial { get; set; }

        int InventarioFiscalIdFinal { get; set; }

        StatusEstoqueDmaEnum StatusEstoque { get; set; }

        List<int> OutrasSaidasDentroEstadoParaIgnorar { get; set; }

        void LoadMovimento();

    }
}
