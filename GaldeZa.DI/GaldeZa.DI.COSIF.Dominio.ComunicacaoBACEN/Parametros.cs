/*
 * Holds a document identifier, hash, float size and file name, with no logic.
 */
namespace GaldeZa.DI.COSIF.Dominio.ComunicacaoBACEN
{
    public class Parametros 
    {
        public Parametros() { }

        public string IdentificadorDocumento { get; set; }
        public string Hash { get; set; }
        public float Tamanho { get; set; }
        public string NomeArquivo { get; set; }
    }
}
