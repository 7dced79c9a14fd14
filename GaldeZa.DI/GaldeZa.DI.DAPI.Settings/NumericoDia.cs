/*
 * Date field that writes only the two-digit day of its value, e.g. 07 for the seventh, and writes
 * 00 for a null value, logging a warning when the field is mandatory.
 */
using System;
using GaldeZa.DI.FCP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DAPI.Settings
{
    public class NumericoDia : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoDia>();

        public NumericoDia(string name, bool isMandatory = true)
        {
            Name = name;
            IsMandatory = isMandatory;
        }

        public override string ToString()
        {
            if (Value == null && IsMandatory)
                _log.WarnFormat("Campo de data está marcado como obrigatório mas foi informado como nulo");

            if (Value == null)
                return "00";

            return Value.To<DateTime>().ToString("dd");
        }
    }
}
