namespace GaldeZa.DI.DES.DESVitoria.Arquivo.Registros
{
    /// <summary>
    /// Define interface base para Layout do TXT do DES de Vitória/ES.
    /// </summary>
    public interface IRegistroDESVitoria<T>
    {
        /// <summary>
        /// Converte registro em file string.
        /// </summary>
        /// <param name="arquivo">File string existente.</param>
        /// <param name="record">Registro a ser convertido.</param>
        void Escrever(string arquivo, T record);
    }
}
