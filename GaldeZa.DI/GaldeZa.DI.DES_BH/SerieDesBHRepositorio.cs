/*
 * Translates a series letter code into its DES-BH numeric code through a fixed in-memory table.
 * The constructor fills the table once, and GetSerieDesBh then looks codes up in it. A code absent
 * from the table passes through unchanged as both Serie and SerieDesBh.
 */
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.DES_BH
{
    /// <summary>
    /// Repositório de séries para conversão entre plataformas
    /// </summary>
    public class SerieDesBHRepositorio
    {
        /// <summary>
        /// Lookup table, built in the constructor and not replaced afterwards; GetSerieDesBh hands
        /// out these same elements, so callers share them.
        /// </summary>
        List<SeriesDesBH> _SeriesDesBh;


        /// <summary>
        /// Adiciona as séries na collection
        /// </summary>
        public SerieDesBHRepositorio()
        {
            AdicionarSeries();
        }



        private void AdicionarSeries()
        {
            // Order matters: "U" appears twice, and since the lookup takes the first match, "U"
            // yields "1", never "23".
            _SeriesDesBh =
                new List<SeriesDesBH>(){
                new SeriesDesBH(){Serie = "UN", SerieDesBh = "1" },
                new SeriesDesBH(){Serie = "U", SerieDesBh = "1" },
                new SeriesDesBH(){Serie = "A", SerieDesBh = "2" },
                new SeriesDesBH(){Serie = "AA", SerieDesBh = "3" } ,
                new SeriesDesBH(){Serie = "B", SerieDesBh = "4" },
                new SeriesDesBH(){Serie = "C", SerieDesBh = "5" },
                new SeriesDesBH(){Serie = "D", SerieDesBh = "6" },
                new SeriesDesBH(){Serie = "E", SerieDesBh = "7" },
                new SeriesDesBH(){Serie = "F", SerieDesBh = "8" },
                new SeriesDesBH(){Serie = "G", SerieDesBh = "9" },
                new SeriesDesBH(){Serie = "H", SerieDesBh = "10" },
                new SeriesDesBH(){Serie = "I", SerieDesBh = "11",},
                new SeriesDesBH(){Serie = "J", SerieDesBh = "12",},
                new SeriesDesBH(){Serie = "K", SerieDesBh = "13" },
                new SeriesDesBH(){Serie = "L", SerieDesBh = "14" },
                new SeriesDesBH(){Serie = "M", SerieDesBh = "15" },
                new SeriesDesBH(){Serie = "N", SerieDesBh = "16" },
                new SeriesDesBH(){Serie = "O", SerieDesBh = "17" },
                new SeriesDesBH(){Serie = "P", SerieDesBh = "18" },
                new SeriesDesBH(){Serie = "Q", SerieDesBh = "19" },
                new SeriesDesBH(){Serie = "R", SerieDesBh = "20" },
                new SeriesDesBH(){Serie = "S", SerieDesBh = "21" },
                new SeriesDesBH(){Serie = "T", SerieDesBh = "22" },
                new SeriesDesBH(){Serie = "U", SerieDesBh = "23" },
                new SeriesDesBH(){Serie = "V", SerieDesBh = "24" },
                new SeriesDesBH(){Serie = "W", SerieDesBh = "25" },
                new SeriesDesBH(){Serie = "X", SerieDesBh = "26" },
                new SeriesDesBH(){Serie = "Y", SerieDesBh = "27" },
                new SeriesDesBH(){Serie = "Z", SerieDesBh = "28" },
            };
        }

        public SeriesDesBH GetSerieDesBh(string Serie)
        {
            // Exact, case-sensitive string match, so "b" finds nothing and falls through to the
            // fallback below; a null Serie also matches no entry.
            var s = _SeriesDesBh.FirstOrDefault(c => c.Serie == Serie);
            if (s == null)
            {
                 // Unknown codes get a new object mirroring the input, so "5" returns SerieDesBh
                 // "5", and a null input gives null in both properties.
                 s= new SeriesDesBH();
                 s.Serie = Serie;
                 s.SerieDesBh = Serie;
            }
            return s;
        }
    }
}
