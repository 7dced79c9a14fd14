/*
 * A concrete DES file with one BlocoDesPr and no timestamp, so the "PMC_" prefix is dropped and
 * CreateFile names the file after mesAno with extension "TXT". Movements are loaded first because
 * the records read them while the text is built.
 */
using System;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.DesCuritibaPr.Settings
{
    public class DesPrArquivo : Arquivo
    {
        private readonly IDesPrStore _desPrStore;

        public DesPrArquivo(IDesPrStore store) : base("PMC_", false)
        {
            this._desPrStore = store;
            if (store == null) throw new ArgumentNullException(nameof(store), "Parâmetro não pode ser nulo");
            // The block receives this file so its trailer can walk Blocos, which includes the
            // block itself once AddBloco returns.
            AddBloco(new BlocoDesPr(store, this));
        }

        public override string CreateFile(string pPath, string mesAno)
        {
            _desPrStore.LoadMovimento();
            Ext = "TXT";
            return base.CreateFile(pPath, mesAno);
        }
    }
}
