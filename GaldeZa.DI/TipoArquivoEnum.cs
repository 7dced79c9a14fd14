/// <summary>
/// Ambos is 3, which equals Excel | CSV (1 | 2), though the enum has no Flags attribute.
/// </summary>
public enum TipoArquivoEnum
{
    NaoDefinido = 0,
    Excel = 1,
    CSV = 2,
    Ambos = 3,
}
