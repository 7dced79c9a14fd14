/*
 * Contract for the RS GIA parameter store: entity, accountant, period and reference date, GIA
 * type, movements, items, annexes, establishments, ICMS summary, adjustment and apuração lists,
 * staff, payroll, activity dates and billing. LoadMovimento and LoadApuracaoResumo have no
 * parameters or result, so their data goes through these members.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Contabilidade;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.GiaRS.TabelasExternasGiaRs;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.GIA.GiaRS
{
    public interface IParametroGiaRS
    {
        int EntidadeId { get; set; }
        Entidade Entidade { get; set; }
        Contabilista Contabilista { get; set; }
        DateTime DataInicial { get; set; }
        DateTime DataFinal { get; set; }
        DateTime DataReferencia { get; set; }
        /// <summary>
        /// TipoGiaRsEnum.Normal is 0, so an unset TipoGiaId reads as Normal.
        /// </summary>
        TipoGiaRsEnum TipoGiaId { get; set; }
        List<Movimento> Movimentos { get; set; }
        List<Item> Items { get; set; }
        List<AnexosGiaRs> AnexosGiaRses { get; set; }
        List<Estabelecimento> Estabelecimentos { get; set; }
        Apuracao.ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }
        List<AjusteApuracao> AjusteApuracaos { get; set; }
        List<ApuracaoGiaRs> ApuracaoGiaRses { get; set; }        

        int QuantidadeFuncionarios { get; set; }
        decimal ValorFolhaPagamento { get; set; }
        /// <summary>
        /// The activity start and end dates, and the substitution-operation answer below them, are
        /// strings, not DateTime or bool.
        /// </summary>
        string InicioAtividade { get; set; }
        string TerminoAtividade { get; set; }
        string RealizouOperSubsTrib { get; set; }
        decimal Faturamento { get; set; }

        int GetSequencial();
        void LoadMovimento();
        void LoadApuracaoResumo();        
    }
}
