namespace GaldeZa.DI.Sped.Extentions
{
    /// <summary>O primeiro dígito do CFOP de cada operação: 1/5 dentro do estado, 2/6 com outro estado.</summary>
    public static class CFOPsOperacaoInternaOperacaoInterestadual
    {
        public static class Entradas
        {
            public const char OperacaoInterna = '1';
            public const char OperacaoInterestadual = '2';
        }

        public static class Saidas
        {
            public const char OperacaoInterna = '5';
            public const char OperacaoInterestadual = '6';
        }
    }
}
