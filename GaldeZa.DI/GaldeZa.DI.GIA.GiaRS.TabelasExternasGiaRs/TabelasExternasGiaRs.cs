using System;
using GaldeZa.DI.Dao;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Helpers.Enum;
using GaldeZa.DI.Sped;
using GaldeZa.DI.TabelasTemporarias;

namespace GaldeZa.DI.GIA.GiaRS.TabelasExternasGiaRs
{
    #region | Enum |

    /// <summary>
    /// Annex types numbered 1 to 6, each with a matching description. There is no 0 member, so the
    /// default is not a valid annex.
    /// </summary>
    public enum TipoAnexoEnum
    {
        /// <summary>
        /// 1 - Demonstrativo de transferências recebidas de estabelecimentos do Grupo
        /// </summary>
        [EnumDescription(1)]
        TransferenciasRecebimentos = 1
        ,
        /// <summary>
        /// 2 - Demonstrativo de Créditos presumidos
        /// </summary>
        [EnumDescription(2)]
        CreditosPresumidos = 2
        ,
        /// <summary>
        /// 3 - Demonstrativo de isenções concedidas - Isenção do imposto nas saídas efetuadas subsequentemente à aquisição efetuada sem o pagamento do imposto. 
        /// </summary>
        [EnumDescription(3)]
        IsencaoSaidas = 3
        ,
        /// <summary>
        /// 4 - Demonstrativo de Outras saídas registradas no RUDFTO
        /// </summary>
        [EnumDescription(4)]
        OutrasSaidas = 4
        ,
        /// <summary>
        /// 5 - Demonstrativo de Outros Créditos
        /// </summary>
        [EnumDescription(5)]
        OutrosCreditos = 5
        ,
        /// <summary>
        /// 6 - Demonstrativo de Outros Débitos
        /// </summary>
        [EnumDescription(6)]
        OutrosDebitos = 6
    }

    #endregion

}
