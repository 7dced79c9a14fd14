namespace GaldeZa.DI.SefII
{
    /// <summary>Valores gravados no perfil do contribuinte do SEF II (PerfilContribuinteSef) que os registros comparam.</summary>
    public static class PerfilContribuinte
    {
        /// <summary>IndIpi: 1 grava o contribuinte do IPI (o 0030 o escreve como 0, "sim").</summary>
        public static class IndicadorIpi
        {
            public const int ContribuinteIpi = 1;
        }
    }

    /// <summary>Os nomes dos registros do SEF II passados à base Registro.</summary>
    public static class RegistroNome
    {
        public const string Registro_E020 = "E020";
        public const string Registro_E025 = "E025";
    }
}
