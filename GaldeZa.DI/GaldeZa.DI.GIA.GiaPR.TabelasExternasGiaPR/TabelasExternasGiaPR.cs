/*
 * Enum tables for the PR GIA covering tax regime and GIA type; each member's EnumDescription
 * argument matches its numeric value.
 */
using GaldeZa.DI.Helpers.Enum;

namespace GaldeZa.DI.GIA.GiaPR.TabelasExternasGiaPR
{
    public enum TipoRegimeTributarioEnumPR
    {
        [EnumDescription(0)]
        Outros = 0,
        [EnumDescription(1)]
        MicroempresaseEmpresasdePequenoPorte = 1,
    }

    /// <summary>
    /// Neither member is 0, so an unset TipoGiaEnumPR field holds an unnamed value.
    /// </summary>
    public enum TipoGiaEnumPR
    {
        /// <summary>
        /// Normal
        /// </summary>
        [EnumDescription(43)]
        Normal = 43,

        /// <summary>
        /// Retificadora
        /// </summary>
        [EnumDescription(51)]
        Retificadora = 51
    }

}
