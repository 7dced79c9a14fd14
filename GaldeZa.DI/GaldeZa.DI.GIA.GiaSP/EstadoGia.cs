/*
 * Plain data record for one state: code, abbreviation, name and a flag.
 */
namespace GaldeZa.DI.GIA.GiaSP
{
   public class EstadoGia
    {
        public int Codigo { get; set; }
        public string Sigla { get; set; }
        public string Estado { get; set; }
        public bool ZfmAlc { get; set; }
    }
}
