/*
 * Holds shared constants for the layout code: date format strings, a padding character for
 * numbers, three one-letter map codes and a fixed set of four-digit codes.
 */
namespace GaldeZa.DI.Cat1799.Layout
{
    public class Consts
    {
        public const string DateFormat = "yyyyMMdd";
        public const string DateTimeFormat = "dd/MM/yyyy HH:mm:ss";
        public const char PadNumber = '0';

        public const string MapRegistro03Mestre = "M";
        public const string MapRegistro03Analitico = "A";
        public const string MapRegistro03Produto = "P";

        /// <summary>
        /// The codes are kept as strings, so any membership check compares text; the field is a
        /// public static array rather than a constant, so its contents can be altered at run time.
        /// </summary>
        public static string[] CfopCat1799 = new string[]
        {
            "1403",
            "2403",
            "1409",
            "2409",
            "1411",
            "2411",
            "1949",
            "2949",
            "6404",
            "5405",
            "5409",
            "6409",
            "5411",
            "6411",
            "5929",
            "1652",
            "2652",
            "1659",
            "2659",
            "1661",
            "2661",
            "1662",
            "2662",
            "5655",
            "6655",
            "5656",
            "6656",
            "5659",
            "6659",
            "5661",
            "6661",
            "5662",
            "6662"
        };
    }
}
