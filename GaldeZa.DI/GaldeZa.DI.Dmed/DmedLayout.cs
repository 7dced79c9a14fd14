/*
 * Maps a calendar year to the layout string that DmedStore.LoadLeyout copies into Layout; 2018 and
 * 2019 share one entry.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.Dmed
{
    public static class LayoutDmed
    {
        public static readonly Dictionary<int, string> Layout = new Dictionary<int, string>()
        {
            { 2015, "L35QJS2" },
            { 2016, "L9368Z" },
            { 2017, "Q84FV63" },
            { 2018, "S5830B" },
            { 2019, "S5830B" }
        };
    }
}
