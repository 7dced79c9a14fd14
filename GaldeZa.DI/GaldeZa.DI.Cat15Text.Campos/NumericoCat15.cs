/*
 * Each subclass renders its Value as fixed-width text for one record slot through ToString. Text
 * fields are cleaned and padded with spaces on the right. Identifier and numeric fields lose
 * separators and are padded with zeros on the left. Date fields print year-month or year-month-day
 * digits, or zeros when unset.
 */
namespace GaldeZa.DI.Cat15Text.Campos
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using GaldeZa.DI.Cat15Text.Dominio.CampoNumerico;
    using GaldeZa.DI.Sped.Campos;
    using Tipos;
    using System.Globalization;
    using global::GaldeZa.DI;

    public class AlphaCat15 : Campo
    {
        public AlphaCat15(string mame, short lentgh = 255, bool isfixed = false, bool isMandatory = false, string value = null)
        {
            this.Name = mame;
            this.Length = lentgh;
            this.IsFixed = isfixed;
            this.IsMandatory = isMandatory;
            this.Value = value;
        }

        public override string ToString()
        {
            // A null Value is replaced by an empty string, so the field renders as Length spaces.
            if (Value == null)
                Value = String.Empty;
            // Characters to strip are codes 0 through 29 from Range(0, 30), plus the pipe.
            var listChar = new List<Char>();
            foreach (var num in Enumerable.Range(00, 30))
                listChar.Add(Convert.ToChar(num));
            listChar.Add(Char.Parse(@"|"));

            return Value.ToString().
                   RemoveCharacter(new string(listChar.ToArray()), "").MaxLength((int)Length).PadRight((int)Length, ' ');

        }


    }

    public class NumericoCodigoIdentificacaoCat15 : Campo
    {
        public NumericoCodigoIdentificacaoCat15(string mame, short lentgh, bool isMandatory = true)
        {
            this.Name = mame;
            this.IsMandatory = isMandatory;
            this.Length = lentgh;
        }

        public override string ToString()
        {
            if (Value == null) Value = "0";
            if (Value.GetType().BaseType == typeof(Enum))
                Value = Value.To<short>();

            // Separators such as dots, dashes and slashes are removed, e.g. 12.345.678/0001-90
            // becomes 12345678000190 for a 14-digit slot.
            var value = Value.ToString().RemoveCharacter(@"-.,/\(){}[]”-%$&-.;: ", "");
            if (value.Length > this.Length)
                value.MaxLength((int)Length);

            // The value is zero-padded on the left to Length, then passed through MaxLength with
            // that same length.
            return value.PadLeft((int)Length, '0').MaxLength((int)Length);
        }
    }

    public class NumericoDataAnoMes : Campo
    {
        public NumericoDataAnoMes(string mame, bool isMandatory = true)
        {
            Name = mame;
            IsMandatory = isMandatory;
        }

        public override string ToString()
        {
            if (Value == null) return "000000";
            return Value.To<DateTime>().ToString("yyyyMM");
        }
    }

    public class NumericoDataCat15 : Campo
    {
        public NumericoDataCat15(string mame, bool isMandatory = true)
        {
            Name = mame;
            IsMandatory = isMandatory;
        }

        public override string ToString()
        {
            if (Value == null) return "00000000";
            return Value.To<DateTime>().ToString("yyyyMMdd");
        }
    }
    public class NumericoCat15 : Campo
    {
        public NumericoCat15(string mame, short lentgh = 1, bool isMandatory = true, bool isFixed = true, short scale = 0)
        {
            this.Name = mame;
            this.Length = lentgh;
            this.IsMandatory = isMandatory;
            this.IsFixed = isFixed;
            this.Scale = scale;
        }

        public override string ToString()
        {
            try
            {
                // Null or blank values are treated as zero, so the slot renders as zeros.
                if (Value == null || string.IsNullOrWhiteSpace(Value.ToString())) Value = 0;

                // With a scale, the decimal is formatted for pt-BR and its commas are removed. If
                // that text is 1234,50, a length 12 field renders 000000123450.
                if (this.Scale > 0)
                    return Value.To<decimal>().ParseToString(this.Scale, "pt-BR").RemoveCharacter(",", "").PadLeft(Length, '0');

                return Convert.ToInt64(Value).ToString(CultureInfo.InvariantCulture).PadLeft(Length, '0');
            }
            catch (Exception e)
            {
                // Any conversion failure is rethrown as a FormatException that names the field and
                // keeps the original exception as inner.
                throw new FormatException($"Erro no campo {Name}", e);
            }
        }
    }
}
