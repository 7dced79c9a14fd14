/*
 * Holds one document number from a disabled numbering range, with every field a string except
 * Serial, and the repository creates one instance per number.
 */
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.SpedFiscal
{
    public class DocumentosInutilizadosPorFaixa
    {
        public string IndicadorEmitente { get; set; }
        public string IndicadorOperacao { get; set; }
        public string Modelo { get; set; }
        public string SeriesStr { get; set; }
        public int Serial { get; set; }
        public string Situacao { get; set; }
    }
}
