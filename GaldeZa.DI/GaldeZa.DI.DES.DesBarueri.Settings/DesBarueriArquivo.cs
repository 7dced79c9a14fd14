/*
 * Names the Barueri output file and ties it to one repository, registering the single Barueri
 * block at construction. CreateFile loads the period's data into the repository and sets the TXT
 * extension before the base class writes the file.
 */
using GaldeZa.DI.Sped;
using Obberel.DI.B1;
using Obberel.Framework;

namespace GaldeZa.DI.DES.DesBarueri.Settings
{
    public class DesBarueriArquivo: Arquivo
    {
        private readonly IDesBarueriRepository _desBarueriStore;

        public DesBarueriArquivo(IDesBarueriRepository store) : base("PMC_", false)
        {
            _desBarueriStore = store;

            if (store == null)
                throw new System.ArgumentNullException("store", "Parâmetro não pode ser nulo");

            AddBloco<BlocoDesBarueri>(new BlocoDesBarueri(store, this));

        }

        public override string CreateFile(string pPath, string mesAno)
        {
            // Loading has to come first, because the records read repository properties such as
            // Movimentos while the base class writes them.
            _desBarueriStore.LoadMovimento();
            Ext = "TXT";

            return base.CreateFile(pPath, mesAno);
        }
    }
}
