/*
 * Header record of settable strings only: NomeFantasia, CNPJ, DataAtual and five earlier date
 * labels from DataAnterior to DataAnteriorCinco, none parsed or checked here.
 */
namespace GaldeZa.DI.BACEN.Dominio.Relatorio.DemonstrativoFinanceiro
{
    public class CabecalhoDemonstracaoResultado
    {
        public string NomeFantasia { get; set; }
        public string CNPJ { get; set; }
        public string DataAnterior { get; set; }
        public string DataAnteriorDois { get; set; }
        public string DataAnteriorTres { get; set; }
        public string DataAnteriorQuatro { get; set; }
        public string DataAnteriorCinco { get; set; }
        public string DataAtual { get; set; }
    }
}
