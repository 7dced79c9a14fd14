/*
 * Formats an identification-code Campo as text left-padded with zeros to Length, and the field is
 * mandatory by default.
 */
using System;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.Modelo22TextFile.Campos
{
    public class NumericoCodigoIdentificacaoModel22 : Campo
    {
        public NumericoCodigoIdentificacaoModel22(string mame, short lentgh, bool isMandatory = true)
        {
            this.Name = mame;
            this.IsMandatory = isMandatory;
            this.Length = lentgh;
        }
    
        public override string ToString()
        {
            if (this.Value == null)
            {
                this.Value = "0";
            }

            // An enum type's base type is System.Enum, so an enum value is stored as its short
            // number rather than its name.
            if (this.Value.GetType().BaseType == typeof(Enum))
            {
                this.Value = this.Value.To<short>();
            }

            var valor = this.Value.ToString()
                .RemoveCharacter("-.,/\\(){}[]”-%$&-.;: ");

            if (valor.Length > this.Length)
            {
                valor.MaxLength(this.Length);
            }

            // A null Value is first set to "0", so with Length 3 the result is "000". A value of
            // 42 with Length 5 gives "00042".
            return valor
                .PadLeft(this.Length, '0')
                .MaxLength(this.Length);

        }
    }
}
