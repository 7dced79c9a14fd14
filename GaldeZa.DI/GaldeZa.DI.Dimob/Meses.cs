/*
 * Months numbered 1 to 12, so (int)Meses.Marco is 3 and default(Meses) names no member.
 */
namespace GaldeZa.DI.Dimob
{
    public enum Meses
    {
        Janeiro=1,
        Fevereiro=2,
        Marco=3,
        Abril=4,
        Maio=5,
        Junho=6,
        Julho=7,
        Agosto=8,
        Setembro=9,
        Outubro=10,
        Novembro=11,
        Dezembro=12
    }
}
