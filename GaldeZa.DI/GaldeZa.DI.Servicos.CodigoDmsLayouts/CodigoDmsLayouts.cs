/*
 * Maps each semicolon-separated line to CodigoDms, Municipio and Estado, in that column order.
 */
using FileHelpers;

namespace GaldeZa.DI.Servicos.CodigoDmsLayouts
{
    [DelimitedRecord(";")]
    public class CodigoDmsGoianiaLayouts
    {
        public int CodigoDms;
        public string Municipio;
        public string Estado;
    }
}
