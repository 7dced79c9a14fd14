/*
 * Formats a year field for a GIA-RJ record. A null value gives an empty string, after a warning is
 * logged if the field is mandatory. Any other value is converted to DateTime and written as four
 * digits.
 */
using System;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.GIA.GiaRJ.Campos
{
    internal class NumericoAno : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoAno>();

        public NumericoAno(string mame, bool isMandatory = true)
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

            return Value.To<DateTime>().ToString("yyyy");
        }
    }
}
