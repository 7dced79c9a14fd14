using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAI.GeracaoDeArquivo
{
    /// <summary>
    ///     Classe que irá controlar o arquivo DAI organizando os blocos que o compoe...
    /// </summary>
    public class DaiSpArquivo : Arquivo
    {
        public DaiSpArquivo(DaiSpCadastro daiSpCadastro)
            : base("DAI", true)
        {
            // The block is created once, with the cadastro given to the constructor.
            AddBloco(new BlocoDai(daiSpCadastro, this));
        }

        /// <summary>
        /// Reloads the details before writing, uses the "txt" extension, and names the file by CNPJ
        /// or, when that is null, CPF.
        /// </summary>
        public string CreateFile(string diretorio, DaiSpCadastro daiSpCadastro)
        {
            daiSpCadastro.CarregarDaiSpDetalhes();
            Ext = "txt";
            return CreateFile(diretorio, daiSpCadastro.Entidade.CNPJ ?? daiSpCadastro.Entidade.CPF);
        }
    }
}
