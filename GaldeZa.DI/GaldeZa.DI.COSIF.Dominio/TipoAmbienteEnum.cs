/*
 * Deployment environment, 1 for Homologacao and 2 for Producao; 0 matches neither.
 */
namespace GaldeZa.DI.COSIF.Dominio
{
    public enum TipoAmbienteEnum
    {
        Homologacao = 1,
        Producao = 2
    }
}
