/*
 * Contract for the PR GIA input store: entity, accountant, period, GIA type and regime, movements,
 * ICMS summary, staff and payroll figures, and a count field. LoadMovimento and LoadApuracaoResumo
 * have no parameters or result, so their input and output go through the store's own members.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Contabilidade;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaPR
{
    public interface IStoreGiaPR
    {
        int EntidadeId { get; set; }
        Entidade Entidade { get; set; }
        Contabilista Contabilista { get; set; }
        DateTime DataInicial { get; set; }
        DateTime DataFinal { get; set; }
        TabelasExternasGiaPR.TipoGiaEnumPR TipoGiaId { get; set; }
        /// <summary>
        /// The regime enum's Outros member is 0, so an unset TipoRegimeTributarioId reads as
        /// Outros.
        /// </summary>
        TabelasExternasGiaPR.TipoRegimeTributarioEnumPR TipoRegimeTributarioId { get; set; }        
        List<Movimento> Movimentos { get; set; }
        ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        int QuantidadeFuncionarios { get; set; }
        decimal ValorFolhaPagamento { get; set; }
        int QuantidadeRegistros2 { get; set; }

        void LoadMovimento();
        void LoadApuracaoResumo();
        bool IsOutros();

    }
}
