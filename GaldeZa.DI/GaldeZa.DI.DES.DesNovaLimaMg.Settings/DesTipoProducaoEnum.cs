using System;
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using Entidade = GaldeZa.DI.Entidades.Entidade;

namespace GaldeZa.DI.DES.DesNovaLimaMg.Settings
{
    /// <summary>
    /// Values are 1 and 2, so the default of zero matches neither Producao nor Homologacao.
    /// </summary>
    public enum DesTipoProducaoEnum
    {
        Producao = 1,
        Homologacao = 2
    }


    /// <summary>
    /// Interface que define o repositório de configurações da geração do arquivo DES - Nova Lima MG
    /// </summary>
    public interface IDesNovaLimaMgStore
    {
        #region Propriedades

        /// <summary>
        /// Entidade
        /// </summary>
        int EntidadeId { get; set; }

        /// <summary>
        /// Estabelcimento
        /// </summary>
        List<Estabelecimento> Estabelecimentos { get; set; }

        /// <summary>
        /// Entidade para geração do arquivo
        /// </summary>
        Entidade Entidade { get; set; }

        /// <summary>
        /// Numero do arquivo
        /// </summary>
        int SequencialArquivo { get; set; }


        /// <summary>
        /// Start date of the declaration; DataFinal closes the period.
        /// </summary>
        DateTime DataInicio { get; set; }

        /// <summary>
        /// Data tinal da declaração.
        /// </summary>
        DateTime DataFinal { get; set; }

        /// <summary>
        /// Tipo da Declaração a ser gerada
        /// </summary>
        int TipoDeclaracao { get; set; }

        List<Movimento> Movimentos { get; set; }

        /// <summary>
        /// Contabilistas
        /// </summary>
        Contabilista Contabilistas { get; set; }

        /// <summary>
        /// Responsavel
        /// </summary>
        Responsavel Responsavel { get; set; }

        /// <summary>
        /// Cadastro de Itens de Serviços
        /// </summary>
        List<Item> ItensServico { get; set; }

        /// <summary>
        /// ST de icmsst
        /// </summary>
        ApuracaoPeriodoResumo ResumoApuracaoIcmsSt { get; set; }

        /// <summary>
        /// ST de Icms
        /// </summary>
        ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }

        /// <summary>
        /// Ajuste de apuração de movimento
        /// </summary>
        List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }

        /// <summary>
        /// Ajuste de Apuração por UF
        /// </summary>
        List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }


        /// <summary>
        /// The same ApuracaoGiaRj list type as the other DES stores.
        /// </summary>
        List<ApuracaoGiaRj> ApuracaoGiaRio { get; set; }

        /// <summary>
        /// Numero da linha para retorno na escrita.
        /// </summary>
        int NumeroDaLinha { get; set; }
        #endregion
        void LoadMovimento();

    }

    /// <summary>
    /// Adds only Contador to IRegistroGia, as the other DES record interfaces do.
    /// </summary>
    public interface IRegistroDesNovaLimaMg : IRegistroGia
    {
        int Contador { get; set; }
    }
}
