/*
 * A TXT file holding one DES block built from the store. CreateFile loads the store's data and
 * only then lets the base class write the file.
 */
using System;
using GaldeZa.DI.DES.DesCuritibaPr.Settings;

namespace GaldeZa.DI.DES.DESBlumenauSC.Configuracao
{
    public class DesScArquivo : Arquivo
    {
        private readonly IDesScStore _desScStore;

        public DesScArquivo(IDesScStore store) : base("", false)
        {
            _desScStore = store;
            // The field is set before this check, but a null store throws here before BlocoDesSc
            // can use it.
            if (store == null)
            {
                throw new ArgumentNullException("store", "Parâmetro não pode ser nulo");
            }
            AddBloco(new BlocoDesSc(store));
        }

        public override string CreateFile(string pPath, string mesAno)
        {
            // Data is loaded on each CreateFile call, after the block already built its records in
            // the constructor.
            _desScStore.CarregarMovimento();
            Ext = "TXT";
            return base.CreateFile(pPath, mesAno);
        }
    }
}
