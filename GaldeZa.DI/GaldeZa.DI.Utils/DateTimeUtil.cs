/*
 * Computes the difference between two dates in a chosen unit. Year and Month count calendar
 * boundaries crossed; the other units truncate the elapsed span toward zero.
 */
using System;

namespace GaldeZa.DI.Utils
{
    public class DateTimeUtil
    {
        public static long DateDiff(DateInterval interval, DateTime date1, DateTime date2)
        {
            TimeSpan timeSpan = date2 - date1;

            switch (interval)
            {
                case DateInterval.Year:
                    // For 2020-12-31 to 2021-01-01, Year gives 1 and Month gives (1-12)+12*1 = 1.
                    return date2.Year - date1.Year;

                case DateInterval.Month:
                    return (date2.Month - date1.Month) + (12 * (date2.Year - date1.Year));

                case DateInterval.Weekday:
                    // Integer division of whole days gives whole weeks: 20 days gives 2, and -20
                    // gives -2.
                    return Fix(timeSpan.TotalDays) / 7;

                case DateInterval.Day:
                    return Fix(timeSpan.TotalDays);

                case DateInterval.Hour:
                    return Fix(timeSpan.TotalHours);

                case DateInterval.Minute:
                    return Fix(timeSpan.TotalMinutes);

                default:
                    return Fix(timeSpan.TotalSeconds);
            }
        }

        /// <summary>
        /// Truncates toward zero: 2.7 becomes 2 and -2.7 becomes -2.
        /// </summary>
        private static long Fix(double pNumber)
        {
            if (pNumber >= 0d)
            {
                return (long)Math.Floor(pNumber);
            }
            return (long)Math.Ceiling(pNumber);

        }
    }
}
