/*
 * Renders a date field as yyyyMMdd, left-padded with spaces to Scale (8 by default, so unchanged).
 * Null yields eight zeros, with a warning when the field is mandatory.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.GIA.Campos
{
    public class NumericoDataGiaSp : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoDataGiaSp>();
        public NumericoDataGiaSp(string mame, bool isMandatory = true, short scale = 8)
        {
            Name = mame;
            IsMandatory = isMandatory;
            Scale = scale;
        }

        public override string ToString()
        {
            if (Value == null && IsMandatory)
            {
                _log.Warn("Campo de data está marcado como obrigatório mas foi informado como nulo");
            }

            // Returns the zero text directly, so Scale is not applied to it.
            if (Value == null)
                return "00000000";

            return Value.To<DateTime>().ToString("yyyyMMdd").PadLeft(Scale);
        }
    }
}
