/*
 * Formats a date field as yyyyMMdd, left-padded with spaces to Scale. With the default Scale of 8,
 * no padding is added.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DCI.Mensal.Registros.Campos
{
    internal class DataDCI : Campo
    {
        public DataDCI(string mame, bool isMandatory = true, short scale = 8)
        {
            Name = mame;
            IsMandatory = isMandatory;
            Scale = scale;
        }

        public override string ToString()
        {
            // A mandatory null throws. An optional null or DateTime.MinValue prints "00000000"
            // whatever Scale is.
            if (Value == null && IsMandatory)
            {
                throw new Exception($"Campo de data está marcado como obrigatório mas foi informado como nulo");
            }
            if (Value == null || Value.To<DateTime>() == DateTime.MinValue)
            {
                return "00000000";
            }
            return Value.To<DateTime>().ToString("yyyyMMdd").PadLeft(Scale);
        }
    }
}
