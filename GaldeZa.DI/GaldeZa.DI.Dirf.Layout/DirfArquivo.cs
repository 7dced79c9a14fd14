/*
 * Represents the DIRF output file: the constructor rejects a null store and registers a single
 * BlocoDirf built on it, and CreateFile loads the store's data and sets the txt extension before
 * the base class writes the file.
 */
using System;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Dirf.Layout
{
    public class DirfArquivo : Arquivo
    {
        public readonly IDirfStore _dirfStore;

        public DirfArquivo(IDirfStore dirfStore) : base("Dirf", true)
        {
            if(dirfStore == null)
                throw new ArgumentNullException("parametro","Parametro não pode ser nulo");

            this._dirfStore = dirfStore;
            this.AddBloco(new BlocoDirf(this._dirfStore));

        }

        public override string CreateFile(string pPathForFile, string pCnpj)
        {
            this._dirfStore.LoadMovimento(); // Gerar os dados do arquivo da DIRF

            base.Ext = "txt";

            return  base.CreateFile(pPathForFile, pCnpj);
        }
    }
}
