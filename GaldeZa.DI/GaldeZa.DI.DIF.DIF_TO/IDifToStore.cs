/*
 * Contract for the data behind a DIF-TO file. It holds the entity, establishment, accountant and
 * responsible party, and the ICMS adjustments and summaries. It also holds movements, inventory
 * lists for the current and previous period, file settings as enums, and cash and equity amounts.
 * Details of a change of municipality are kept too. LoadMovimento takes no arguments and returns
 * nothing, so its results reach callers only through these settable properties.
 */
namespace GaldeZa.DI.DIF.DIF_TO
{
    using Sped.Models;
    using System;
    using System.Collections.Generic;
    using Entidades;
    using Sped;
    using Apuracao;
    using ApuracaoAjustes;
    using SpedFiscal;

    public interface IDifToStore
    {

        int EntidadeId { get; set; }
        DateTime DataInicio { get; set; }
        DateTime DataFinal { get; set; }
        Entidade Entidade { get; set; }
        Estabelecimento Estabelecimento { get; set; }
        Contabilista Contabilista { get; set; }
        Responsavel Responsavel { get; set; }
        List<AjusteApuracao> AjusteApuracao { get; set; }
        List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        List<AjusteApuracaoMovimento> AjusteApuracaoMov { get; set; }
        List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }

        List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; }
        ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        /// <summary>
        /// ST summaries are held as a list, while the ICMS summary above is a single object.
        /// </summary>
        List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; }
        List<Movimento> Movimentos { get; set; }
        DateTime DataReferencia { get; set; }
        List<InventarioFiscalItem> EstoqueIncialAnterior { get; set; }
        List<InventarioFiscalItem> EstoqueFinalAnterior { get; set; }
        List<InventarioFiscalItem> EstoqueIncialAtual { get; set; }
        List<InventarioFiscalItem> EstoqueFinalAtual { get; set; }

        /// <summary>
        /// In TipoEscrituracaoDifToEnum, Full is an alias of Contabil, so both names hold 1 and
        /// compare equal.
        /// </summary>
        TipoEscrituracaoDifToEnum TipoEscrituracaoDifToEnum { get; set; }

        TipoEstabelecimentoDifToEnum TipoEstabelecimentoDifToEnum { get; set; }
        RetificacaoDifToEnum RetificacaoArquivoDifToEnum { get; set; }
        FinalidadeDifToEnum FinalidadeArquivoDifToEnum { get; set; }
        TipoDifToEnum TipoDifToEnum { get; set; }

        List<ApuracaoDifTo> ApuracaoDifTocantins { get; set; }
        List<InventarioFiscalItem> InventarioItensInicial { get; set; }
        List<InventarioFiscalItem> InventarioFiscalItemsFinal { get; set; }

        void LoadMovimento();

        int InventarioId { get; set; }

        int InventarioIniId { get; set; }

        int InventarioFinId { get; set; }

        decimal SaldoCaixaInicial { get; set; }

        decimal SaldoCaixaFinal { get; set; }

        decimal ValorPatrimonioLiquido { get; set; }

        bool PossuiMovimento { get; set; }

        bool MudancaDomicilio { get; set; }

        string CodIBGEMunicipioAnterior { get; set; }

        DateTime DataInicialMunicipioAnterior { get; set; }

        DateTime DataFinalMunicpioAnterior { get; set; }

        /// <summary>
        /// This int is separate from the RetificacaoArquivoDifToEnum property, whose members are 0
        /// and 1.
        /// </summary>
        int Retificacao { get; set; }
    }
}
