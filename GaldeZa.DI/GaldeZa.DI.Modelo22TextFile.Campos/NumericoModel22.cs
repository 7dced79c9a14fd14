/*
 * Formats a numeric Campo as a string left-padded with zeros, with implied decimals when Scale is
 * above zero. Any conversion failure is rethrown as a FormatException that names the field.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.Modelo22TextFile.Campos
{
    public class NumericoModel22 : Campo
    {
        public NumericoModel22(string mame, short lentgh = 1, bool isMandatory = true, bool isFixed = true, short scale = 0)
        {
            this.Name = mame;
            this.Length = lentgh;
            this.IsMandatory = isMandatory;
            this.IsFixed = isFixed;
            this.Scale = scale;
        }

        public override string ToString()
        {
            try
            {
                // A null or blank Value is stored back as 0, so it renders as Length zeros.
                if (this.Value == null || string.IsNullOrWhiteSpace(this.Value.ToString()))
                {
                    this.Value = 0;
                }

                if (this.Scale > 0)
                {
                    // Any comma in the text returned by ParseToString is removed, so no decimal
                    // separator reaches the output.
                    return this
                    .Value
                    .To<decimal>()
                    .ParseToString(this.Scale)
                    .RemoveCharacter(",")
                    .PadLeft(this.Length, '0');
                }
                else
                {
                    // PadLeft never shortens, so a value longer than Length is returned in full.
                    // For example, 42 with Length 5 gives "00042".
                    return Convert.ToInt64(this.Value).ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(this.Length, '0');
                }
            }
            catch (Exception ex)
            {
                throw new FormatException($"Erro no campo {this.Name}", ex);
            }

        }
    }
}
