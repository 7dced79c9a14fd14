namespace GaldeZa.DI.Cat1799
{
    /// <summary>
    /// Interface de serviço do 1799.
    /// </summary>
    public interface ICat1799FileService
    {
        /// <summary>
        /// Cria o arquivo de Cat 1799 na pasta espeificada.
        /// </summary>
        /// <param name="pFolder">Diretório </param>
        /// <returns></returns>
        string CreateFile(string pFolder);
    }
}
