/*
 * Lists who issued a document, stored as short values.
 */
namespace GaldeZa.DI.Sped
{

    public enum IndicadorEmitenteEnum : short
    {
        /// <summary>EmissaoPropria</summary>
        EmissaoPropria = 0,
        /// <summary>
        /// Proprio is an alias of EmissaoPropria (0); Terceiros follows as 1.
        /// </summary>
        Proprio = EmissaoPropria,

        /// <summary>Terceiros</summary>
        Terceiros
    }
}
