using System;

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

        /// <summary>O dia, à zero hora.</summary>
        public static DateTime FirstHour(this DateTime data) => data.Date;

        public static DateTime FirstDayOfMonth(this DateTime data) => new DateTime(data.Year, data.Month, 1);

        public static DateTime LastDayOfMonth(this DateTime data) => FirstDayOfMonth(data).AddMonths(1).AddDays(-1);
    }
}
