using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;
using System;

namespace GaldeZa.DI.DAC.Campos
{
    /// <summary>
    /// Numeric code field. Non-digits are removed, short values are zero-padded on the left, and
    /// over-long values are cut to Length.
    /// </summary>
    public class NumericoCodigoIdentificacaoDac : Campo
    {
        private readonly ILog log = LogFactory.GetLog<NumericoCodigoIdentificacaoDac>();

        /// <summary>
        /// Construtor de Campo Numérico
        /// </summary>
        /// <param name="name">Nome do campo</param>
        /// <param name="lentgh">Tamanho do campo.Default 255</param>
        public NumericoCodigoIdentificacaoDac(string name, short lentgh, bool isMandatory = true)
        {
            Name = name;
            IsMandatory = isMandatory;
            Length = lentgh;
        }

        /// <summary>
        /// C = caractere, N = numérico, V = vrnumérico, D = data, H = hora, P(t) = sequencial, T = tabela externa, F(x) = fixo
        /// </summary>
        public override string ToString()
        {
            // A null value always produces empty text. A warning is logged only when the field is
            // mandatory.
            if (IsMandatory && Value == null)
            {
                log.WarnFormat("Campo [{0}] é obrigatório e foi informado um nulo como valor.", Name);
                return string.Empty;
            }

            if (Value == null)
            {
                return string.Empty;
            }

            // An enum value is converted to short first, so its numeric value is written instead
            // of its name.
            if (Value.GetType().BaseType == typeof(Enum))
            {
                Value = Value.To<short>();
            }
                

            string output = Value.ToString().SomenteNumeros();

            // é menor que o espeado
            if (output.Length < Length)
                output = new string('0', Length - output.Length) + output;

            // é maior que o esperado
            if (output.Length > Length)
            {
                log.WarnFormat("Campo [{0}], esperado um tamanho [{1}] mas informado [{2}]", Name, Length, output.Length);
                output = output.MaxLength(Length);
            }

            return output;
        }
    }
}
