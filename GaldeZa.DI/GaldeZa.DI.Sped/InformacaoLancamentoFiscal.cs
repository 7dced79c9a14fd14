/*
 * Subclasses InformacaoComplementar without adding members, giving it a separate type name.
 */
namespace GaldeZa.DI.Sped
{
    public class InformacaoLancamentoFiscal : InformacaoComplementar
    {
    }
}
