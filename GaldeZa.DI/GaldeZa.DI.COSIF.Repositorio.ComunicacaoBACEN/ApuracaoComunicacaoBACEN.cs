namespace GaldeZa.DI.COSIF.Repositorio.ComunicacaoBACEN
{
    /// <summary>
    /// Utilizado para comunicação com o BACEN
    /// </summary>
    public class ApuracaoComunicacaoBACEN
    {

        /// <summary>
        /// O Id da apuração
        /// </summary>
        public int ApuracaoId { get; set; }

        /// <summary>
        /// TipoAmbiente de desenvolvimento ou producao
        /// </summary>
        public int TipoAmbiente { get; set; }
    
        /// <summary>
        /// Token gerado anteriomente ao envio para liberar o arquivo
        /// </summary>
        public string TokenAutorizacao { get; set; }

        /// <summary>
        /// With no arguments, ApuracaoId and TipoAmbiente start at 0 and TokenAutorizacao at null
        /// until assigned.
        /// </summary>
        public ApuracaoComunicacaoBACEN()
        {
        }
    }
}
