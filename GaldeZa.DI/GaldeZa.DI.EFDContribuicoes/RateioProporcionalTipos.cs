namespace GaldeZa.DI.EFDContribuicoes
{
    /// <summary>ConfiguracaoRateioProporcional.TipoConfiguracao: a receita bruta do rateio vem das contas contábeis ou dos CFOPs.</summary>
    public static class ConfiguracaoRateioProporcionalTipo
    {
        public const int ContaContabil = 1;
        public const int Cfop = 2;
    }

    /// <summary>ConfiguracaoRateioProporcionalContaContabil.TipoRateio: a parte da receita bruta que a conta compõe.</summary>
    public static class TipoRateioConfiguracaoCredito
    {
        public const int ReceitaNaoAcumulativaTributada = 1;
        public const int ReceitaNaoAcumulativaNaoTributada = 2;
    }
}
