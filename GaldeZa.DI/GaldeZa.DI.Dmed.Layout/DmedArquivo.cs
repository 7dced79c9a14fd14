/*
 * Defines the DMED file, which holds one BlocoDmed bound to the given store. On CreateFile it
 * loads the store, sets a txt extension, then hands off to the base writer. It also adds a
 * bool-to-S/N helper.
 */
using System;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Dmed.Layout
{
    public class DmedArquivo : Arquivo
    {
        public readonly IDmedStore _DmedStore;
        public DmedArquivo(IDmedStore DmedStore) : base("Dmed", true)
        {
            if (DmedStore == null)
            {
                // A null store is rejected here, before any block is registered.
                throw new ArgumentNullException("parametro", "Parametro não pode ser nulo");
            }
            _DmedStore = DmedStore;
            
            AddBloco<BlocoDmed>(new BlocoDmed(_DmedStore));
        }

        public override string CreateFile(string pPathForFile, string pCnpj)
        {
            // Loading first means the store's layout, establishment, period and movements are
            // filled in before base.CreateFile runs.
            _DmedStore.LoadMovimento();
            Ext = "txt";
            return base.CreateFile(pPathForFile, pCnpj);
        }
    }

    public static class DmedExtension
    {
        public static string TrueOrFalse(this bool pValue)
        {
            // false gives "N" and true gives "S".
            return pValue == false ? "N" : "S";  
        }
    }
}
