namespace GaldeZa.DI.Sped.Campos
{
    /// <summary>
    /// Código alfanumérico de identificação (IE, IM, CRC): sem pontos, traços, barras nem espaços.
    /// </summary>
    public class AlphaCodigoIndentificacao : Campo
    {
        public AlphaCodigoIndentificacao(string name, bool isMandatory = false)
        {
            Name = name;
            IsMandatory = isMandatory;
        }

        public override string ToString()
        {
            if (IsEmpty)
                return string.Empty;

            var texto = SemCaracteresDeControle(Value.ToString());

            return new string(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(texto, char.IsLetterOrDigit))).ToUpperInvariant();
        }
    }
}
