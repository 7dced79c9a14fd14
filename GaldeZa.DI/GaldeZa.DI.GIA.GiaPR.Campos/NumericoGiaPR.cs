/*
 * Formats a numeric field padded on the left with zeros to Length. When Scale is above zero, the
 * decimal is rendered through ParseToString with "pt-BR" and its commas are removed. Otherwise the
 * value is written as a whole Int64 in invariant culture.
 */
using System;
using System.Globalization;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaPR.Campos
{
    public class NumericoGiaPR : Campo
    {
        public NumericoGiaPR(string name, short lenth = 1, bool isMandatory = true, bool isFixed = true, short scale = 0)
        {
            this.Name = name;
            this.Length = lenth;
            this.IsMandatory = isMandatory;
            this.IsFixed = isFixed;
            this.Scale = scale;
        }

        public override string ToString()
        {
            try
            {

                if (this.Value == null)
                {
                    // Null becomes 0 and is stored back on the field.
                    this.Value = 0;
                }

                // Valores decimais
                if (this.Scale > 0)
                {
                    // In pt-BR the decimal separator is a comma, so removing commas leaves the
                    // decimal places as trailing digits. For example, Scale 2, Length 6 and a
                    // rendered "12,50" give "001250".
                    return this.Value.To<decimal>().ParseToString(this.Scale, "pt-BR").RemoveCharacter(",").PadLeft((int)this.Length, '0');
                }

                // Valores numéricos
                return Convert.ToInt64(this.Value).ToString(CultureInfo.InvariantCulture).PadLeft((int)this.Length, '0');

            }
            catch (Exception e)
            {
                // Any failure is rethrown as a FormatException that names the field and keeps the
                // original exception as its inner exception.
                throw new FormatException($"Erro no campo {Name}", e);
            }
        }
    }
}
