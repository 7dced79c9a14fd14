/*
 * Holds a digit from zero to nine as a member of the nested enum, stored in the inherited Value.
 */
using System;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DCR_e.Registros.Campos
{
    public class EnumDigitoVerificador : String
    {
        public enum Enum : int
        {
            zero = 0,
            um = 1,
            dois = 2,
            tres = 3,
            quatro = 4,
            cinco = 5,
            seis = 6,
            sete = 7,
            oito = 8,
            nove = 9
        }

        private static readonly Type Type = typeof(Enum);

        public EnumDigitoVerificador()
        {
        }

        public EnumDigitoVerificador(Enum value)
        {
            Value = value;
        }

        /// <summary>
        /// Enum.TryParse takes member names like "sete" or numeric text like "7". On failure it
        /// leaves zero in enumItem, so bad or null input returns zero instead of throwing.
        /// </summary>
        public Enum GetEnumByValue(string Value)
        {
            Enum enumItem = Enum.zero;
            var success = Enum.TryParse(Value, out enumItem);
            if (success)
            {
                return enumItem;
            }
            return enumItem;
        }
    }
}
