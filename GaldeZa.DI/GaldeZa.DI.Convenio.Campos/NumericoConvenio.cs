/*
 * Formats a numeric field as a zero-padded string for a convênio layout. A null or blank Value is
 * first stored as 0. When Scale is greater than 0, the value goes through ParseToString with pt-BR
 * and its commas are removed. Otherwise it is converted to Int64 and padded, so 42 with Length 5
 * gives "00042".
 */
using System;
using System.Globalization;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.Convenio.Campos
{
    public class NumericoConvenio : Campo
    {
        public NumericoConvenio(string mame, short lentgh = 0, bool isMandatory = true, bool isFixed = true, short scale = 0)
        {
            Name = mame;
            Length = lentgh;
            IsMandatory = isMandatory;
            IsFixed = isFixed;
            Scale = scale;
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            try
            {
                if (Value == null || string.IsNullOrWhiteSpace(Value.ToString()))
                {
                    Value = 0;
                }

                if (Scale > 0)
                {
                    // PadLeft only widens the string. A value longer than Length is written in
                    // full, not truncated.
                    return Value.To<decimal>().ParseToString((int)Scale, "pt-BR")
                        .RemoveCharacter(",").PadLeft((int)Length, '0');
                }

                return Convert.ToInt64(Value).ToString(CultureInfo.InvariantCulture).PadLeft((int)Length, '0');
            }
            catch (Exception ex)
            {
                // Errors are rethrown with the field name so a failing column can be identified.
                throw new Exception($"Erro no campo {Name} {ex}");
            }
        }
    }
}
