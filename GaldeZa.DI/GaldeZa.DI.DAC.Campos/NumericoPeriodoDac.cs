/*
 * Renders a date or period using the given format string (ddMMyyyy by default). A field that is
 * not mandatory yields an empty string when null. Any other value goes through To<DateTime> and
 * then the format.
 */
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using System;

namespace GaldeZa.DI.DAC.Campos
{
    public class NumericoPeriodoDac : Campo
    {
        private readonly string _format = string.Empty;

        public NumericoPeriodoDac(string name, bool isMandatory = true, string format = "ddMMyyyy")
        {
            Name = name;
            IsMandatory = isMandatory;
            _format = format;
        }
        
        
        public override string ToString()
        {
            if (Value == null && !IsMandatory)
                return string.Empty;

            return Value.To<DateTime>().ToString(_format);
        }
    }
}
