namespace GaldeZa.DI.Sped.Campos
{
    /// <summary>
    /// Número de tamanho fixo com zeros à esquerda (leiautes posicionais como DMA-BA): as decimais
    /// entram sem separador quando <c>semSeparadorDecimal</c>; vazio sai como zero.
    /// </summary>
    public class NumericoZeroEsquerda : Campo
    {
        private readonly bool _semSeparadorDecimal;

        public NumericoZeroEsquerda(string name, short length, bool isMandatory = true, bool isFixed = true, short scale = 0, bool semSeparadorDecimal = true)
        {
            Name = name;
            Length = length;
            IsMandatory = isMandatory;
            IsFixed = isFixed;
            Scale = scale;
            _semSeparadorDecimal = semSeparadorDecimal;
        }

        public override string ToString()
        {
            var valor = IsEmpty ? 0m : ToDecimal(Value);
            var negativo = valor < 0;
            var texto = FormatarNumero(negativo ? -valor : valor, Scale);

            if (_semSeparadorDecimal)
                texto = texto.Replace(",", string.Empty);

            texto = texto.PadLeft(negativo ? Length - 1 : Length, '0');

            return negativo ? "-" + texto : texto;
        }
    }
}
