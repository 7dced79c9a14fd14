/*
 * Renders a date value as eight digits in year, month, day order, or "00000000" when the value is
 * null.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.GIA.GiaPR.Campos
{
    public class NumericoDataGiaPR : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoDataGiaPR>();

        public NumericoDataGiaPR(string name,  bool isMandatory = true)
        {
            this.Name = name;
            this.IsMandatory = isMandatory;
        }

        public override string ToString()
        {
            // A null mandatory date is logged but not rejected, so the record still carries the
            // zero date.
            if (this.Value == null && this.IsMandatory)
            {
                _log.Warn("Campo de data está marcado como obrigatório mas foi informado como nulo");
            }

            if (this.Value == null)
            {
                return "00000000";
            }

            // The format has no separators. For example, the fifth of March gives the year's four
            // digits followed by "0305".
            return this.Value.To<DateTime>().ToString("yyyyMMdd");
        }
    }
}
