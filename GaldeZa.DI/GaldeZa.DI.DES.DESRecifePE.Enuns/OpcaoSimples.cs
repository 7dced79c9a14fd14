/*
 * Simples option code: 0 none, 1 national, 2 municipal.
 */
namespace GaldeZa.DI.DES.DESRecifePE.Enuns
{
    public enum OpcaoSimples
    {
        NaoOptanteSimplesNacional = 0,
        OptanteSimplesNacional = 1,
        OptanteSimpesMunicipal = 2
    }
}
