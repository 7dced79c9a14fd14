using System;

namespace Obberel.Framework
{
    /// <summary>
    /// The time of day is not kept, so the result is at midnight.
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>31 de dezembro do ano da data.</summary>
        public static DateTime LastDayOfYear(this DateTime data) => new DateTime(data.Year, 12, 31);
    }
}
