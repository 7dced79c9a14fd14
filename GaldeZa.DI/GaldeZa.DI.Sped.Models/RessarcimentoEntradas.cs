namespace GaldeZa.DI.Sped.Models
{
    /// <summary>
    /// Modelo para Leitura de Ressarcimento de entrada
    /// </summary>
    public class RessarcimentoEntradas
    {
        /// <summary>
        /// DocEntry do documento
        /// </summary>
        public int DocEntry { get; set; }
        /// <summary>
        /// ObjectType 
        /// </summary>
        public int ObjectType { get; set; }
        /// <summary>
        /// Id do item do imposto do campo IgnoreIt
        /// </summary>
        public int SequencialItem { get; set; }
        /// <summary>
        /// Código de restituição 
        /// </summary>
        public string CodRestituicao { get; set; }
        /// <summary>
        /// Quantidade a ser restituída
        /// </summary>
        public decimal QuantidadeItem { get; set; }
        /// <summary>
        /// Unidade de medida
        /// </summary>
        public string Unidade { get; set; }
        /// <summary>
        /// Valor Unitário do Imposto a ser restituído
        /// </summary>
        public decimal Unitario { get; set; }
        /// <summary>
        /// Valor do ICMS próprio suportado pelo contribuinte substituto nas operações anteriores
        /// </summary>
        public decimal ValorUnitarioICMSPropria { get; set; }
        /// <summary>
        /// Valor unitário da BC do ICMS ST
        /// </summary>
        public decimal ValorUnitarioBaseIcmsSt { get; set; }
        /// <summary>
        /// Valor unitário do ICMS ST
        /// </summary>
        public decimal ValorUnitarioValorIcmsSt { get; set; }
        /// <summary>
        /// Valor unitário do FCP do ICMS ST
        /// </summary>
        public decimal ValorUnitarioFcpIcmsSt { get; set; }
        /// <summary>
        /// Modelo da Arrecadação do ICMS ST
        /// </summary>
        public string modeloArrecadacao { get; set; }
        /// <summary>
        /// Número de arrecadação do ICMS ST
        /// </summary>
        public string NumeroArrecadacao { get; set; }
        /// <summary>
        /// Valor do IPI destacado na Nota de Entrada
        /// </summary>
        public decimal ValorIPIDestacado { get; set; }
        /// <summary>
        /// Código de restituição
        /// </summary>
        public string CodigoRestituicao { get; set; }
        /// <summary>
        /// Valor do FCP do ICMS ST
        /// </summary>
        public decimal ValorFcpIcmsST { get; set; }
    }
}
