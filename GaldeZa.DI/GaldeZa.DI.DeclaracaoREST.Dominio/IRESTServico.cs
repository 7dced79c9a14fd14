/*
 * Contract for loading, saving and exporting REST records. Salvar comes in two forms: one with no
 * arguments and one that takes a RESTApuracao.
 */
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.DeclaracaoREST.Dominio
{
    public interface IRESTServico
    {
        void CarregarRegistrosSalvos();
        void Salvar();
        void Salvar(RESTApuracao apuracao);
        void CarregarRegistros();
        void GerarArquivo(string caminho);
    }
}
