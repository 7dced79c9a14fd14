/*
 * Renders a time as six digits in 24-hour HHmmss, or "000000" when the value is null; the date
 * part is ignored.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.Campos
{
    public class NumericoHoraGiaSp : Campo
    {
        public NumericoHoraGiaSp(string mame)
        {
            Name = mame;
        }

        public override string ToString()
        {
            if (Value == null)
                return "000000";

            return Value.To<DateTime>().ToString("HHmmss");
        }
    }
}
