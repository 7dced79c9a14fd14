namespace GaldeZa.DI.Sped.Campos
{
    /// <summary>
    /// Campo numérico (N): decimais separados por vírgula, sem separador de milhar. Sem escala
    /// informada, valores inteiros saem sem decimais e os fracionários com duas casas. Vazio sai
    /// vazio, ou zero quando o campo é obrigatório; com tamanho fixo, zeros à esquerda.
    /// </summary>
    public class Numerico : Campo
    {
        private readonly bool _escalaInformada;

        public Numerico(string name, short length = 0, bool isMandatory = false, bool isFixed = false, short scale = -1)
        {
            Name = name;
            Length = length;
            IsMandatory = isMandatory;
            IsFixed = isFixed;
            _escalaInformada = scale >= 0;
            Scale = _escalaInformada ? scale : (short)2;
        }

        public Numerico(string name, short length, short scale)
            : this(name, length, false, false, scale)
        {
        }

        public Numerico(string name, short length, short scale, bool isMandatory)
            : this(name, length, isMandatory, false, scale)
        {
        }

        public override string ToString()
        {
            if (IsEmpty && !IsMandatory)
                return string.Empty;

            var casas = _escalaInformada || (!IsEmpty && !IsInteiro(Value)) ? Scale : 0;
            var texto = FormatarNumero(IsEmpty ? 0m : ToDecimal(Value), casas);

            return IsFixed && Length > 0 ? texto.PadLeft(Length, '0') : texto;
        }
    }
}
