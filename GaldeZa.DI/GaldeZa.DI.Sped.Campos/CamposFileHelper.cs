/*
 * Supplies three FileHelpers converters for fixed-width layouts. Each receives its width, and for
 * decimals the number of implied decimal places, as constructor arguments. StringToField reads a
 * column and FieldToString writes it.
 */
using System;
using System.Globalization;
using FileHelpers;

namespace GaldeZa.DI.Sped.Campos.CamposFileHelper
{
    /// <summary>Inteiro de tamanho fixo com zeros à esquerda.</summary>
    public class ConversorInteiro : ConverterBase
    {
        private readonly int _tamanho;

        public ConversorInteiro(int tamanho)
        {
            _tamanho = tamanho;
        }

        /// <summary>
        /// A blank column reads as 0. Otherwise the trimmed text is parsed with the invariant
        /// culture and throws if it is not an integer.
        /// </summary>
        public override object StringToField(string from) =>
            string.IsNullOrWhiteSpace(from) ? 0 : int.Parse(from.Trim(), CultureInfo.InvariantCulture);

        /// <summary>
        /// Null writes as 0. Padding only widens, so 1234 at width 3 stays "1234".
        /// </summary>
        public override string FieldToString(object fieldValue) =>
            Convert.ToInt64(fieldValue ?? 0, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture).PadLeft(_tamanho, '0');
    }

    /// <summary>Decimal de tamanho fixo com zeros à esquerda e as casas decimais sem separador.</summary>
    public class ConversorDecimal : ConverterBase
    {
        private readonly int _tamanho;
        private readonly int _casas;

        public ConversorDecimal(int tamanho, int casas)
        {
            _tamanho = tamanho;
            _casas = casas;
        }

        public ConversorDecimal(int casas) : this(0, casas)
        {
        }

        /// <summary>
        /// The digits carry implied decimals, so "0012345" with two places reads as 12345 / 100 =
        /// 123.45.
        /// </summary>
        public override object StringToField(string from) =>
            string.IsNullOrWhiteSpace(from) ? 0m : decimal.Parse(from.Trim(), CultureInfo.InvariantCulture) / (decimal)Math.Pow(10, _casas);

        public override string FieldToString(object fieldValue)
        {
            // 123.456 with two places rounds away from zero to 123.46 and prints as "123.46".
            // Dropping the point gives "12346", which is then left-padded with zeros. The
            // one-argument constructor sets width 0, so it adds no padding.
            var valor = Math.Round(Convert.ToDecimal(fieldValue ?? 0m, CultureInfo.InvariantCulture), _casas, MidpointRounding.AwayFromZero);
            var texto = valor.ToString("F" + _casas, CultureInfo.InvariantCulture).Replace(".", string.Empty);
            return texto.PadLeft(_tamanho, '0');
        }
    }

    /// <summary>Texto de tamanho fixo completado com espaços à direita.</summary>
    public class ConversorStringComEspacosADireita : ConverterBase
    {
        private readonly int _tamanho;

        public ConversorStringComEspacosADireita(int tamanho)
        {
            _tamanho = tamanho;
        }

        /// <summary>
        /// Reading drops only trailing spaces, and a null column stays null.
        /// </summary>
        public override object StringToField(string from) => from?.TrimEnd();

        public override string FieldToString(object fieldValue)
        {
            var texto = fieldValue?.ToString() ?? string.Empty;
            // Text longer than the width is cut, so "ABCDEF" at width 4 writes "ABCD"; null writes
            // as all spaces.
            return (texto.Length > _tamanho ? texto.Substring(0, _tamanho) : texto).PadRight(_tamanho);
        }
    }
}

namespace GaldeZa.DI.Sped.Campos.Fracionarios
{
}
