/*
 * Calculation status. It has only two real values, and the four alias names all map to 0 or 1.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    public enum StatusApuracaoPisCofinsEnum
    {
        Aberto = 0,
        Apurado = 1,
        Aberta = Aberto, NaoApurado = Aberto, Fechada = Apurado, Gerada = Apurado
    }
}
