/*
 * Sets up the Porto Alegre DES file: the constructor registers one BlocoDes that shares the
 * required store, and CreateFile loads movements into that store and sets the txt extension before
 * the base class writes the file.
 */
namespace GaldeZa.DI.DES.DesPortoAlegreRs.Settings
{
	using System;
	using GaldeZa.DI.Sped;

    public class DesPortoAlegreRsArquivo : Arquivo
    {
	    public readonly IDesPortoAlegreRsStore _DesIfStore;
        public DesPortoAlegreRsArquivo(IDesPortoAlegreRsStore DmedStore) 
			: base("DES ", true)
	    {
	        if (DmedStore == null)
	        {
	            throw new ArgumentNullException("parametro", "Parametro não pode ser nulo");
            }
	        _DesIfStore = DmedStore;
	        AddBloco(new BlocoDes(_DesIfStore));
        }
		public override string CreateFile(string pPathForFile, string pCnpj)
        {
            _DesIfStore.LoadMovimento();

            Ext = "txt";
            return base.CreateFile(pPathForFile, pCnpj);
        }
    }
}
