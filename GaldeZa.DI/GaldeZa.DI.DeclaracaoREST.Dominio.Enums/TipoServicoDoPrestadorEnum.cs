/*
 * Service types with gapped values: casting 1, 2 or 4 yields no named member.
 */
namespace GaldeZa.DI.DeclaracaoREST.Dominio.Enums
{
    public enum TipoServicoDoPrestadorEnum
    {
        Normal = 0,
        Art54CTM = 3,
        SimplesNacional = 5
    }
}
