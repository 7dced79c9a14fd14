/*
 * Formats a field value as a 24-hour time, HH:mm:ss, and writes 00:00:00 when no value is set; for
 * example, a value of 2:05:09 PM yields 14:05:09.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.DIAP.Settings
{
    public class NumericoHoraDiap : Campo
    {
        public NumericoHoraDiap(string mame)
        {
            Name = mame;
        }

        public override string ToString()
        {
            if (Value == null)
            {
                return "00:00:00";
            }
            return Value.To<DateTime>().ToString("HH:mm:ss");
        }
    }
}
