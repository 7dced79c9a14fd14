/*
 * Renders a value as a fixed-width numeric code. A null value becomes "0" and an enum is converted
 * with To<short>. Listed punctuation and spaces are then stripped, and the result is cut to Length
 * or padded with zeros on the right.
 */
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DIF.Campos
{
    public class NumericoCodigoIdentificacaoDifTo : Sped.Campos.Campo
    {
        private readonly ILog _log = LogFactory.GetLog<NumericoCodigoIdentificacaoDifTo>();

        public NumericoCodigoIdentificacaoDifTo(string mame, short lentgh, bool isMandatory = false)
        {
            Name = mame;
            IsMandatory = isMandatory;
            Length = lentgh;
        }

        public override string ToString()
        {
            if (IsMandatory && Value == null)
            {
                _log.WarnFormat("Campo [{0}] é obrigatório e foi informado um nulo como valor.", Name);
            }
            if (Value == null)
            {
                // Value itself is overwritten, so later reads of the field see "0" instead of
                // null.
                Value = "0";
            }
            if (Value.GetType().BaseType == typeof(System.Enum))
            {
                Value = Value.To<short>();
            }
            var val = Value.ToString().RemoveCharacter("-.,/\\(){}[]”-%$&-.;: ");


            if (val.Length > Length)
            {
                _log.WarnFormat("Campo [{0}], esperado um tamanho [{1}] mas informado [{2}]", Name, Length, val.Length);
                val = val.Substring(0, Length);
            }

            // Zeros go on the right: with Length 5, "12.3" is stripped to "123" and returned as
            // "12300", not "00123".
            return val.PadRight(Length, '0');
        }
    }
}
