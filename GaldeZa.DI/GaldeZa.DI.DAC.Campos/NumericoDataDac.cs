/*
 * Renders a date field with a configurable format (ddMMyyyy by default), converting Value through
 * To<DateTime>. A null value yields ten spaces instead of a date. A mandatory field that is null
 * only logs a warning first and does not throw.
 */
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;
using System;

namespace GaldeZa.DI.DAC.Campos
{
    public class NumericoDataDac : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoDataDac>();
        private readonly string _format = string.Empty;

        public NumericoDataDac(string name, bool isMandatory = true, string format = "ddMMyyyy")
        {
            Name = name;
            IsMandatory = isMandatory;
            _format = format;
        }
        

        public override string ToString()
        {
            if (Value == null && IsMandatory)
            {
                _log.Warn("Campo de data está marcado como obrigatório mas foi informado como nulo");
            }

            if (Value == null)
            {
                return "          ";
            }

            return Value.To<DateTime>().ToString(_format);
        }
    }
}
