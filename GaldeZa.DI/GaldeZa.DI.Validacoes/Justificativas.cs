namespace GaldeZa.DI.Validacoes
{
    /// <summary>As justificativas das validações; a DES de Recife a importa (using static) sem usar nenhum membro.</summary>
    public static class Justificativas
    {
    }
}
