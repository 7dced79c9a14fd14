namespace GaldeZa.DI.PisCofins.Settings
{
    public enum StatusApuracaoPisCofinsEnum
    {
        Aberto = 0,
        Apurado = 1
    }
}
