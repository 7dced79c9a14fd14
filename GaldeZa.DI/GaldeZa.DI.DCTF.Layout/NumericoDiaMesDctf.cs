/*
 * Date field that writes only the day and month (ddMM), or 0000 when Value is null.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DCTF.Layout
{
    public class NumericoDiaMesDctf : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoDiaMesDctf>();

        public NumericoDiaMesDctf(string name, bool isMandatory = true)
        {
            Name = name;
            IsMandatory = isMandatory;
        }

        /// <summary>
        /// Example: 5 March 2024 writes 0503 and the year is dropped. A null Value with IsMandatory
        /// set logs a warning first.
        /// </summary>
        public override string ToString()
        {
            if (Value == null && IsMandatory)
                _log.Warn("Campo de data está marcado como obrigatório mas foi informado como nulo");

            return Value != null ? Value.To<DateTime>().ToString("ddMM") : "0000";
        }
    }
}
