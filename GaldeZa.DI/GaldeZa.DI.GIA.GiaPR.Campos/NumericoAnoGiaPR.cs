/*
 * Renders a date value as a four-digit year for the GIA PR layout, or "0000" when the value is
 * null.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos.Log;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaPR.Campos
{
    public class NumericoAnoGiaPR : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoAnoGiaPR>();

        public NumericoAnoGiaPR(string name, bool isMandatory = true)
        {
            this.Name = name;
            this.IsMandatory = isMandatory;
        }

        public override string ToString()
        {
            // A missing mandatory year only logs a warning, and the record is still written with
            // the zero placeholder.
            if (this.Value == null && this.IsMandatory)
            {
                _log.WarnFormat("Campo de data está marcado como obrigatório mas foi informado como nulo");
            }

            if (this.Value == null)
            {
                return "0000";
            }

            // The value goes through To<DateTime> before the "yyyy" format is applied, so it must
            // be convertible to a date.
            return this.Value.To<DateTime>().ToString("yyyy");
        }
    }
}
