/*
 * Defines the DES-IF output file. It registers one BlocoDesIf, and before creating the file it
 * loads the store's data, sets UTF-8 with a byte-order mark and uses the txt extension.
 */
using System;
using System.Text;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DES_IF.Layout
{
    public class DesIfArquivo : Arquivo
    {
        public readonly IDesIfStore _DesIfStore;

        public DesIfArquivo(IDesIfStore DmedStore) : base("DesIF", true)
        {
            // The store is required, because both the block and the records read everything from
            // it.
            if (DmedStore == null)
                throw new ArgumentNullException("parametro", "Parametro não pode ser nulo");

            _DesIfStore = DmedStore;

            AddBloco(new BlocoDesIf(_DesIfStore));
        }

        public override string CreateFile(string pPathForFile, string pCnpj)
        {
            // Data is loaded before the base writes the file, since the records read the store's
            // period lists only when they are appended.
            _DesIfStore.LoadMovimento();
            this.Encoding = new UTF8Encoding(true);

            this.Ext = "txt";
            return base.CreateFile(pPathForFile, pCnpj);
        }
    }
}
