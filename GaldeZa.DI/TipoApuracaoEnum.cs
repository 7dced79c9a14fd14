/// <summary>
/// Assessment kinds numbered 1 to 3; a default 0 matches no member.
/// </summary>
public enum TipoApuracaoEnum
{
    Pis = 1,
    Cofins = 2,
    Entrada = 3
}
