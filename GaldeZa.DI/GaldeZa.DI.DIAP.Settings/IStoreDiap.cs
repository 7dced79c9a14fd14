/*
 * Contract for the data a DIAP file is built from. It holds the entity, period, establishment and
 * movements, plus the initial and final inventory lists beside their ids. It also holds the ICMS
 * and ICMS-ST summaries, the adjustments and the DIAP enum choices. Employee and cash counts are
 * kept for the start and the end, along with yes/no flags about the period's activity.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal;

namespace GaldeZa.DI.DIAP.Settings
{
    public interface IStoreDiap
    {
        int EntidadeId { get; set; }
        DateTime DataInicio { get; set; }
        DateTime DataFinal { get; set; }
        Estabelecimento Estabelecimento { get; set; }
        List<Movimento> Movimentos { get; set; }
        int InventarioInicialId { get; set; }
        List<InventarioFiscalItem> InventarioInicial { get; set; }
        int InventarioFinalId { get; set; }
        List<InventarioFiscalItem> InventarioFinal { get; set; }
        ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        ApuracaoPeriodoResumo ResumoApuracaoIcmsSt { get; set; }
        List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        List<AjusteApuracao> AjusteApuracaos { get; set; }
        DiapPeriodicidadeEnum DiapPeriodicidadeEnum { get; set; }
        DiapMotivoEnum DiapMotivoEnum { get; set; }
        DiapTipoEnum DiapTipoEnum { get; set; }
        DiapOrigemDestinoEnum DiapOrigemDestinoEnum { get; set; }
        /// <summary>
        /// Destination uses the same enum type as the origin property above, so both draw on one
        /// code list.
        /// </summary>
        DiapOrigemDestinoEnum DiapDestinoEnum { get; set; }
        int FuncionariosInicio { get; set; }
        int FuncionariosFim { get; set; }
        int CaixaInicio { get; set; }
        int CaixaFim { get; set; }
        bool HouveMovimentacaoEntradaSaida { get; set; }
        bool HouveReducaoBaseCalculo { get; set; }
        bool HouveOperacaoInterestadual { get; set; }
        bool HouveMovimentacaoEstoque { get; set; }

        /// <summary>
        /// Returns nothing, so any loaded data is exposed only through the settable properties.
        /// </summary>
        void LoadMovimento();
    }
}
