/*
 * Produces the monthly DCI file. On each CreateFile call it adds a new block built from the stored
 * DCIStore, then lets the base Arquivo write the file to the given path.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DCI.Mensal
{
    public class DCIArquivo : Arquivo
    {
        private readonly DCIStore _dciStore;

        public DCIArquivo(DCIStore dcistore) : base("DCI", true)
        {
            _dciStore = dcistore;
        }

        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            // The block must be added before the base writer runs, or the file would carry none of
            // its registers.
            AdicionarBlocosDCI();
            return base.CreateFile(pPath, cnpjOrCpf);
        }

        private void AdicionarBlocosDCI()
        {
            AddBloco(new BlocoDCI(_dciStore));
        }
    }
}
