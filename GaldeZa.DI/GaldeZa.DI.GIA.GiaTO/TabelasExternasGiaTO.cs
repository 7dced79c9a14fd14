using GaldeZa.DI.Helpers.Enum;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaTO
{
    /// <summary>
    /// All three enums in this file start at 0, so their defaults are Normal, Fiscal and Unico.
    /// </summary>
    public enum TipoGiaToEnum
    {
        /// <summary>
        /// 0 - GIA Normal
        /// </summary>
        [EnumDescription(0)]
        Normal = 0,

        /// <summary>
        /// 1 - GIA Simples
        /// </summary>
        [EnumDescription(1)]
        Simples = 1
    }

    /// <summary>
    /// Indica o tipo de escrituração contábil. 
    /// </summary>
    public enum TipoEscrituracaoGiaToEnum
    {
        /// <summary>
        /// Livros Fiscais 
        /// </summary>
        [EnumDescription(0)]
        Fiscal = 0,

        /// <summary>
        /// Livros Contábeis
        /// </summary>
        [EnumDescription(1)]
        Contabil = 1
    }

    /// <summary>
    /// Indica o tipo de estabelecimento sendo informado na GIA. 
    /// </summary>
    public enum TipoEstabelecimentoGiaToEnum
    {
        /// <summary>
        /// Único
        /// </summary>
        [EnumDescription(0)]
        Unico = 0,

        /// <summary>
        /// Matriz
        /// </summary>
        [EnumDescription(1)]
        Matriz = 1,

        /// <summary>
        /// Filial
        /// </summary>
        [EnumDescription(2)]
        Filial = 2
    }
}
