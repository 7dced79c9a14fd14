/*
 * Wraps only an Erro, created up front so it starts non-null.
 */
namespace GaldeZa.DI.COSIF.Dominio.ComunicacaoBACEN
{
    public class ResultadoErro
    {
        public ResultadoErro()
        {
            
        }

        public Erro Erro { get; set; } = new Erro();

    }
}
