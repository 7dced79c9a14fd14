namespace GaldeZa.DI.Sped.Campos
{
    /// <summary>
    /// Campo alfanumérico (C): sem o delimitador nem caracteres de controle, cortado no tamanho;
    /// com tamanho fixo, completado com espaços à direita.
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
            var texto = Value == null ? string.Empty : SemCaracteresDeControle(Value.ToString()).Trim();

            if (Length > 0 && texto.Length > Length)
                texto = texto.Substring(0, Length);

            return IsFixed && Length > 0 ? texto.PadRight(Length) : texto;
        }
    }
}
