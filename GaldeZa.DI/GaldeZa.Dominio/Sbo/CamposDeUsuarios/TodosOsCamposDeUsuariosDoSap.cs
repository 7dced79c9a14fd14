using System.Linq;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.Sbo.CamposDeUsuarios
{
    /// <summary>Os campos de usuário declarados na empresa do SAP Business One (CUFD: tabela e nome sem o prefixo U_).</summary>
    public class TodosOsCamposDeUsuariosDoSap : ITodosOsCamposDeUsuariosDoSap
    {
        public bool ExisteCampos(IEmpresaDoSap empresa, string tabela, string[] campos)
        {
            var nomes = campos.Distinct().ToArray();
            return nomes.Length == 0 || Connection.Instance.SqlExecuteScalar<int>(Consulta(empresa, tabela, nomes)) == nomes.Length;
        }

        public static string Consulta(IEmpresaDoSap empresa, string tabela, string[] campos)
        {
            return $"SELECT COUNT(DISTINCT {"AliasID".Quote()}) FROM {empresa.CompanyDb.TblFullName("CUFD")} " +
                   $"WHERE {"TableID".Quote()} = {LiteraisSql.Texto(tabela)} AND {"AliasID".Quote()} IN ({LiteraisSql.Textos(campos)})";
        }
    }
}
