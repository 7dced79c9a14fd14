/*
 * Lists Sintegra file purposes numbered from 1, so 0 is no member and a default-initialized field
 * holds an unnamed value.
 */
namespace GaldeZa.DI.Sintegra
{
    public enum SintegraFinalidadeEnum
    {
        /// <summary>Normal</summary>
        Normal = 1,
        /// <summary>RetificacaoTotal</summary>
        RetificacaoTotal,
        /// <summary>RetificacaoAditiva</summary>
        RetificacaoAditiva,
        /// <summary>Desfazimento</summary>
        Desfazimento
    }
}
