/*
 * Collection type codes: 1 means withheld at source and 2 means own; 0 is unnamed.
 */
namespace GaldeZa.DI.DES_BH.Enuns
{
    public enum TipoRecolhimentoServPrestadoEnum
    {
        RetidoNaFonte = 1,
        Proprio = 2
    }
}
