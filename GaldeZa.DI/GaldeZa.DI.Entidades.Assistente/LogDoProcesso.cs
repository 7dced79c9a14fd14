/*
 * Plain record of one processing log row: entity number, corporate name, CNPJ, a status image, a
 * message and an error flag.
 */
using System.Drawing;

namespace GaldeZa.DI.Entidades.Assistente
{
    public class LogDoProcesso
    {
        public int Entidade { get; set; }
        public string RazaoSocial { get; set; }
        public string Cnpj { get; set; }
        public Image Status { get; set; }
        public string Mensagem { get; set; }
        public bool Erro { get; set; }
    }
}
