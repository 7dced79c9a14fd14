/*
 * Provides two fixed-width numeric field formats. NumericoAnoGiaMs writes its date value as a
 * four-character year, or "0000" when the value is null. NumericoCodigoIdentificacaoGiaMs writes
 * codes: null becomes "0" and an enum becomes its short number. Punctuation is removed, text
 * longer than Length is cut with a warning, and the result is right-padded with zeros. Both
 * classes log a warning when a mandatory value is null, but they still produce output.
 */
using System;

using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.GIA.GiaMS.Campos
{
    public class NumericoAnoGiaMs : Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoAnoGiaMs>();

        public NumericoAnoGiaMs(
            string name,
            bool isMandatory = true)
        {
            Name = name;
            IsMandatory = isMandatory;
        }

        public override string ToString()
        {
            
            if (Value == null && IsMandatory)
                _log.Warn("Campo de data está marcado como obrigatório mas foi informado como nulo");

            if (Value == null)
                return new string('0', 4);

            // Value must be convertible to DateTime through To. Only the year part is written.
            var value = Value.To<DateTime>();
            var result = value.ToString("yyyy");
            
            return result;
        }
    }

    public class NumericoCodigoIdentificacaoGiaMs : Campo
    {
        private ILog log = LogFactory.GetLog<NumericoCodigoIdentificacaoGiaMs>();

        public NumericoCodigoIdentificacaoGiaMs(string name, short length, bool isMandatory = true)
        {
            Name = name;
            IsMandatory = isMandatory;
            Length = length;
        }

        public override string ToString()
        {
            if (IsMandatory && Value == null)
            {
                log.WarnFormat(
                    "Campo [{0}] é obrigatório e foi informado um nulo como valor.", Name);
            }

            // Value is overwritten, so later calls see "0" and no longer log the mandatory-null
            // warning.
            if (Value == null)
                Value = "0";

            // An enum value has Enum as its base type. It is replaced by its short number, so the
            // numeric code is written instead of the member name.
            if (Value.GetType().BaseType == typeof(Enum))
                Value = Value.To<short>();

            var value = Value.ToString()
                .RemoveCharacter("-.,/\\(){}[]”-%$&-.;: ");

            if (value.Length > Length)
            {
                log.WarnFormat(
                    "Campo [{0}], esperado um tamanho [{1}] mas informado [{2}]",
                    Name, Length, value.Length);

                value = value.MaxLength(Length);
            }

            // Zeros go on the right. For example, with Length 9 the value "1234567" becomes
            // "123456700".
            return value.PadRight(Length, '0');
        }
    }
}
