/*
 * Fixed section titles stored as const strings. Because they are const, their text is copied into
 * each assembly that references them when it compiles, so changing a title requires rebuilding
 * those assemblies.
 */
namespace GaldeZa.DI.DeclaracaoREST.Dominio
{
    public static class RESTConstantes
    {
        public const string DADOS_CADASTRAIS = "Dados Cadastrais e Informações da declaração";
        public const string SERVICOS_TERCEIROS = "Serviços De Terceiros";
        public const string IDENTIFICACAO_SERVICOS = "Identificação Dos Serviços";
    }
}
