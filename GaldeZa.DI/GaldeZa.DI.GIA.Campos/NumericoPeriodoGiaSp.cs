/*
 * Renders a period from a date using the given format, yyyyMM by default. A null value always
 * yields "000000" whatever the format's length, and IsMandatory triggers no warning here.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.Campos
{
    public class NumericoPeriodoGiaSp : Campo
    {
        private readonly string _format = string.Empty;

        public NumericoPeriodoGiaSp(string mame, bool isMandatory = true, string format = "yyyyMM")
        {
            Name = mame;
            IsMandatory = isMandatory;
            _format = format;

        }

        public override string ToString()
        {
            if (Value == null)
                return "000000";

            return Value.To<DateTime>().ToString(_format);

        }
    }
}
