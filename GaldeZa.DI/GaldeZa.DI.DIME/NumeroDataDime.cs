/*
 * A field that formats its value as year and month (yyyyMM) and logs a warning when a mandatory
 * value is null.
 */
using System;
using GaldeZa.DI.DIME.Settings;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.DIME
{
    public class NumeroDataDime : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoDataHoraDime>();

        public NumeroDataDime(string name, bool isMandatory = true)
        {
            Name = name;
            IsMandatory = isMandatory;
        }

        public override string ToString()
        {
            if (Value == null && IsMandatory)
                _log.Warn("Campo de data está marcado como obrigatório mas foi informado como nulo");

            // Null yields six zeros, the width of the yyyyMM text, whether the field is mandatory
            // or not.
            if (Value == null)
                return "000000";

            return Value.To<DateTime>().ToString("yyyyMM");
        }
    }
}
