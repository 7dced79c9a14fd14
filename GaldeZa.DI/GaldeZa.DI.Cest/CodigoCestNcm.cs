/*
 * Pairs an NCM code with a CEST code, both held as settable strings.
 */
namespace GaldeZa.DI.Cest
{
    public class CodigoCestNcm
    {
        public string CodigoNcm { get; set; }
        public string CodigoCest { get; set; }
    }
}
