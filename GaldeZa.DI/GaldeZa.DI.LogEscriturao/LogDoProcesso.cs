/*
 * Plain data holder describing the outcome of one entity's processing: identification, status
 * image, message and error flag.
 */
namespace GaldeZa.DI.LogEscriturao
{
    public class LogDoProcesso
    {
        public int Entidade { get; set; }
        public string RazaoSocial { get; set; }
        public string Cnpj { get; set; }
        public System.Drawing.Image Status { get; set; }
        public string Mensagem { get; set; }
        public bool Erro { get; set; }

    }
}
