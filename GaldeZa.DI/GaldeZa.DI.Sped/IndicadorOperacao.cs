using System.ComponentModel;

namespace GaldeZa.DI.Sped
{
    /// <summary>
    /// TABELA 3.1 – Código indicador do tipo de operação
    /// </summary>
    public enum IndicadorOperacaoEnum
    {
        /// <summary>naoDefinido</summary>
        [Description("Não Definido")]
        naoDefinido = -1,
        /// <summary>Entrada</summary>
        [Description("Entrada")]
        Entrada,

        /// <summary>Saída</summary>
        [Description("Saída")]
        Saida,

        /// <summary>Ambos</summary>
        [Description("Entrada e Saída")]
        Ambos
    }

    /// <summary>
    /// Entrada is "0" and Saida "1", the same digits as the Entrada and Saida values of
    /// IndicadorOperacaoEnum; there is no constant for Ambos.
    /// </summary>
    public static class IndicadorOperacaoMovimento
    {
        /// <summary>Entrada</summary>
        public const string Entrada = "0";
        /// <summary>Saída</summary>
        public const string Saida = "1";
    }
}
