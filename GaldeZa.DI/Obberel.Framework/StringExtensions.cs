using System.Globalization;

namespace Obberel.Framework
{
    public static class StringExtensions
    {
        public static string Fmt(this string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }

        /// <summary>O mesmo que Fmt, pelo nome com que a exportação indireta monta o seu SQL.</summary>
        public static string Inject(this string format, params object[] args) => Fmt(format, args);
    }
}
