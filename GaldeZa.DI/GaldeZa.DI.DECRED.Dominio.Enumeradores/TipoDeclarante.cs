/*
 * Declarant kinds with numeric values 1 to 3, each with a Description text that can be read
 * through System.ComponentModel.
 */
using System.ComponentModel;

namespace GaldeZa.DI.DECRED.Dominio.Enumeradores
{
    /// <summary>
    /// Tipo de Declarante exigido no Decred Arquivo
    /// </summary>
    public enum TipoDeclaranteEnum
    {
        [Description("Pessoa Jurídica Emissora de Cartões de Crédito")]
        PJEmissoraCartaoCredito = 1,

        [Description("Pessoa Jurídica Responsável Pela Administração dos Estabelecimentos e Captura e Transmissão das Transações dos Cartões de Crédito")]
        PJAdministracaoEstabelecimentosCapturaCartaoCredito = 2,

        /// <summary>
        /// Value 3 stands for a declarant that fits both case 1 and case 2.
        /// </summary>
        [Description("Pessoa Jurídica Que Se Enquadra nas Situações 1 e 2")]
        PJSituacao1E2 = 3,
    }
}
