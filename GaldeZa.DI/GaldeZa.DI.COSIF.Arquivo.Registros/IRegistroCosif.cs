/*
 * A single operation that writes a record to a file given by name.
 */
namespace GaldeZa.DI.COSIF.Arquivo.Registros
{
    public interface IRegistroCosif
    {
        void Escrever ( string nomeArquivo );
    }
}
