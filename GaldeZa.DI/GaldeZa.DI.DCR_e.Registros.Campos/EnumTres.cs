/*
 * Single-member enum tres whose output code is "3". ToString gives the member name "tres", and the
 * code comes from the two lookup methods, which differ only in returning an empty string or null
 * on a miss.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DCR_e.Registros.Campos
{
    public class EnumTres : String
    {
        public enum Enum : byte
        {
            tres,
        }

        private static readonly Type Type = typeof(Enum);

        public EnumTres()
        {
        }

        public EnumTres(Enum value)
        {
            Value = value;
        }

        /// <summary>
        /// Numeric text parses by value, so "0" gives tres while "3" gives an undefined value 3
        /// rather than tres. Non-numeric text other than "tres" throws.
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
        /// Only the key "tres" maps to "3"; everything else returns an empty string.
        /// </summary>
        public object GetEnumDescriptionByValue(string value)
        {
            var descriptions = new Dictionary<string, object>
            {
                {Enum.tres.ToString(), "3"},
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
        /// Returns null, not an empty string, when the name is missing or unknown.
        /// </summary>
        public string GetStringEnumDescriptionByValue(string value)
        {
            var descriptions = new Dictionary<string, string>
            {
                {Enum.tres.ToString(), "3"},
            };

            if (!string.IsNullOrEmpty(value))
            {
                if (descriptions.TryGetValue(value, out var desc))
                {
                    return desc?.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// Unset, it renders "tres", the only member.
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
