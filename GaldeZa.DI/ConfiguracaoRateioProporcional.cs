/// <summary>
/// Two numbered options, 1 and 2, for configuring proportional apportionment; a default 0 matches
/// neither member.
/// </summary>
public enum ConfiguracaoRateioProporcionalEnum
{
    ConfiguracaoContaContabil = 1,
    ConfiguracaoCFOP = 2
}
