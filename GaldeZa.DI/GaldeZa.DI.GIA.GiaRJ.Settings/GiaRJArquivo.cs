/*
 * Defines the GIA-RJ file with a single block. Each CreateFile call loads the store's movements
 * and then writes the file with the extension "gia".
 */
using System;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRJ.Settings
{
    public class GiaRjArquivo : Arquivo
    {
        private readonly IGiaRjStore _giaRjStore;

        public GiaRjArquivo(IGiaRjStore store) : base("Gia", true)
        {
            _giaRjStore = store;
            // Checked before the block is created, so no block is ever built around a null store.
            if (store == null)
                throw new ArgumentNullException(nameof(store), "Parâmetro não pode ser nulo");
            AddBloco(new BlocoGiaRj(store, this));
        }

        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            // Movements load before the base writes, because the trailer sums them when it is
            // appended.
            _giaRjStore.LoadMovimento();
            Ext = "gia";
            return base.CreateFile(pPath, cnpjOrCpf);
        }
    }
}
