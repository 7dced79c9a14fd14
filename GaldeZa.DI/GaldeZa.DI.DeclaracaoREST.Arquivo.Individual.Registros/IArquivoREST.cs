/*
 * Single-method contract in which Escrever receives the name of the file to write.
 */
namespace GaldeZa.DI.DeclaracaoREST.Arquivo.Individual.Registros
{
    public interface IArquivoREST
    {
        void Escrever(string nomeArquivo);
    }
}
