/*
 * Formats a date field of a DES-IF record as eight-digit year, month and day text. When no value
 * is set it returns empty text, and it logs a warning first if the field is mandatory.
 */
using System;
using Obberel.DI.B1.Helpers;
using GaldeZa.DI.B1.ObjetosSAP;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DES_IF.Layout.Registos
{
    public class NumericoDataDesIf : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoData>();

        /// <summary>
        /// Mandatory defaults to true, so a null value logs a warning unless false is passed here.
        /// </summary>
        public NumericoDataDesIf(string mame, bool isMandatory = true)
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

            if (Value == null)
            {
                return string.Empty;
            }
            return Value.To<DateTime>().ToString("yyyyMMdd");
        }
    }
}
