/*
 * Rewrites SQL Server-style query text for HANA and returns it untouched otherwise. ConvertSql
 * chains plain text replacements in a fixed order: functions first, then brackets, the ".."
 * separator and "+" last. For example, "[DB]..[OADM]" becomes "\"DB\".\"OADM\"".
 */
using Obberel.DI;

namespace GaldeZa.DI.Helpers
{
    public static class ConvertExtension
    {
        public static string ConvertSql(this string value)
        {
            return Connection.Instance.IsHana ? value.ReplaceIsNull().ReplaceDateDiff().ReplaceGetDate().ReplaceSymbols() : value;
        }
        private static string ReplaceSymbols(this string sqlWithoutGetDate)
        {
            // Replacements apply to the whole text, string literals included, and only to the
            // casings listed.
            return sqlWithoutGetDate.Replace("[", "\"").Replace("]", "\"").Replace("..", ".").Replace("Len(", "LENGTH(").Replace("len(", "LENGTH(").Replace("LEN(", "LENGTH(").Replace("+", "||");
        }

        private static string ReplaceGetDate(this string sqlWithoutDateDiff)
        {
            return sqlWithoutDateDiff.Replace("getdate()", "CURRENT_DATE").Replace("GetDate()", "CURRENT_DATE").Replace("GETDATE()", "CURRENT_DATE");
        }

        private static string ReplaceDateDiff(this string sqlWithoutTopOne)
        {
            // Drops a CONVERT(DATETIME, ..., 126) wrapper by removing its two ends, which leaves
            // the inner expression in place.
            return sqlWithoutTopOne.Replace("DATEDIFF(DAY,", "DAYS_BETWEEN(").Replace("datediff(day,", "DAYS_BETWEEN(").Replace("CONVERT(DATETIME, ", "").Replace(", 126)", "");
        }

        private static string ReplaceIsNull(this string value)
        {
            return value.Replace("isnull", "IFNULL").Replace("IsNull", "IFNULL").Replace("Isnull", "IFNULL").Replace("ISNULL", "IFNULL");
        }
    }
}
