/*
 * Splits the span between two DateTimes into calendar years, months and days, plus the remaining
 * hours, minutes, seconds and milliseconds, returned as an immutable struct. CompareDates first
 * orders the dates. It then runs a small state machine that counts whole years from the earlier
 * date, then whole months, then whole days. Each stage continues from the point the previous stage
 * reached, and the leftover TimeSpan supplies the parts below a day.
 */
using System;

namespace GaldeZa.DI.DES_IF
{
    public struct DateTimeInterval
    {
        private enum Phase
        {
            Years,
            Months,
            Days,
            Done
        }

        public static DateTimeInterval CompareDates(DateTime date1, DateTime date2)
        {
            // The swap makes the result the same for either argument order, so no component goes
            // negative.
            if (date2 < date1)
            {
                var sub = date1;
                date1 = date2;
                date2 = sub;
            }

            DateTime current = date1;
            int years = 0;
            int months = 0;
            int days = 0;

            Phase phase = Phase.Years;
            var span = new DateTimeInterval();
            // Keeps the starting day-of-month so it can be restored after AddYears or AddMonths
            // clamps it to a shorter month.
            int officialDay = current.Day;

            while (phase != Phase.Done)
            {
                switch (phase)
                {
                    case Phase.Years:
                        // Each probe adds years + 1 to the unchanged current; the first probe past
                        // date2 fixes current at the counted years.
                        if (current.AddYears(years + 1) > date2)
                        {
                            phase = Phase.Months;
                            current = current.AddYears(years);
                        }
                        else
                        {
                            years++;
                        }
                        break;
                    case Phase.Months:
                        if (current.AddMonths(months + 1) > date2)
                        {
                            phase = Phase.Days;
                            current = current.AddMonths(months);
                            // A day-29 start moved into a 28-day February becomes day 28; after
                            // the month step the day is raised back to 29 if the reached month has
                            // that many days.
                            if (current.Day < officialDay && officialDay <= DateTime.DaysInMonth(current.Year, current.Month))
                                current = current.AddDays(officialDay - current.Day);
                        }
                        else
                        {
                            months++;
                        }
                        break;
                    case Phase.Days:
                        // Days are counted one by one, so this loop runs once per day of the
                        // under-a-month remainder.
                        if (current.AddDays(days + 1) > date2)
                        {
                            current = current.AddDays(days);
                            // current is now less than a day before date2, so the TimeSpan's Hours
                            // through Milliseconds give the rest.
                            var timespan = date2 - current;
                            span = new DateTimeInterval(years, months, days, timespan.Hours, timespan.Minutes, timespan.Seconds, timespan.Milliseconds);
                            phase = Phase.Done;
                        }
                        else
                        {
                            days++;
                        }
                        break;
                }
            }

            return span;
        }

        private readonly int years;
        private readonly int months;
        private readonly int days;
        private readonly int hours;
        private readonly int minutes;
        private readonly int seconds;
        private readonly int milliseconds;

        /// <summary>
        /// Stores the values as given, with no range check or normalisation.
        /// </summary>
        public DateTimeInterval(int years, int months, int days, int hours, int minutes, int seconds, int milliseconds)
        {
            this.years = years;
            this.months = months;
            this.days = days;
            this.hours = hours;
            this.minutes = minutes;
            this.seconds = seconds;
            this.milliseconds = milliseconds;
        }

        public int Years => years;
        
        public int Months => months;
        
        public int Days => days;
        
        public int Hours => hours;
        
        public int Minutes => minutes;
        
        public int Seconds => seconds;
        
        public int Milliseconds => milliseconds;
    }
}
