namespace GaldeZa.DI.Sped.Models
{
    /// <summary>
    /// Modelo para leitura dos valores de Territorializado - IPS
    /// </summary>
    public class ValoresAgregados
    {
        /// <summary>
        /// Código da Alíquota (0%, 2,5%, 5%)
        /// </summary>
        public string CodigoItemIPM { get; set; }
        /// <summary>
        /// Município a ser declarado - Emitente da NF
        /// </summary>
        public string Municipio { get; set; }
        /// <summary>
        /// Valor  a ser alocado para o item
        /// </summary>
        public decimal Valor { get; set; }
        /// <summary>
        /// Município a ser declardo - Destino da NF
        /// </summary>
        public string MunicipioGIA { get; set; }
        /// <summary>
        /// Índice de participação para rateio 
        /// </summary>
        public string IndiceParticipacao { get; set; }
    }
}
