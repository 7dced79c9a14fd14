using System;

namespace GaldeZa.DI.Sped.Campos
{
    /// <summary>
    /// Código de identificação (CST, CFOP, código de município, CNPJ, modelo 1B, ajuste SP020001...): só letras e dígitos,
    /// completados com zeros à esquerda até o tamanho. Vazio sai vazio, ou só zeros quando o campo é obrigatório.
    /// </summary>
    public class NumericoCodigoIdentificacao : Campo
    {
        public NumericoCodigoIdentificacao(string name, short length = 0, bool isMandatory = false)
        {
            Name = name;
            Length = length;
            IsMandatory = isMandatory;
        }

        public override string ToString()
        {
            if (IsEmpty)
                return IsMandatory ? new string('0', Math.Max((int)Length, 1)) : string.Empty;

            var texto = new string(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(Value is Enum ? Convert.ToInt64(Value).ToString() : Value.ToString(), char.IsLetterOrDigit)));

            return Length > 0 ? texto.PadLeft(Length, '0') : texto;
        }
    }
}
