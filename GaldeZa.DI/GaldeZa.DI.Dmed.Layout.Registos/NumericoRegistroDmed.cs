/*
 * Holds a numeric field for DMED records. When Scale is zero, whole numbers are written in
 * invariant form. When Scale is positive, decimals are written with the decimal comma removed, so
 * the last Scale digits are implied decimals.
 */
using System;
using System.Globalization;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.Dmed.Layout.Registos
{
    internal class NumericoRegistroDmed : Campo
    {
        public NumericoRegistroDmed(string mame, short lentgh = 1, bool isMandatory = true, bool isFixed = true, short scale = 0)
        {
            Name = mame;
            Length = lentgh;
            IsMandatory = isMandatory;
            IsFixed = isFixed;
            Scale = scale;
        }

        public override string ToString()
        {
            try
            {
                // A value that is null, empty or whitespace yields null rather than a zero.
                if (string.IsNullOrWhiteSpace(Value?.ToString()))
                {
                    return null;
                }

                if (Scale > 0)
                {
                    // The value is formatted with the pt-BR comma separator, and the comma is then
                    // stripped, so a formatted 1234,50 becomes 123450.
                    return Value.To<decimal>().ParseToString((int)Scale, "pt-BR").RemoveCharacter(",", "");
                }

                return Convert.ToInt64(Value).ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                // Any conversion error is rethrown with the field name, so the failing column can
                // be found.
                throw new FormatException("Erro no campo " + Name, ex);
            }
        }
    }
}
