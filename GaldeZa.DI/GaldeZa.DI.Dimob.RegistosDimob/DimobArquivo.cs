/*
 * Defines the "DIMOB" file, which registers one BlocoDimob at construction. CreateFile loads the
 * child records, sets the "txt" extension and hands the directory and the CNPJ to the base, using
 * the CPF when the CNPJ is null.
 */
using GaldeZa.DI.Sped;


namespace GaldeZa.DI.Dimob.RegistosDimob
{
    public class DimobArquivo : Arquivo
    {
        private DimobCadastroDaEmpresa _cadastroDaEmpresa;

        public DimobArquivo(DimobCadastroDaEmpresa cadastroDaEmpresa)
            : base("DIMOB", true)
        {
            _cadastroDaEmpresa = cadastroDaEmpresa;
            AddBloco<BlocoDimob>(new BlocoDimob(cadastroDaEmpresa, this));
        }

      
        
        public string CreateFile(string diretorio, DimobCadastroDaEmpresa cadastroDaEmpresa)
        {
            // Child records are loaded before base.CreateFile runs, so they are in place when the
            // block is written.
            cadastroDaEmpresa.CarregarRegistrosFilhos();
            Ext = "txt";
            return base.CreateFile(diretorio, cadastroDaEmpresa.Entidade.CNPJ ?? cadastroDaEmpresa.Entidade.CPF);
        }       
    }
}
