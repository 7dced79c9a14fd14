/*
 * Date and time units, numbered by default from 0 for Year to 6 for Second.
 */
namespace GaldeZa.DI.Utils
{
    public enum DateInterval
    {
        Year,
        Month,
        Weekday,
        Day,
        Hour,
        Minute,
        Second
    }
}
