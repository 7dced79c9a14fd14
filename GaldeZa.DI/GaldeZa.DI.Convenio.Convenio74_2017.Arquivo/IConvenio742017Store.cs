/*
 * Exposes one settable Convenio742017Periodo property as this store's only member.
 */
namespace GaldeZa.DI.Convenio.Convenio74_2017.Arquivo
{
    public interface IConvenio742017Store
    {
        Convenio742017Periodo Convenio742017Periodo { get; set; }
    }
}
