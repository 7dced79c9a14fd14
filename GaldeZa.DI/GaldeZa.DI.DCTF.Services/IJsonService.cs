/*
 * Builds DCTF JSON text from a DctfStore, and saves given JSON under a folder and file name.
 */
using GaldeZa.DI.DCTF.Layout;

namespace GaldeZa.DI.DCTF.Services
{
    public interface IJsonService
    {
        string GerarArquivoJson(DctfStore dctfStore);
        string SalvarArquivoJson(string arquivoDestino, string nomeArquivo, string json);
    }
}
