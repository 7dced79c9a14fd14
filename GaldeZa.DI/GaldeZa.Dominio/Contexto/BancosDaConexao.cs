using Obberel.DI;

namespace GaldeZa.Dominio.Contexto
{
    /// <summary>Os bancos da conexão do programa (Connection.Instance): o do produto é o banco padrão dela.</summary>
    public class BancosDaConexao : IDbConnectionString
    {
        public string BancoDoAddon => Connection.Instance.ConnectionParameter?.Database;

        public string BancoDeDadosDoAddon => BancoDoAddon;
    }
}
