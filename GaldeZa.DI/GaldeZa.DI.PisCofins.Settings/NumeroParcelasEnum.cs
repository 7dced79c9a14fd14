/*
 * Number of instalments. None = 0 is the default, and 9 stands for any other count.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    public enum NumeroParcelasEnum
    {
        None = 0,
        Integral = 1,
        Doze = 2,
        VinteQuatro = 3,
        QuarentaOito = 4,
        SeisMeses = 5,
        Outra = 9
    }
}
