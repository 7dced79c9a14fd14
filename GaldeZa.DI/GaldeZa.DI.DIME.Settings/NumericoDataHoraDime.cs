/*
 * Formats a date-time field as yyyyMMddHHmmss text. When no value is set it writes fourteen zeros,
 * and it logs a warning if the field is mandatory.
 */
using System;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIME.Settings
{
    public class NumericoDataHoraDime : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoDataHoraDime>();

        /// <summary>
        /// A field is mandatory unless the caller passes false.
        /// </summary>
        public NumericoDataHoraDime(string name, bool isMandatory = true)
        {
            Name = name;
            IsMandatory = isMandatory;
        }

        public override string ToString()
        {
            if(Value == null && IsMandatory)
            {
                _log.Warn("Campo de data está marcado como obrigatório mas foi informado como nulo");
            }

            return Value == null ? "00000000000000" : Value.To<DateTime>().ToString("yyyyMMddHHmmss");
        }
    }
}
