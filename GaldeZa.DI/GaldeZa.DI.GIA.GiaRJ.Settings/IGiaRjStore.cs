/*
 * Contract for the RJ GIA input store: entity and establishments, period, movements, accountant,
 * responsible party, separate ICMS and ICMS-ST period summaries, and three adjustment lists. Its
 * start date is named DataInicio, not DataInicial as in the PR and MS stores.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Contabilidade;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.GiaRJ.FieldsAttribute;
using GaldeZa.DI.GIA.GiaSP.Registros;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.GIA.GiaRJ.Settings
{
    public interface IGiaRjStore
    {
        int EntidadeId { get; set; }
        List<Estabelecimento> Estabelecimentos { get; set; }
        Entidade Entidade { get; set; }
        DateTime DataInicio { get; set; }
        DateTime DataFinal { get; set; }
        List<Movimento> Movimentos { get; set; }
        /// <summary>
        /// Holds one Contabilista despite the plural name.
        /// </summary>
        Contabilista Contabilistas { get; set; }
        Responsavel Responsavel { get; set; }
        ApuracaoPeriodoResumo ResumoApuracaoIcmsSt { get; set; }
        ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        List<ApuracaoAjustes.AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        List<ApuracaoAjustes.AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }
        List<ApuracaoAjustes.ApuracaoGiaRj> ApuracaoGiaRio { get; set; }

        void LoadMovimento();
    }
}
