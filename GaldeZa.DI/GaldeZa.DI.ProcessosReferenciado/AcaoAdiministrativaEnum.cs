/*
 * Type of administrative act for a referenced process. The values are 1–6 and 99.
 */
namespace GaldeZa.DI.ProcessosReferenciado
{
    public enum AcaoAdiministrativaEnum
    {
        ProcessoAdministrativoConsulta = 1,
        DespachoDecisorio = 2,
        AtoDeclaratorioExecutivo = 3,
        AtoDeclaratorioInterpretativo = 4,
        DecisaoAdministrativaDRJouCARF = 5,
        AutoInfracao = 6,
        Outros = 99,
    }
}
