/*
 * Defines the DCTF output file. The constructor rejects a null store and registers one BlocoDctf
 * built with the store and this file. CreateFile loads the store's data and sets the extension to
 * "dec" before calling the base CreateFile.
 */
using System;
using GaldeZa.DI.DCTF.Layout;

namespace GaldeZa.DI.DCTF.Layout
{
    public class DctfArquivo : Sped.Arquivo
    {
        private readonly IDctfStore _dctfStore;

        public DctfArquivo(IDctfStore dctfStore) : base("Dctf", true)
        {
            _dctfStore = dctfStore;

            if (_dctfStore == null)
            {
                throw new ArgumentNullException("parametro", "Parametro não pode ser nulo");
            }

            _dctfStore = dctfStore;
            AddBloco(new BlocoDctf(dctfStore, this));
        }

        public override string CreateFile(string pPathForFile, string pCnpj)
        {
            _dctfStore.LoadMovimento();

            Ext = "dec";

            return base.CreateFile(pPathForFile, pCnpj);
        }
    }
}
