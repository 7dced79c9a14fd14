/*
 * Data pair mapping a series code to its DES-BH code.
 */
namespace GaldeZa.DI.DES_BH
{
    public class SeriesDesBH
    {
        public string Serie { get; set; }
        public string SerieDesBh { get; set; }
    }
}
