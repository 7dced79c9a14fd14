/*
 * Shared constants: a fixed list of ten four-character codes and one separate code.
 */
namespace GaldeZa.DI.Dirf
{
    public static class DirfConstantes
    {
        public static readonly string[] ReceitasExterior = new string[] { "0422", "0473", "0481", "0490", "5192", "5286", "9412", "9427", "9453", "9478" };

        public static string CodReceitaPrev = "0588";
    }
}
