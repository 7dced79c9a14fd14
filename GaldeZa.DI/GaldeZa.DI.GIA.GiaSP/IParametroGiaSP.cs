/*
 * Contract for the SP GIA parameter store: entity, period and a reference date, regime and GIA
 * type, separate ICMS and ICMS-ST summaries, adjustment movements, sub-item codes, movements,
 * municipalities, export declarations and aggregated values. LoadMovimento has no parameters or
 * result, so its data goes through these members.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.DeclaracaoExportacoes;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Helpers.Enum;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.TabelasTemporarias;

namespace GaldeZa.DI.GIA.GiaSP
{
    public interface IParametroGiaSP
    {
        int EntidadeId { get; set; }
        DateTime DataInicio { get; set; }
        DateTime DataFinal { get; set; }
        DateTime DataRerenciaInicial { get; set; }
        Entidade Entidade { get; set; }
        RegimeTributarioGiaSpEnum RegimeTributarioId { get; set; }
        TipoGiaSpEnum TipoGiaId { get; set; }
        ApuracaoPeriodoResumo ApuracaoIcms { get; set; }
        ApuracaoPeriodoResumo ApuracaoIcmsSt { get; set; }        
        List<AjusteApuracaoMovimento> AjusteApuracaoMovimentos { get; set; }
        List<GiaCodigosSubItem> GiaCodigosSubItems { get; set; }
        List<Movimento> Movimentos { get; set; }
        List<Municipio> Municipios { get; set; }
        List<DeclaracaoExportacao> DeclaracaoExportacaos { get; set; }
        List<ValoresAgregados> ValoresAgregados { get; set; }

        void LoadMovimento();
    }
}
