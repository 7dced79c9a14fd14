namespace GaldeZa.DI.Sped.Campos
{
    /// <summary>
    /// Campo alfanumérico (C): sem o delimitador nem caracteres de controle, cortado no tamanho;
    /// com tamanho fixo, completado com espaços à direita. Um enumerado sai pelo seu código.
    /// </summary>
    public class Alpha : Campo
    {
        public Alpha(string name, short length = 0, bool isFixed = false, bool isMandatory = false, string value = null)
        {
            Name = name;
            Length = length;
            IsFixed = isFixed;
            IsMandatory = isMandatory;
            Value = value;
        }

        public override string ToString()
        {
            var valor = Value is System.Enum ? System.Convert.ToInt64(Value) : Value;
            var texto = valor == null ? string.Empty : SemCaracteresDeControle(valor.ToString()).Trim();

            if (Length > 0 && texto.Length > Length)
                texto = texto.Substring(0, Length);

            return IsFixed && Length > 0 ? texto.PadRight(Length) : texto;
        }
    }
}
