/*
 * Renders a numeric code field of Length characters, 5 by default. Null becomes "0", with a
 * warning when the field is mandatory, and an enum becomes its short value. The listed punctuation
 * and spaces are stripped, an over-long result is logged and cut, and the rest is padded on the
 * right with '0'.
 */
using System;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.GIA.Campos
{
    public class NumericoCodigoIdentificacaoGiaSp : Campo 
    {
        private readonly ILog log = LogFactory.GetLog<NumericoCodigoIdentificacaoGiaSp>();

        public NumericoCodigoIdentificacaoGiaSp(string mame,  short lentgh = 5, bool isMandatory = true)
        {
            Name = mame;
            IsMandatory = isMandatory;
            Length = lentgh;
        }

        public override string ToString()
        {
            if (IsMandatory && Value == null)
            {
                log.WarnFormat("Campo [{0}] é obrigatório e foi informado um nulo como valor.",Name);
            }

            if (Value == null)
                Value = "0";

            // Checks the base type so any enum value is written as its number rather than its
            // member name.
            if (Value.GetType().BaseType == typeof(Enum))
            {
                Value = Value.To<short>();
            }
            
            var retorno = Value
                .ToString()
                .RemoveCharacter("-.,/\\(){}[]”-%$&-.;: ","");
               
            if (retorno.Length > Length)
            {
                log.WarnFormat("Campo [{0}], esperado um tamanho [{1}] mas informado [{2}]",Name,Length,retorno.Length);
                retorno = retorno.MaxLength(Length);
            }

            // Zeros go on the right: "12" with Length 5 becomes "12000".
            return retorno.PadRight(Length, '0');
        }
    }
}
