using System;
using System.Globalization;

namespace TaxOne.Tipos
{
    public static class NumeroEDataExtentions
    {
        public static bool IsZero(this decimal valor) => valor == 0M;

        public static bool IsNegative(this decimal valor) => valor < 0M;

        public static decimal PositivoOuZero(this decimal valor) => valor < 0M ? 0M : valor;

        /// <summary>Nulo no lugar do zero, para os campos que ficam vazios quando não há valor.</summary>
        public static decimal? GetNullIfIsZero(this decimal valor) => valor == 0M ? (decimal?)null : valor;

        public static decimal? GetNullIfIsZero(this decimal? valor) => valor == 0M ? null : valor;

        public static int? ToNullIfZero(this int valor) => valor == 0 ? (int?)null : valor;

        public static int? ToNullIfZero(this int? valor) => valor == 0 ? null : valor;

        /// <summary>O valor arredondado às casas decimais do campo.</summary>
        public static decimal FormatarCampoDeciaml(this decimal valor, int casas) => Math.Round(valor, casas, MidpointRounding.AwayFromZero);

        /// <summary>Data e hora no formato W3C dos XML fiscais: 2024-01-31T10:15:00-03:00.</summary>
        public static string DateTimeToStringW3c(this DateTimeOffset data) => data.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);

        /// <summary>O dia, à zero hora.</summary>
        public static DateTime FirstHour(this DateTime data) => data.Date;

        public static DateTime FirstDayOfMonth(this DateTime data) => new DateTime(data.Year, data.Month, 1);

        public static DateTime LastDayOfMonth(this DateTime data) => FirstDayOfMonth(data).AddMonths(1).AddDays(-1);
    }
}
