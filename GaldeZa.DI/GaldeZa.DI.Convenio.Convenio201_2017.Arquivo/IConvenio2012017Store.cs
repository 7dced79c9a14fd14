/*
 * Exposes one settable Convenio2012017Pariodo property as this store's only member.
 */
namespace GaldeZa.DI.Convenio.Convenio201_2017.Arquivo
{
    public interface IConvenio2012017Store
    {
        Convenio2012017Pariodo Convenio2012017Pariodo { get; set; }
    }
}
