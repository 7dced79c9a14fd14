/*
 * Renders a date value as a six-digit year-and-month period, or "000000" when the value is null.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos.Log;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaPR.Campos
{
    public class NumericoPeriodoGiaPR : Campo
    {
        public NumericoPeriodoGiaPR(string name, bool isMandatory = true)
        {
            this.Name = name;
            this.IsMandatory = isMandatory;
        }

        public override string ToString()
        {
            // IsMandatory is stored but never consulted here, so a null value produces no log
            // entry.
            if (this.Value == null)
            {
                return "000000";
            }

            return this.Value.To<DateTime>().ToString("yyyyMM");
        }
    }
}
