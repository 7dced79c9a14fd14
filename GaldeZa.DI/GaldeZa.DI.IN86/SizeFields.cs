namespace GaldeZa.DI.IN86.Dominio
{
    /// <summary>Tamanhos dos campos alfanuméricos das tabelas dos arquivos do IN 86.</summary>
    public static class SizeFields
    {
        public const int Dois = 2;
        public const int Cinco = 5;
        public const int Quatorze = 14;
    }
}
