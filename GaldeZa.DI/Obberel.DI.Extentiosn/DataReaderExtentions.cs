/*
 * Extension helpers that read typed, null-aware values from data readers and check for columns,
 * plus string helpers that cut text before or after the first occurrence of a marker. Each
 * string-marker overload finds the index and passes it to its integer overload, which turns null
 * or whitespace text into an empty string and trims the result.
 */
using System;
using System.Data;

namespace Obberel.DI.Extentiosn
{
    public static class DataReaderExtentions
    {
        static public TT Field<TT>(this IDataReader dataReader, string fieldName)
        {
            int index = dataReader.GetOrdinal(fieldName);
            // A DB null gives default(TT), such as null or 0. Otherwise the boxed value is cast
            // directly, so TT must match the provider's runtime type: an int column read as long
            // throws InvalidCastException.
            return dataReader.IsDBNull(index) ? default(TT) : (TT)dataReader.GetValue(index);
        }

        static public bool HasColumn(this IDataRecord dr, string columnName)
        {
            for (int i = 0; i < dr.FieldCount; i++)
            {
                // Names are compared ignoring case. The first match returns true, and a record
                // with no fields returns false.
                if (dr.GetName(i).Equals(columnName, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        internal static string SubStringAteFinal(this string valor, string textoDoIndice)
        {
            int indexOfDia = valor?.IndexOf(textoDoIndice) ?? -1;

            // If the marker is missing or valor is null, valor comes back unchanged and may be
            // null. The kept text starts at the marker itself: "abc-def" with "-" gives "-def".
            return indexOfDia == -1 ? valor : valor.SubStringAteFinal(indexOfDia);
        }

        internal static string SubStringAteFinal(this string valor, int indexOfDia)
        {
            if (String.IsNullOrWhiteSpace(valor))
                return String.Empty;

            return valor.Substring(indexOfDia, valor.Length - indexOfDia).Trim();
        }

        public static string SubStringInicioAte(this string valor, string textoDoIndice)
        {
            int indexOfDia = valor?.IndexOf(textoDoIndice) ?? -1;

            return indexOfDia == -1 ? valor : valor.SubStringInicioAte(indexOfDia);
        }

        public static string SubStringInicioAte(this string valor, int indiceFinal)
        {
            if (String.IsNullOrWhiteSpace(valor))
                return String.Empty;
            else if (indiceFinal == -1)
            {
                return valor;
            }

            // For "abc-def" and index 3 this gives "abc", without the marker.
            return valor.Substring(0, indiceFinal).Trim();
        }
    }
}
