/*
 * Register kinds numbered 1 to 5 by position, not by register number: Registro4111 is 5, while
 * ConstantesCosif.REGISTRO_4010 holds 4010.
 */
using System.ComponentModel;

namespace GaldeZa.DI.COSIF.Dominio
{
    public enum TipoRegistroBacenEnum
    {
        /// <summary>
        /// Description gives the display text, such as "Registro 4010" for value 1.
        /// </summary>
        [Description("Registro 4010")]
        Registro4010 = 1,

        [Description("Registro 4016")]
        Registro4016 = 2,

        [Description("Registro 9010")]
        Registro9010 = 3,

        [Description("Registro 9011")]
        Registro9011 = 4,

        [Description("Registro 4111")]
        Registro4111 = 5
    }
}
