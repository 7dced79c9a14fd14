namespace GaldeZa.DI.Sped.Campos
{
    /// <summary>
    /// Campo alfanumérico sem tamanho: o conteúdo de um arquivo anexado (o RTF do J800 da ECD), que vai
    /// inteiro, com as suas quebras de linha, até o campo que o encerra.
    /// </summary>
    public class AlphaTamanhoIndefinido : Campo
    {
        public AlphaTamanhoIndefinido(string name, bool isFixed = false, bool isMandatory = false, string value = null)
        {
            Name = name;
            IsFixed = isFixed;
            IsMandatory = isMandatory;
            Value = value;
        }

        public override string ToString() => Value?.ToString() ?? string.Empty;
    }
}
