/*
 * Formats a date field as its two-digit month only, so month 3 gives "03"; a null value yields
 * "00", and for a mandatory field a warning is logged first rather than an error being raised.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.GIA.GiaMS.Campos
{
    public class NumericoMesGiaMs : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoMesGiaMs>();

        public NumericoMesGiaMs(string name, bool isMandatory = true)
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
                return "00";
            }
            return Value.To<DateTime>().ToString("MM");
            
        }

    }
}
