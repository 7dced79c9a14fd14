using System.ComponentModel;

namespace GaldeZa.DI.DECRED.Dominio.Enumeradores
{
    /// <summary>
    /// Tipo da Declaração exigido no Decred Arquivo
    /// </summary>
    public enum TipoDeclaracaoEnum
    {
        /// <summary>
        /// Original is 0, so an unset value reads as an original declaration.
        /// </summary>
        [Description("Declaração Original")]
        DeclaracaoOriginal = 0,

        [Description("Declaração Retificadora")]
        DeclaracaoRetificadora = 1
    }
}
