/*
 * Formats a date Campo as four characters, the two-digit year followed by the month, or returns
 * "0000" when Value is null.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.Modelo22TextFile.Campos
{
    public class NumericoDataAnoMes : Campo
    {
        public NumericoDataAnoMes(string mame, bool isMandatory = true)
        {
            this.Name = mame;
            this.IsMandatory = isMandatory;
        }

        public override string ToString()
        {
            if (this.Value == null)
            {
                return "0000";
            }
            else
            {
                // The MM format zero-pads the month, so the result keeps the four-character width
                // of the null fallback.
                return this.Value.To<DateTime>().ToString("yyMM");
            }
        }
    }
}
