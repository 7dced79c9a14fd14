/*
 * Declares two contracts for the Rio de Janeiro DES output. One is a mutable store holding an
 * entity's period, establishment, movements, ICMS and ICMS-ST summaries, adjustments and a running
 * line number. The other extends the GIA record contract with a counter.
 */
namespace GaldeZa.DI.DES.DesRioJaneiroRj.Settings
{
    using System.Collections.Generic;
    using Apuracao;
    using ApuracaoAjustes;
    using Entidades;
    using GIA.GiaSP;
    using Sped;
    using Sped.Models;

    #region :: Interfaces ::

    public interface IDesRioJaneiroRjRepository
    {
        #region :: Propriedades ::

        int EntidadeId { get; set; }
        Estabelecimento Estabelecimentos { get; set; }
        Entidade Entidade { get; set; }
        System.DateTime DataInicio { get; set; }
        System.DateTime DataFinal { get; set; }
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

        #endregion

        #region :: Métodos ::

        /// <summary>
        /// Takes no arguments and returns nothing, so whatever it loads can only reach callers
        /// through the settable properties above.
        /// </summary>
        void LoadMovimento();

        #endregion
    }

    #endregion

    #region :: Interfaces ::

    public interface IRegistroDesRioJaneiroRj : IRegistroGia
    {
        /// <summary>
        /// Adds a settable counter on top of the members inherited from IRegistroGia.
        /// </summary>
        int Contador { get; set; }
    }

    #endregion
}
