using System;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DiefPA.Registros.Campos
{
    /// <summary>
    /// Classe que estrutura o campo e suas  caracteristicas  Str padrão  SPED Brasil.
    /// </summary>
    public class NumericoCodigoIdentificacaoDief : Campo
    {
        private ILog log = LogFactory.GetLog<NumericoCodigoIdentificacaoDief>();

        public NumericoCodigoIdentificacaoDief(string mame, short lentgh, bool isMandatory=true)
        {
            Name = mame;
            IsMandatory = isMandatory;
            Length = lentgh;
        }

        /// <summary>
        /// Tratativa para somente inteiro em campos strngs.
        /// Mantido o padrão SPED Brasil.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A missing mandatory value is only logged. Output is still produced: Length spaces.
            if (IsMandatory && Value == null )
            {
                log.WarnFormat("Campo [{0}] é obrigatório e foi informado um nulo como valor.", Name);
            }

            // ToString writes back into Value, so the null and enum conversions persist after the
            // call.
            if (Value == null)
                Value = string.Empty;

            // Enums go out as their numeric short value rather than their member name.
            if (Value.GetType().BaseType == typeof(Enum))
                Value = ((Enum)Value).To<short>();

            var conteudo = Value.ToString().RemoveCharacter("-.,/\\(){}[]”-%$&-.;: ", "");

            // Se o conteudo do campo for maior que o definido, crie nosso log de aviso no sistema.
            if (conteudo.Length > Length)
            {
                log.WarnFormat("Campo [{0}], esperado um tamanho [{1}] mas informado [{2}]"
                    , Name
                    , Length
                    , conteudo.Length );

                conteudo = conteudo.MaxLength(Length);
            }

            // Pads with spaces, not zeros. With Length 5, "42" becomes "   42".
            return conteudo.PadLeft(Length, ' ');
        }
    }
}
