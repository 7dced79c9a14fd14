/*
 * Settings for the Barueri DES file. A version enum sits beside a store that gathers entity,
 * period, movements, the people responsible and ICMS apuração data behind settable properties,
 * with LoadMovimento as its one method. A record contract builds on IRegistroGia.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using TaxPlusEntities = GaldeZa.DI.Entidades;

namespace GaldeZa.DI.DES.DesBarueri.Settings
{
    public enum DesBarueriVersaoEnum
    {
        /// <summary>
        /// Value equals the version number, 3.
        /// </summary>
        Versao3 = 3
    }

    public interface IDesBarueriRepository
    {
        int EntidadeId { get; set; }
        int TipoOperacao { get; set; }
        Estabelecimento Estabelecimentos { get; set; }
        TaxPlusEntities.Entidade Entidade { get; set; }

        DateTime DataInicio { get; set; }
        DateTime DataFinal { get; set; }
        int VersaoArquvo { get; set; }
        List<Movimento> Movimentos { get; set; }
        Contabilista Contabilistas { get; set; }
        Responsavel Responsavel { get; set; }
        List<Item> ItensServico { get; set; }
        ApuracaoPeriodoResumo ResumoApuracaoIcmsSt { get; set; }
        ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }
        List<ApuracaoGiaRj> ApuracaoGiaRio { get; set; }
        int NumeroDaLinha { get; set; }

        void LoadMovimento();
    }

    /// <summary>
    /// Reuses the GIA record contract and adds a settable Contador.
    /// </summary>
    public interface IRegistroDesBarueri : IRegistroGia
    {
        int Contador { get; set; }
    }
}
