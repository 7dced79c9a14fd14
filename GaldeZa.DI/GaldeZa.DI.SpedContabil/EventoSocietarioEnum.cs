/*
 * Lists corporate events with explicit values 1 to 8 in declared order. None of them is 0, so
 * default(EventoSocietarioEnum) is unnamed.
 */
namespace GaldeZa.DI.SpedContabil
{
    public enum EventoSocietarioEnum
    {
        /// <summary>Aquisicao</summary>
        Aquisicao = 1,

        /// <summary>Alienacao</summary>
        Alienacao = 2,

        Fusao = 3,
        CisaoParcial = 4,
        CisaoTotal = 5,
        Incorporacao = 6,
        Extincao = 7,

        /// <summary>Constituicao</summary>
        Constituicao = 8
    }
}
