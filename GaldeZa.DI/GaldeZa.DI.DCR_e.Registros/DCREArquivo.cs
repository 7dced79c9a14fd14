/*
 * Builds the DCR-e file. Each CreateFile call first adds a BlocoDCRE built over the stored
 * repository, then hands the path and CNPJ/CPF to the base Arquivo to produce the file.
 */
using GaldeZa.DI.DCR_e.Dominio;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DCR_e.Registros
{
    public class DCREArquivo : Arquivo
    {
        private readonly IDcreRepositorio _dcreRepositorio;

        public DCREArquivo(IDcreRepositorio dcreRepositorio) : base("DCRE", true)
        {
            _dcreRepositorio = dcreRepositorio;
        }

        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            // The block is added here rather than in the constructor, so it is only built when a
            // file is requested.
            AdicionarBlocosDCRE(_dcreRepositorio);
            return base.CreateFile(pPath, cnpjOrCpf);
        }

        private void AdicionarBlocosDCRE(IDcreRepositorio dcreRepositorio)
        {
            AddBloco<BlocoDCRE>(new BlocoDCRE(dcreRepositorio));
        }


    }
}
