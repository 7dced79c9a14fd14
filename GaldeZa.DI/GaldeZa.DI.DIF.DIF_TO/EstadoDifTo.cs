/*
 * Plain data holder for one state entry: code, abbreviation, name and a ZfmAlc flag.
 */
namespace GaldeZa.DI.DIF.DIF_TO
{
    public class EstadoDifTo
    {
        public string Codigo { get; set; }
        public string Sigla { get; set; }
        public string Estado { get; set; }
        public bool ZfmAlc { get; set; }
    }
}
