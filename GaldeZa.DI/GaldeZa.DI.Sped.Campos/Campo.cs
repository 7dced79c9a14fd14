/*
 * Holds a layout field's metadata and raw value for the concrete field types. Those types turn
 * Value, an object of any type, into text in ToString, using IsEmpty and the static conversion and
 * formatting helpers here.
 */
using System;
using System.Globalization;
using System.Linq;

namespace GaldeZa.DI.Sped.Campos
{
    /// <summary>
    /// Base dos campos dos leiautes: guarda o valor e as regras do campo; cada tipo formata em ToString.
    /// </summary>
    public abstract class Campo : ICampo
    {
        public string Name { get; set; }

        public short Length { get; set; }

        public short Scale { get; set; }

        public bool IsFixed { get; set; }

        public bool IsMandatory { get; set; }

        public object Value { get; set; }

        public string FormatoData { get; set; }

        /// <summary>
        /// Null, DBNull and whitespace-only text all count as empty; the number 0 does not.
        /// </summary>
        protected bool IsEmpty => Value == null || Value is DBNull || Value.ToString().Trim().Length == 0;

        /// <summary>
        /// Decides by type whether a value has no fractional part. Bools and enums count, and a
        /// string counts only if every trimmed character is a digit, so "0012" is whole but "12,5"
        /// and "-3" are not.
        /// </summary>
        protected static bool IsInteiro(object value) =>
            value is byte || value is short || value is int || value is long || value is ushort || value is uint || value is ulong || value is sbyte || value is Enum || value is bool
            || value is string texto && texto.Trim().Length > 0 && texto.Trim().All(char.IsDigit);

        protected static decimal ToDecimal(object value)
        {
            if (value is Enum)
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            // A string containing a comma is read as pt-BR, so "1.234,56" gives 1234.56. Without a
            // comma the invariant culture applies, so "1.234" gives 1.234. Text that does not
            // parse throws.
            if (value is string texto)
                return decimal.Parse(texto.Trim(), NumberStyles.Number, texto.Contains(',') ? new CultureInfo("pt-BR") : CultureInfo.InvariantCulture);
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        protected static DateTime? ToDate(object value)
        {
            if (value == null || value is DBNull)
                return null;
            // DateTime.MinValue, the default of an unset DateTime, is treated as no date.
            if (value is DateTime data)
                return data == DateTime.MinValue ? (DateTime?)null : data;
            var texto = value.ToString().Trim();
            if (texto.Length == 0)
                return null;
            // Other text is parsed day before month, and text that is not a date throws
            // FormatException.
            return DateTime.Parse(texto, new CultureInfo("pt-BR"));
        }

        /// <summary>Data no formato dado; vazia, só zeros quando <paramref name="zerosQuandoVazia"/>.</summary>
        protected static string FormatarData(object value, string formato, bool zerosQuandoVazia)
        {
            var data = ToDate(value);

            if (data == null)
                return zerosQuandoVazia ? new string('0', formato.Length) : string.Empty;

            return data.Value.ToString(formato, CultureInfo.InvariantCulture);
        }

        /// <summary>Número com <paramref name="casas"/> decimais e vírgula, sem separador de milhar.</summary>
        protected static string FormatarNumero(decimal valor, int casas) =>
            Math.Round(valor, casas, MidpointRounding.AwayFromZero).ToString("F" + casas, CultureInfo.InvariantCulture).Replace('.', ',');

        protected static string SomenteDigitos(string texto) => new string(texto.Where(char.IsDigit).ToArray());

        /// <summary>
        /// Drops every character below the space, which covers CR, LF and tab, and the pipe used as
        /// field delimiter.
        /// </summary>
        protected static string SemCaracteresDeControle(string texto) =>
            new string(texto.Where(c => c >= ' ' && c != '|').ToArray());
    }
}
