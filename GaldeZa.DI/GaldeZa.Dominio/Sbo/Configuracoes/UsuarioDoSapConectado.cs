using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.Sbo.Configuracoes
{
    /// <summary>O usuário da conexão (ConnectionParameter.UserName) no cadastro de usuários da empresa do SAP (OUSR).</summary>
    public class UsuarioDoSapConectado : IUsuarioDoSapConectado
    {
        private int? _userId;

        public int UserId => _userId ?? (_userId = Connection.Instance.SqlExecuteScalar<int>(Consulta(Connection.Instance.ConnectionParameter))).Value;

        public static string Consulta(ConnectionParameter conexao)
        {
            return $"SELECT {"USERID".Quote()} FROM {conexao.CompanyDb.TblFullName("OUSR")} " +
                   $"WHERE {"USER_CODE".Quote()} = {LiteraisSql.Texto(conexao.UserName)}";
        }
    }
}
