/*
 * Exposes one settable DIMPEscrituracao, the type several DIMP service interfaces take as input.
 */
namespace GaldeZa.DI.DIMP.Dominio
{
    public interface IDIMPCargaDeDados
    {
        DIMPEscrituracao DIMPEscrituracao { get; set; }
    }
}
