/*
 * Contract for the object that gathers the MS GIA inputs for one entity and period. It holds
 * header data such as delivery form, regime and GIA type, the substitution and delivery-change
 * details, and staff and payroll figures. It also holds movements, municipalities and the ICMS
 * period summary. LoadMovimento has no parameters or result, so whatever it reads or fills must go
 * through the store's own members or other state.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.GIA.GiaMS;
using GaldeZa.DI.GIA.GiaMS.TabelasExternasGiaMs;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.TabelasTemporarias;

namespace GaldeZa.DI.GIA.GiaMS
{
    public interface IStoreGiaMs
    {
        int EntidadeId { get; set; }
        Entidade Entidade { get; set; }
        DateTime DataInicial { get; set; }
        DateTime DataFinal { get; set; }
        FormaEntregaGiaMSEnum FormaEntrega { get; set; }
        TipoRegimeTributarioGiaEnum TipoRegimeTributarioId { get; set; }
        TipoGiaEnum TipoGia { get; set; }
        System.DateTime DataInicialSubstituida { get; set; }
        System.DateTime DataFinalSubstituida { get; set; }
        int QuantidadeFuncionarios { get; set; }
        decimal FolhaPagamento { get; set; }
        decimal EncargosTrabalhistas { get; set; }

        List<Movimento> Movimentos { get; set; }
        List<Municipio> Municipios { get; set; }
        ApuracaoPeriodoResumo ApuracaoIcms { get; set; }

        Numerico NumeroTipoGia { get; set; }

        TipoGiaSubstitutaEnum TipoGiaSubstituta { get; set; }

        TipoGiaSubstituidaEnum TipoGiaSubstituida { get; set; }
        FormaEntregaGiaMSEnum TipoFormaEntradaGiaSubstituida { get; set; }
        /// <summary>
        /// The change year is held as a DateTime, while the month sits apart in MesMudanca as a
        /// string.
        /// </summary>
        DateTime AnoMudanca { get; set; }
        string MesMudanca { get; set; }
        TipoCodigoJustificativaGiaEnum TipoCodigoJustificativa { get; set; }



        void LoadMovimento();

    }
}
