/*
 * Plain data holder carrying a process total and a message for progress reporting.
 */
namespace GaldeZa.DI.LogEscriturao
{
    public class ParametrosDoProgresso
    {
        public int TotalDeprocessos { get; set; }
        public string Mensagem { get; set; }
    }
}
