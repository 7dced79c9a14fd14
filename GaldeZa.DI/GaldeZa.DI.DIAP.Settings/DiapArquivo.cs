/*
 * Defines the DIAP output file. It rejects a null store, registers one BlocoDiap built on that
 * store, and on CreateFile loads the store's movement data before handing off to the base file
 * generation.
 */
using System;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIAP.Settings
{
    public class DiapArquivo : Arquivo
    {
        private readonly IStoreDiap _storeDiap;

        public DiapArquivo(IStoreDiap storeDiap) : base("Diap", true)
        {
            if (storeDiap == null)
            {
                throw new ArgumentNullException(nameof(storeDiap), "Parametro não pode ser nulo");
            }
            _storeDiap = storeDiap;
            AddBloco<BlocoDiap>(new BlocoDiap(_storeDiap));
        }

        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            // Movement data is loaded and the extension is set before the base call, so both are
            // already in place when base.CreateFile runs.
            _storeDiap.LoadMovimento();
            Ext = "txt";
            return base.CreateFile(pPath, cnpjOrCpf);
        }
    }
}
