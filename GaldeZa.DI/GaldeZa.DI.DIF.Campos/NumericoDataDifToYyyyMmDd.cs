/*
 * Formats a date field as yyyyMMdd, logging a warning when a mandatory value is null and writing
 * eight zeros in that case.
 */
using System;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DIF.Campos
{
    public class NumericoDataDifToYyyyMmDd : Sped.Campos.Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoDataDifToYyyyMmDd>();

        public NumericoDataDifToYyyyMmDd(string mame, bool isMandatory = true, short scale = 8)
        {
            Name = mame;
            IsMandatory = isMandatory;
            Scale = scale;
        }

        public override string ToString()
        {
            if (Value == null && IsMandatory)
            {
                _log.Warn("Campo de data está marcado como obrigatório mas foi informado como nulo");
            }

            if (Value == null)
                return "00000000";

            // yyyyMMdd is eight characters, so the default Scale of 8 adds nothing; a larger Scale
            // pads with spaces on the left, not zeros.
            return Value.To<DateTime>().ToString("yyyyMMdd").PadLeft(Scale);
        }
    }
}
