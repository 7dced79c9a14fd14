namespace GaldeZa.DI.EFDContribuicoes
{
    /// <summary>ApuracaoPisCofinsContrib.TipoApuracao: a base de apuração do PIS, da COFINS ou das entradas.</summary>
    public enum TiposApuracaoContrib
    {
        Pis = 1,
        Cofins = 2,
        Entrada = 3
    }
}
