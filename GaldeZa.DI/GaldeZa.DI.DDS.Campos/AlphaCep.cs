/*
 * Formats a field value as five digits, a hyphen and three digits. It falls back to 00000-000 when
 * the value is missing or its digits do not number exactly eight.
 */
using Obberel.Core;
using Obberel.Framework.Core;
using System;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.DDS.Campos
{
    public class AlphaCep : Campo
    {
        public AlphaCep(string name, short lentgh = 255, bool isfixed = false, bool isMandatory = false, string value = null)
        {
            this.Name = name;
            this.Length = lentgh;
            this.IsFixed = isfixed;
            this.IsMandatory = isMandatory;
            this.Value = value;
        }
        public override string ToString()
        {
            if (this.Value == null || this.Value == string.Empty)
                return "00000-000";

            var cep = this.Value.ToString().SomenteNumeros();

            if (string.IsNullOrEmpty(cep))
                return "00000-000";
            if(cep.Length != 8)
                return "00000-000";

            // The backslash makes the hyphen a literal, and the zeros keep leading digits:
            // "01310100" becomes the number 1310100 and prints as 01310-100.
            var formatoCep = "00000\\-000";

            return Convert.ToUInt64(cep).ToString(formatoCep);
        }
    }
}
