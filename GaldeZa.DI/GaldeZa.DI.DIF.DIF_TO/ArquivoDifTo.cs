/*
 * Output file named DifTo with a single BlocoDifTo block built from the store. The constructor
 * throws on a null store. CreateFile first calls LoadMovimento on the store, sets the extension to
 * txt, then returns the result of the base CreateFile.
 */
using GaldeZa.DI.Sped;
using System;

namespace GaldeZa.DI.DIF.DIF_TO
{
    public class ArquivoDifTo : Arquivo
    {
        private readonly IDifToStore _difToStore;

        public ArquivoDifTo(IDifToStore difToStore) : base("DifTo", true)
        {
            if (difToStore == null)
            {
                throw new ArgumentNullException("parametro", "Parâmetro não pode ser nulo");
            }

            _difToStore = difToStore;

            AddBloco(new BlocoDifTo(difToStore, this));
        }

        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            _difToStore.LoadMovimento();
            Ext = "txt";
            return base.CreateFile(pPath, cnpjOrCpf);
        }
    }
}
