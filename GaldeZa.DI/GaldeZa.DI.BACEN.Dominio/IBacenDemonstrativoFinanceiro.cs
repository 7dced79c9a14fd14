/*
 * Two read-write decimal amounts, current and previous, exposed by implementing statement types.
 */
namespace GaldeZa.DI.BACEN.Dominio
{
    public interface IBacenDemostrativoFinanceiro
    {
        decimal ValorIndividualizadoAtualApresentado { get; set; }

        decimal ValorIndividualizadoAnteriorApresentado { get; set; }
    }
}
