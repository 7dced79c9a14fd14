/*
 * Holds a protocol string and an Erro created up front, so it starts non-null.
 */
namespace GaldeZa.DI.COSIF.Dominio.ComunicacaoBACEN
{
    public class Resultado
    {
        public Resultado()
        {
          
        }

        public Erro Erro { get; set; } = new Erro();
        public string Protocolo { get; set; }
    }
}
