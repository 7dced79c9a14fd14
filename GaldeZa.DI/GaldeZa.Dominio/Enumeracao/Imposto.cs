namespace GaldeZa.Dominio.Enumeracao
{
    /// <summary>
    /// Tipos de imposto pelo código que a tabela EntidadeCategoriaImposto guarda em TipoImpostoId
    /// (os mesmos números de TipoImpostoEnum).
    /// </summary>
    public enum Imposto
    {
        ICMS = 1,
        PIS = 3,
        COFINS = 5,
        IPI = 8,
        ISS = 9
    }
}
