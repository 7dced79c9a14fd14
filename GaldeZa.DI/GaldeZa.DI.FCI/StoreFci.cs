/*
 * Holds an FCI file and its Entidade. The constructor stores the file, calls GetByKey on it, and
 * then loads the Entidade from DBTaxOne by the file's EntidadeId.
 */
using GaldeZa.DI;

// ReSharper disable once CheckNamespace
namespace GaldeZa.DI.FCI
{
    public class StoreFci : IStoreFci
    {
        public Entidades.Entidade Entidade { get; set; }
        public ArquivoFci ArquivoFci { get; set; }

        public StoreFci(ArquivoFci pArquivoFci)
        {
            ArquivoFci = pArquivoFci;
            ArquivoFci.GetByKey();
            Entidade = DBTaxOne.GetByKey<Entidades.Entidade>(pArquivoFci.EntidadeId);
        }
    }
}
