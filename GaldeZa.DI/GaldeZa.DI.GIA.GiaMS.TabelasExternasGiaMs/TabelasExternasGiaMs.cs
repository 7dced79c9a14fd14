/*
 * Enum tables for the MS GIA cover delivery form, stock justification, justification code, GIA
 * type and its substituted and substitute variants, movement code and tax regime. Every member
 * carries an EnumDescription argument. In most of these enums that argument equals the numeric
 * value. JustificativaEstoqueEnum is the exception: it shifts the argument, so code that reads the
 * attribute gets a different number from code that reads the value.
 */
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Helpers.Enum;

namespace GaldeZa.DI.GIA.GiaMS.TabelasExternasGiaMs
{
    /// <summary>
    /// No member is 0, so an unset FormaEntregaGiaMSEnum field holds the default 0, which has no
    /// name.
    /// </summary>
    public enum FormaEntregaGiaMSEnum
    {
        [EnumDescription(1)]
        Mensal = 1,
        [EnumDescription(2)]
        Anual = 2
    }

    /// <summary>
    /// Here the attribute argument is one below the value. NaoComercializaMercadorias (0) carries
    /// null, EstoqueZerado (1) carries 0, and Outras has no explicit value, so it becomes 2 + 1 = 3
    /// and carries 2.
    /// </summary>
    public enum JustificativaEstoqueEnum
    {
        [EnumDescription(null)]
        NaoComercializaMercadorias = 0,
        [EnumDescription(0)]
        EstoqueZerado = 1,
        [EnumDescription(1)]
        EncerramentodeAtividades = 2,
        [EnumDescription(2)]
        Outras
    }

    public enum TipoCodigoJustificativaGiaEnum
    {
        /// <summary>
        /// 1 - Reativação de atividades 
        /// </summary>
        [EnumDescription(1)]
        ReativacaoAtividade = 1,

        /// <summary>
        /// 2 - Início de Atividades 
        /// </summary>
        [EnumDescription(2)]
        InicioAtividade = 2,

        /// <summary>
        /// 3 - Mudança da forma de entrega da GIA-MS 
        /// </summary>
        [EnumDescription(3)]
        MudancaFormaEntrega = 3
    }

    /// <summary>
    /// TipoGiaSubstituidaEnum below repeats these four names and values exactly, so a numeric cast
    /// between the two keeps the member name.
    /// </summary>
    public enum TipoGiaEnum
    {
        [EnumDescription(1)]
        Normal = 1,
        [EnumDescription(2)]
        Encerramento = 2,
        [EnumDescription(3)]
        Retificadora = 3,
        [EnumDescription(4)]
        SemMovimento = 4
    }

    public enum TipoGiaSubstituidaEnum
    {
        [EnumDescription(1)]
        Normal = 1,
        [EnumDescription(2)]
        Encerramento = 2,
        [EnumDescription(3)]
        Retificadora = 3,
        [EnumDescription(4)]
        SemMovimento = 4
    }

    /// <summary>
    /// Unlike the two enums above, this one has no 3, so a Retificadora value (3) converted from
    /// them has no name here.
    /// </summary>
    public enum TipoGiaSubstitutaEnum
    {
        [EnumDescription(1)]
        Normal = 1,
        [EnumDescription(2)]
        Encerramento = 2,
        [EnumDescription(4)]
        SemMovimento = 4
    }

    /// <summary>
    /// Códigos de movimentação utilizados na GIA-MS
    /// </summary>
    public enum TipoMovimentacaoCodigoEnum
    {
        /// <summary>
        /// 69 - ICMS em Operações de Entrada
        /// </summary>
        [EnumDescription(69)]
        Entrada = 69,

        /// <summary>
        /// 83 - ICMS em Operações de Saída
        /// </summary>
        [EnumDescription(83)]
        Saida = 83
    }

    /// <summary>
    /// Normal is 0, so an unset regime field reads as Normal.
    /// </summary>
    public enum TipoRegimeTributarioGiaEnum
    {
        [EnumDescription(0)]
        Normal = 0,
        [EnumDescription(1)]
        Estimativa = 1,
        [EnumDescription(2)]
        Microempresa = 2
    }
}
