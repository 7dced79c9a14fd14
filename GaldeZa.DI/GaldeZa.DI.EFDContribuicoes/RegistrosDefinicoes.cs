namespace GaldeZa.DI.EFDContribuicoes
{
    /// <summary>Os códigos (REG) dos registros C600 e C601, que os dois passam à base Registro.</summary>
    public static class RegistrosDefinicoes
    {
        public const string REGISTRO_C600 = "C600";
        public const string REGISTRO_C601 = "C601";
    }
}
