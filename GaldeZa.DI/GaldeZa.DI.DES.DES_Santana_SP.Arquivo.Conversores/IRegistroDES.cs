namespace GaldeZa.DI.DES.DES_Santana_SP.Arquivo.Conversores
{
    /// <summary>
    /// Define interface base para Layout do TXT do DES de Santana – SP.
    /// </summary>
    public interface IRegistroDesSantanaSp<T>
    {
        /// <summary>
        /// Converte registro em file string.
        /// </summary>
        /// <param name="arquivo">File string existente.</param>
        /// <param name="record">Registro a ser convertido.</param>
        void Escrever(string arquivo, T record);
    }
}
