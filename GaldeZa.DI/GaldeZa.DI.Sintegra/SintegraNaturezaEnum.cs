/*
 * Lists Sintegra nature options numbered 1 to 3, so a default value of 0 matches no member.
 */
namespace GaldeZa.DI.Sintegra
{
    public enum SintegraNaturezaEnum
    {
        /// <summary>InterestaduaisSujeitas</summary>
        InterestaduaisSujeitas = 1,

        /// <summary>InterestaduaisOperacoes</summary>
        InterestaduaisOperacoes,

        /// <summary>Totalidade</summary>
        Totalidade
    }
}
