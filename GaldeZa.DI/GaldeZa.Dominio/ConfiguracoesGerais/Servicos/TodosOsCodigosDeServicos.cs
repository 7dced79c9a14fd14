namespace GaldeZa.Dominio.ConfiguracoesGerais.Servicos
{
    /// <summary>Os códigos de serviço cadastrados; a DES de Recife o recebe do kernel sem chamar nenhum membro.</summary>
    public interface ITodosOsCodigosDeServicos
    {
    }

    public class TodosOsCodigosDeServicos : ITodosOsCodigosDeServicos
    {
    }
}
