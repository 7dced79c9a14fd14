/*
 * Lists Sintegra contributor types numbered 1 to 3, so 0 is not a named member.
 */
namespace GaldeZa.DI.Sintegra
{
    public enum TipoContriuinteSintegraEnum
    {
        /// <summary>RegimeSimples</summary>
        RegimeSimples = 1,

        /// <summary>RegimeNormal</summary>
        RegimeNormal,

        /// <summary>RegimeSuperior</summary>
        RegimeSuperior
    }
}
