/*
 * A text file with the "PMC_" prefix that holds one Rio de Janeiro DES block, which is built with
 * this file passed in. CreateFile loads the movement data from the repository and sets the
 * extension to TXT before the base class writes the file.
 */
using System;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DES.DesRioJaneiroRj.Settings
{
    public class DesRioJaneiroRjArquivo : Arquivo
    {
        private readonly IDesRioJaneiroRjRepository _desRjStore;
        public DesRioJaneiroRjArquivo(IDesRioJaneiroRjRepository  store):
            base ("PMC_", false)
        {
            // Se o repositório estiver nulo lançar uma excesão.
            _desRjStore = store;
            if (store == null)
                throw new ArgumentNullException(nameof(store), "Parâmetro não pode ser nulo");

            AddBloco<BlocoDesRioJaneiroRj>(new BlocoDesRioJaneiroRj(store, this));
        }

        public override string CreateFile(string pPath, string mesAno)
        {
            _desRjStore.LoadMovimento();
            Ext = "TXT";
            return base.CreateFile(pPath, mesAno);
        }
    }
}
