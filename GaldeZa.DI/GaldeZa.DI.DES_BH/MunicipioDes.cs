/*
 * Data holder pairing a municipality with its UF and CodigoIbge.
 */
namespace GaldeZa.DI.DES_BH
{
    public class MunicipioDes 
    {
        public string CodigoIbge { get; set; }
        public string Municipio { get; set; }
        public string UF { get; set; }
    }
}
