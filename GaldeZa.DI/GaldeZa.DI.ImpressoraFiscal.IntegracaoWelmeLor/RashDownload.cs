/*
 * Carries the result of a download lookup: the file hash, whether any movement exists, and the
 * server's message when none does.
 */
namespace GaldeZa.DI.ImpressoraFiscal.IntegracaoWelmeLor
{
    public class RashDownload
    {
        public string Codigohash { get; set; }

        public bool TemMovimento { get; set; }

        public string Menssagem { get; set; }
    }
}
