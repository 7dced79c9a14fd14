/*
 * Contract for the ST GIA input store: entity, a list of responsible accountants, period and
 * reference date, GIA type, movements, establishments, ICMS-ST, DIFAL and FCP summaries and
 * details, adjustments, three flags and advance payments. Each of the four ObterMovimentoAnexo
 * methods returns a Movimento sequence. LoadMovimento has no parameters or result.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Contabilidade;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.GIA.GiaSt
{
    public interface IGiaStStore
    {
        int EntidadeId { get; set; }
        Entidade Entidade { get; set; }
        IList<Contabilista> Responsavel { get; set; }
        DateTime DataInicial { get; set; }
        DateTime DataFinal { get; set; }
        DateTime DataReferencia { get; set; }
        /// <summary>
        /// TipoGiaStEnum.Normal is 0, so an unset field reads as Normal.
        /// </summary>
        TipoGiaStEnum TipoGiaStId { get; set; }
        List<Movimento> Movimentos { get; set; }
        List<Estabelecimento> Estabelecimentos { get; set; }
        IEnumerable<Movimento> ObterMovimentoAnexoI();
        IEnumerable<Movimento> ObterMovimentoAnexoII();
        IEnumerable<Movimento> ObterMovimentoAnexoIII();
        IEnumerable<Movimento> ObterMovimentoAnexoIV();
        /// <summary>
        /// Here the ICMS-ST summary is a list, whereas the other stores hold a single
        /// ApuracaoPeriodoResumo.
        /// </summary>
        List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; }
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsStDetalhe { get; set; }
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDifalDetalhe { get; set; }
        List<ApuracaoPeriodoDetalhe> ResumoApuracaoFCPDetalhe { get; set; }
        List<AjusteApuracaoMovimento> AjusteApuracaoMovimento { get; set; }
        bool DistribuidoraCombustiveis { get; set; }
        bool RealizouTransferenciaOutraUf { get; set; }
        bool NaoGeraRegistroA0ParaUFSemIE { get; set; }
        decimal PagamentosAntecipados { get; set; }

        void LoadMovimento();

    }
}
