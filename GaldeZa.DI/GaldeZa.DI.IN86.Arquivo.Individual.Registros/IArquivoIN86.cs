/*
 * Contract for writing an IN86 file, given only its file name.
 */
namespace GaldeZa.DI.IN86.Arquivo.Individual.Registros
{
    public interface IArquivoIN86
    {
        void Escrever(string nomeArquivo);
    }
}
