/*
 * Formats a date field as eight digits in year, month, day order through ToString; a null value
 * yields eight zeros, and a mandatory field that is null is still written that way after a warning
 * is logged.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.GIA.GiaMS.Campos
{
    public class NumericoDataGiaMs : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoDataGiaMs>();

        public NumericoDataGiaMs(string name, bool isMandatory = true)
        {
            Name = name;
            IsMandatory = isMandatory;
        }

        public override string ToString()
        {

            if (Value == null && IsMandatory)
            {
                _log.Warn("Campo de data está marcado como obrigatório mas foi informado como nulo");
            }

            if (Value == null)
            {
                return "00000000";
            }
            return Value.To<DateTime>().ToString("yyyyMMdd");
            
        }

    }
}
