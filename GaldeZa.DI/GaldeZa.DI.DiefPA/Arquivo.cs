/*
 * Builds the DIEF PA output file as a Sped.Arquivo named "Dief" that holds a single BlocoDiefPa
 * over the shared store. CreateFile loads the store's movement data and sets the txt extension
 * before handing off to the base class.
 */
using System;
using GaldeZa.DI.DiefPA.Settings;

namespace GaldeZa.DI.DiefPA 
{
    public class ArquivoDiefPa : Sped.Arquivo
    {

        private readonly IDiefPaStore _diefPaStore;
        public ArquivoDiefPa(IDiefPaStore diefPaStore) : base("Dief", true)
        {
            _diefPaStore = diefPaStore;

            // A null store throws here, before any block is added.
            if (diefPaStore == null)
            {
                throw new ArgumentNullException("parametro", "Parâmetro não pode ser nulo");
            }

            AddBloco<BlocoDiefPa>(new BlocoDiefPa(diefPaStore));
            
        }
        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            _diefPaStore.LoadMovimento();
            Ext = "txt";

            return base.CreateFile(pPath, cnpjOrCpf);
        }
    }
}
