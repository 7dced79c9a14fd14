/*
 * Transmission and processing status codes for files sent to BACEN, each with a Portuguese
 * Description label. After Nenhum = 0 the codes rise in steps of 5 or 10, and ErroInterno is 99.
 * Because numeric order follows declaration order, comparing two values orders them as they are
 * listed here.
 */
namespace GaldeZa.DI.COSIF.Dominio.ComunicacaoBACEN
{
    public enum StatusEnvioArquivoBACENEnum
    {
        [System.ComponentModel.Description("Nenhum")]
        Nenhum = 0,

        [System.ComponentModel.Description("Protocolo Gerado")]
        ProtocoloGerado = 1,

        /// <summary>
        /// The identifier contains an accented í and must be written that way wherever it is
        /// referenced.
        /// </summary>
        [System.ComponentModel.Description("Arquivo Disponível para Download")]
        ArquivoDisponívelDownload = 2,

        /// <summary>
        /// The codes jump from 2 to 5, so 3 and 4 match no member.
        /// </summary>
        [System.ComponentModel.Description("Transmissão Iniciada")]
        TransmissaoIniciada = 5,

        [System.ComponentModel.Description("Transmissão Finalizada")]
        TransmissaoFinalizada = 10,

        [System.ComponentModel.Description("Arquivo Processo Montagem Ou Validação Formato")]
        ArquivoProcessoMontagemOuValidacaoFormato = 15,

        /// <summary>
        /// The member name ends in Bacen but its Description label does not, so display text and
        /// identifier differ.
        /// </summary>
        [System.ComponentModel.Description("Arquivo Recebido")]
        ArquivoRecebidoBacen = 20,

        [System.ComponentModel.Description("Arquivo Entregue Para Destinatário")]
        ArquivoEntregueParaDestinatario = 25,

        [System.ComponentModel.Description("Arquivo Processamento Aplicação Negocio")]
        ArquivoProcessamentoAplicaçãoNegocio = 30,

        [System.ComponentModel.Description("Arquivo Aceito")]
        ArquivoAceito = 35,

        /// <summary>
        /// From here the step is 10 (45, 55, 65), then 5 again for the download states (70, 75).
        /// </summary>
        [System.ComponentModel.Description("Arquivo Cancelado")]
        ArquivoCancelado = 45,

        [System.ComponentModel.Description("Arquivo Inconsistente")]
        ArquivoInconsistente = 55,

        [System.ComponentModel.Description("Arquivo Rejeitado")]
        ArquivoRejeitado = 65,

        [System.ComponentModel.Description("Download Iniciado")]
        DownloadIniciado = 70,

        [System.ComponentModel.Description("Download Finalizado")]
        DownloadFinalizado = 75,

        /// <summary>
        /// 99 sits apart from the sequence, so unknown stored values below it still match no
        /// member.
        /// </summary>
        [System.ComponentModel.Description("Erro Interno")]
        ErroInterno = 99,
    }
}
