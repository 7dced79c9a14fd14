using System;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.GIA.GiaPR.Campos
{
    public class NumericoCodigoIdentificacaoGiaPR:  Campo
    {
        private ILog log = LogFactory.GetLog<NumericoCodigoIdentificacaoGiaPR>();

        public NumericoCodigoIdentificacaoGiaPR(string name, short length, bool isMandatory = true)
        {
            this.Name = name;
            this.Length = length;
            this.IsMandatory = isMandatory;
        }

        public override string ToString() 
        {
            if (this.IsMandatory && this.Value == null)
            {
                log.WarnFormat("Campo [{0}] é obrigatório e foi informado um nulo como valor.", Name);
            }

            if (this.Value == null)
            {
                // The "0" default is written back to Value. A second call therefore no longer sees
                // null and does not repeat the mandatory warning.
                this.Value = "0";
            }

            // The base type of an enum value is System.Enum, so such values are emitted as their
            // short number, not their member name.
            if (this.Value.GetType().BaseType == typeof(Enum))
            {
                this.Value = this.Value.To<short>();
            }

            var valueString = this.Value.ToString().RemoveCharacter("-.,/\\(){}[]”-%$&-.;: "); // limpando a string de caracteres especiais

            if (valueString.Length > this.Length)
            {
                log.WarnFormat("Campo [{0}], esperado um tamanho [{1}] mas informado [{2}]", Name, this.Length, valueString.Length);
                valueString = valueString.MaxLength((int) this.Length);
            }

            // For example, Length 10 and a cleaned value of "1234567" give "0001234567".
            return valueString.PadLeft((int)this.Length, '0');
        }
    }
}
