/*
 * Formats a date field day-first as ddMMyyyy, left-padded with spaces to Scale (default 8). Null
 * yields "00000000", and on a mandatory field a warning is logged before that.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DES.Campos
{
    /// <summary>
    ///     Campo apenas de data.
    /// </summary>
    public class NumericoDataDes : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoDataDes>();

        public NumericoDataDes(string mame, bool isMandatory = true, short scale = 8)
        {
            Name = mame;
            IsMandatory = isMandatory;
            Scale = scale;
        }

        /// <summary>
        ///     Formata valor de data
        /// </summary>
        public override string ToString()
        {
            if (Value == null && IsMandatory)
            {
                _log.Warn("Campo de data está marcado como obrigatório mas foi informado como nulo");
            }

            if (Value == null)
            {
                return "00000000";
            }

            // With the default Scale of 8 the eight formatted digits already fill the width, so no
            // spaces are added.
            return Value.To<DateTime>().ToString("ddMMyyyy").PadLeft(Scale);
        }
    }
}
