/*
 * Renders a time field as HHmmss from Value converted to DateTime, or as six zeros when Value is
 * null.
 */
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using System;

namespace GaldeZa.DI.DAC.Campos
{
    public class NumericoHoraDac : Campo
    {
        public NumericoHoraDac(string name)
        {
            Name = name;
        }

        public override string ToString()
        {
            return Value == null ? "000000" : Value.To<DateTime>().ToString("HHmmss");
        }
    }
}
