/*
 * Origin of a referenced process. Only 1, 3 and 9 are defined.
 */
namespace GaldeZa.DI.ProcessosReferenciado
{
    public enum OrigemProcessoReferenciadoEnum
    {
        JusticaFederal = 1,
        Adiministrativo = 3,
        Outros = 9
    }
}
