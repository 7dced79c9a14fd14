/*
 * Data holder for one report line: an accounting account, its total and its BACEN record type.
 */
using GaldeZa.Dominio.Enumeradores;

namespace GaldeZa.DI.COSIF.Dominio.Relatorio
{
    public class DetalhesRelatorio
    {
        public string CodigoContaContabil { get; set; }
        public string NomeContaContabil { get; set; }
        public decimal TotalConta { get; set; }
        public TipoRegistroBacenEnum TipoRegistro { get; set; }
    }
}
