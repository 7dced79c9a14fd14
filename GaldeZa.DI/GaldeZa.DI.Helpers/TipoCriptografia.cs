/*
 * Nenhuma is 0, so an unset field reads as Nenhuma.
 */
namespace GaldeZa.DI.Helpers
{
    public enum TipoCriptografia
    {
        Nenhuma = 0,
        MetodoAntigo = 1,
        MetodoNovo = 2
    }
}
