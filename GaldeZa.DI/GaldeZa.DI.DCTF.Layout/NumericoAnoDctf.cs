/*
 * Date field that writes only the four-digit year of its Value, or 0000 when Value is null.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DCTF.Layout
{
    public class NumericoAnoDctf : Campo
    {
        private readonly ILog _log = LogFactory
           .GetLog<NumericoAnoDctf>();
        public NumericoAnoDctf(string mame, bool isMandatory = true)
        {
            Name = mame;
            IsMandatory = isMandatory;
        }

        /// <summary>
        /// Value is converted with To&lt;DateTime&gt;; e.g. 15 March 2024 writes 2024. A null
        /// mandatory field logs a warning but still writes 0000.
        /// </summary>
        public override string ToString()
        {
            if (Value == null && IsMandatory)
                _log.Warn("Campo de data está marcado como obrigatório mas foi informado como nulo");

            return Value?.To<DateTime>().ToString("yyyy") ?? "0000";
        }
    }
}
