using GaldeZa.DI.Helpers.Enum;

namespace GaldeZa.DI.GIA.GiaSt
{
    #region | Enum |

    /// <summary>
    /// Descriptions equal values. Normal (0) is the default of an unset field.
    /// </summary>
    public enum TipoGiaStEnum
    {
        /// <summary>
        /// (0)Normal
        /// </summary>
        [EnumDescription(0)]
        Normal = 0,
        /// <summary>
        /// (1)Sem Movimento
        /// </summary>
        [EnumDescription(1)]
        SemMovimento = 1,
        /// <summary>
        /// (2)De Retificação
        /// </summary>
        [EnumDescription(2)]
        Retificacao = 2
    }

    #endregion
}
