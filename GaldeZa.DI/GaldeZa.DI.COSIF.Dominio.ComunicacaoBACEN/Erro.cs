/*
 * Holds one error as a numeric code with its text description.
 */
namespace GaldeZa.DI.COSIF.Dominio.ComunicacaoBACEN
{
    public class Erro
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
