/*
 * Formats a month-year field as yyyyMM, left-padded with spaces to Scale (default 6). A null value
 * or the string.Empty instance yields "000000". A null on a mandatory field also logs a warning,
 * but the zeros are still returned.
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
    public class NumericoCompetenciaDes : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoCompetenciaDes>();

        public NumericoCompetenciaDes(string mame, bool isMandatory = true, short scale = 6)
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
            if (this.Value == null && IsMandatory)
            {
                _log.Warn("Campo de data está marcado como obrigatório mas foi informado como nulo");
            }
            if (this.Value == null)
            {
                return "000000";
            }

            if (this.Value == (object)string.Empty)
            {
                return "000000";
            }

            // PadLeft only adds spaces when Scale exceeds the six formatted characters and never
            // shortens the text.
            return Value.To<DateTime>().ToString("yyyyMM").PadLeft(Scale);
        }
    }
}
