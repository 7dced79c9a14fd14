/*
 * Lists participation conditions with explicit values 1 to 3, so 0 is not a member.
 */
namespace GaldeZa.DI.SpedContabil
{
    public enum CondicaoDeParticipacaoEnum
    {
        /// <summary>Sucessora</summary>
        Sucessora = 1,

        /// <summary>Adquirente</summary>
        Adquirente = 2,

        /// <summary>Alienante</summary>
        Alienante = 3
    }
}
