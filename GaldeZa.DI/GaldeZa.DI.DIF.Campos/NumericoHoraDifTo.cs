/*
 * Formats a time field as six digits, HHmmss, or "000000" when Value is null.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DIF.Campos
{
    public class NumericoHoraDifTo : Campo
    {
        public NumericoHoraDifTo(string mame)
        {
            Name = mame;
        }

        public override string ToString()
        {
            if (Value == null)
                return "000000";

            // HH uses the 24-hour clock, so 2:05:09 PM gives "140509".
            return Value.To<DateTime>().ToString("HHmmss");
        }
    }
}
