/*
 * Deserialized reply of the notes lookup: the file URL, a flag saying no movement exists, and the
 * raw response body copied in when there is none.
 */
namespace GaldeZa.DI.ImpressoraFiscal.IntegracaoWelmeLor
{
    public class RetornoDaConsultaApi
    {
        public string arquivoUrl { get; set; }

        public bool naoExisteMovimento { get; set; }

        public string Content { get; set; }
    }
}
