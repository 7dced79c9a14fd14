/*
 * Writes a date-time field as fourteen digits in yyyyMMddHHmmss form, converting the value to
 * DateTime first. A null value logs a warning when the field is mandatory.
 */
using System;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;
using GaldeZa.DI.Sped.Campos;


namespace GaldeZa.DI.GIA.GiaRJ.Campos
{
    public class NumericoDataHoraGiaRj : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoDataHoraGiaRj>();

        public NumericoDataHoraGiaRj(string name, bool isMandatory = true)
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
                // Fourteen zeros keep a null field as wide as a formatted timestamp.
                return "00000000000000";
            }

            return Value.To<DateTime>().ToString("yyyyMMddHHmmss");
        }
    }
}
