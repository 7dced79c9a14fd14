/*
 * Declares an empty result type for email queries, with no members.
 */
namespace GaldeZa.Comum.Email.Modelo
{
    public class ConsultaEmailRetorno
    {
    }
}
