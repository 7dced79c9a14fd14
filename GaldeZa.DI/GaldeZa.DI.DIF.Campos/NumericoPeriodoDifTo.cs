/*
 * Formats a date field with a pattern chosen by the caller, year only by default, and returns
 * "0000" for null whatever the pattern.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DIF.Campos
{
    public class NumericoPeriodoDifTo : Campo
    {

        private readonly string _format = string.Empty;
        public NumericoPeriodoDifTo(string mame, bool isMandatory = false, string format = "yyyy")
        {
            Name = mame;
            IsMandatory = isMandatory;
            _format = format;
        }

        public override string ToString()
        {
            // The null text stays four zeros even when _format, for example "MMyyyy", would give
            // six characters.
            if (Value == null)
                return "0000";

            return Value.To<DateTime>().ToString(_format);
        }
    }
}
