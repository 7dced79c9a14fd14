/*
 * Holds a total number of processes and a message for progress reporting.
 */
namespace GaldeZa.DI.Entidades.Assistente
{
    public class ParametrosDoProgresso
    {
        public int TotalDeprocessos { get; set; }        
        public string Mensagem { get; set; }
    }
}
