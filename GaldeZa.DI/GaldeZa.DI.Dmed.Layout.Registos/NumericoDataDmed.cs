/*
 * Holds a date field for DMED records and writes its value as an eight-digit yyyyMMdd string. A
 * null value gives an empty string, and a warning is logged first when the field is mandatory.
 */
using System;

using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.Dmed.Layout.Registos
{
    public class NumericoDataDmed : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoData>();

        public NumericoDataDmed(string mame, bool isMandatory = true)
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
            if (Value == null || Value == (object)"00010101")
            {
                return string.Empty;
            }
            // The value is converted to DateTime before formatting, so 5 March 2021 is written as
            // 20210305.
            return Value.To<DateTime>().ToString("yyyyMMdd");
        }
    }
}
