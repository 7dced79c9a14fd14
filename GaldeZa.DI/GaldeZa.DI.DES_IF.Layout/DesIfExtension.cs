/*
 * Turns a bool into the flag letter "S" for true or "N" for false.
 */
namespace GaldeZa.DI.DES_IF.Layout
{
    public static class DesIfExtension
    {
        public static string TrueOrFalse(this bool pValue)
        {
            return pValue ? "S" : "N";
        }
    }
}
