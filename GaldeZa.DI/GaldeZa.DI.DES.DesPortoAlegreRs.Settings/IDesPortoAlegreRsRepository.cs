/*
 * Contracts for the Porto Alegre DES file. A store gathers entity, establishments, period,
 * escrituração type, movements and apuração data, with LoadMovimento as its only method. Blocks
 * and records form a tree in which each record holds fields and child records and writes itself
 * into an IStringBuilder. Movement records add an overload that also takes a list of
 * DesPortoAlegreRsSetting.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using TaxPlusEntities = GaldeZa.DI.Entidades;

namespace GaldeZa.DI.DES.DesPortoAlegreRs.Settings
{
    /// <summary>
    /// Escrituração type codes with explicit values that are not contiguous: 6 and 13 are absent,
    /// so casting such an int yields a value with no named member.
    /// </summary>
    public enum DesTipoEscrituracaoEnum
    {
        ReceitaBruta = 1,
        AgenciaPublicidadePropaganda = 2,
        AgenciaViagemOperadoraDeTurismo = 3,
        SubstTribNaoPrestadordeServicos = 4,
        OrgaoDaAdmPublica = 5,
        SociedadeDeProfissionais = 7,
        TaxiTransporteEscolar = 8,
        RegimeEspecialEmissaoBancoFinanceiraCorretora = 9,
        EquipamentoEmissorCupomFiscal = 10,
        ConstrucaoCivilIncorporacaoImobiliaria = 11,
        EntidadeImuneIsenta = 12,
        RegimeEstimativa = 14,
        ReceitaBrutaReducaoBaseCalculo = 15,
        SimplesNacional = 16,
        PlanosSaude = 17,
        SaloesBelezaBarbeariasCongeneres = 18,
        EscritorioContabilidadeSimplesNacional = 19
    }

    /// <summary>
    /// A block of the file that appends itself to a builder and exposes its top-level records.
    /// </summary>
    public interface IBlocoDesPortoAlegreRs : IBlocoArquivo
    {
        void AppendBlock(IStringBuilder stringBuilder);
       System.Collections.Generic.IList<IRegistroDesPortoAlegreRs> Registros { get; set; }
   }

    public interface IDesPortoAlegreRsStore
    {
        int EntidadeId { get; set; }

        List<Estabelecimento> Estabelecimentos { get; set; }
        TaxPlusEntities.Entidade Entidade { get; set; }
        System.DateTime DataInicio { get; set; }

        System.DateTime DataFinal { get; set; }
        /// <summary>
        /// Stored as int, not as DesTipoEscrituracaoEnum, so the property type accepts any integer.
        /// </summary>
        int TipoEscrituraracao { get; set; }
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

    public interface IRegistroDesPortoAlegreRs
    {
        System.Collections.Generic.IList<ICampo> Campos { get; set; }

        /// <summary>
        /// Child records, letting a record nest others of the same contract.
        /// </summary>
        System.Collections.Generic.IList<IRegistroDesPortoAlegreRs> Registros { get; set; }

        /// <summary>
        /// Flag named to suppress the line delimiter after this record.
        /// </summary>
        bool NotIncludeLineDelimiter { get; set; }

        void Append(IStringBuilder stringBuilder);

        /// <summary>
        /// Receives an Action over the builder along with the builder itself.
        /// </summary>
        void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore);
    }

    public interface IRegistroMovimentoDesPortoAlegreRs : IRegistroDesPortoAlegreRs
    {
        /// <summary>
        /// Overload that also receives the settings list for the movement being written.
        /// </summary>
        void Append(IStringBuilder stringBuilder, List<DesPortoAlegreRsSetting> movimento);
    }
}
