/*
 * Holds a yes or no choice as sim or nao. ToString renders it as the member name, and
 * GetEnumDescriptionByValue translates it to "S" or "N".
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DCR_e.Registros.Campos
{
    public class EnumSimNaoDCRE : String
    {
        public enum Enum : byte
        {
            sim,
            nao
        }

        private static readonly Type Type = typeof(Enum);

        public EnumSimNaoDCRE()
        {
        }

        public EnumSimNaoDCRE(Enum value)
        {
            Value = value;
        }

        /// <summary>
        /// A failed parse, including null or "SIM" in capitals, throws an exception whose message
        /// is the rejected text.
        /// </summary>
        public Enum GetEnumByValue(string Value)
        {
            Enum enumItem;
            var success = Enum.TryParse(Value, out enumItem);
            if (success)
            {
                return enumItem;
            }
            throw new Exception(Value);
        }

        /// <summary>
        /// Input must be a member name. The code letters themselves, unknown names, null and empty
        /// all give an empty string.
        /// </summary>
        public object GetEnumDescriptionByValue(string value)
        {
            var descriptions = new Dictionary<string, object>
            {
                {Enum.sim.ToString(), "S"},
                {Enum.nao.ToString(), "N"},


            };


            if (!string.IsNullOrEmpty(value))
            {
                if (descriptions.TryGetValue(value, out var desc))
                {
                    return desc;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Unset values default to the first member, so the field reads "sim" until a value is
        /// assigned.
        /// </summary>
        public override string ToString()
        {
            if (Value == null)
            {
                var arrayDescriptions = Enum.GetValues(typeof(Enum));

                return arrayDescriptions.GetValue(0)?.ToString();
            }
            return GetEnumByValue(Value.ToString()).ToString();
        }




    }
}
