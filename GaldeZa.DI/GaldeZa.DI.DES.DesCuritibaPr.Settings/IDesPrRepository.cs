/*
 * Settings for the Curitiba DES file. A store holds entity, establishments, period, declaration
 * type, movements, the people responsible and ICMS apuração data, with LoadMovimento as its one
 * method. A record contract extends IRegistroGia with a counter.
 */
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using TaxPlusEntities = GaldeZa.DI.Entidades;

namespace GaldeZa.DI.DES.DesCuritibaPr.Settings
{
    public interface IDesPrStore
    {
        int EntidadeId { get; set; }

        /// <summary>
        /// Holds a list of establishments, where the Barueri store keeps a single one.
        /// </summary>
        List<Estabelecimento> Estabelecimentos { get; set; }

        TaxPlusEntities.Entidade Entidade { get; set; }
        System.DateTime DataInicio { get; set; }

        System.DateTime DataFinal { get; set; }
        /// <summary>
        /// Plain int rather than an enum, so the property type accepts any integer.
        /// </summary>
        int TipoDeclaracao { get; set; }
        bool DesconsiderarNotasDeCuritiba { get; set; }
        System.Collections.Generic.List<Movimento> Movimentos { get; set; }
        Contabilista Contabilistas { get; set; }
        Responsavel Responsavel { get; set; }
        System.Collections.Generic.List<Item> ItensServico { get; set; }
       ApuracaoPeriodoResumo ResumoApuracaoIcmsSt { get; set; }
        ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        System.Collections.Generic.List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        System.Collections.Generic.List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }
        System.Collections.Generic.List<ApuracaoGiaRj> ApuracaoGiaRio { get; set; }
        int NumeroDaLinha { get; set; }
        void LoadMovimento();
    }
    /// <summary>
    /// Same shape as the Barueri record contract: IRegistroGia plus a settable Contador.
    /// </summary>
    public interface IRegistroDesPr : IRegistroGia
    {
        int Contador { get; set; }
    }
}
