/*
 * Exposes TipoDemonstrativoCosifEnum through BaseParaEnumerador, adding no members of its own.
 */
using GaldeZa.Dominio.Enumeradores;
using GaldeZa.DI.BACEN.Dominio;

// ReSharper disable once CheckNamespace
namespace GaldeZa.DI.BACEN.Dominio
{
    public class TipoDemonstrativoCosif : BaseParaEnumerador<TipoDemonstrativoCosifEnum>
    {
    }
}
