/*
 * Field that renders its value as just the four-digit year of the date it converts to. A null
 * value yields an empty string, and a warning is logged first when the field is mandatory. The
 * constructor takes the field name and whether it is mandatory, true by default.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.Dirf.Layout
{
    internal class NumericoAnoDirf : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoAnoDirf>();

        public NumericoAnoDirf(string mame, bool isMandatory = true)
        {
            Name = mame;
            IsMandatory = isMandatory;
        }

        public override string ToString()
        {
            if (Value == null && IsMandatory)
            {
                _log.Warn("Campo de data está marcado como obrigatório mas foi informado como nulo");
            }

            return Value?.To<DateTime>().ToString("yyyy") ?? string.Empty;
        }
    }
}
