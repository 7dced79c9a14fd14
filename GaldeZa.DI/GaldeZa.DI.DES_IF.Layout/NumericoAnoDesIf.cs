/*
 * A file field that writes its value as a four-digit year. A null value gives an empty string, and
 * when the field is mandatory a warning is logged as well.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.DES_IF.Layout
{
    internal class NumericoAnoDesIf : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoAnoDesIf>();

        public NumericoAnoDesIf(string mame, bool isMandatory = true)
        {
            Name = mame;
            IsMandatory = isMandatory;
        }

        public override string ToString()
        {
            if (Value == null && IsMandatory)
                _log.Warn("Campo de data está marcado como obrigatório mas foi informado como nulo");

            if (Value == null)
                return string.Empty;

            // The value is converted to DateTime and formatted with "yyyy", so 15 March 2019 is
            // written as "2019".
            return this.Value.To<DateTime>().ToString("yyyy");
        }
    }
}
