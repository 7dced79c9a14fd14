/*
 * Reads SAP Business One items from OITM for one company. Each item becomes a ProdutoDoSap whose
 * ItemCode, ItemName, MatType and QryGroup1 to QryGroup64 properties are filled by reflection from
 * columns of the same names. The single and multiple lookups share Consulta and Ler; the
 * user-field variant also adds the requested columns to the SELECT and copies them into
 * CamposDeUsuario. ObterMapeamentoItens works separately, returning code to name for the whole
 * table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.Dominio.Sbo;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Dominio.Sbo.Produtos;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Infra.Sbo.Produtos
{
    /// <summary>Os itens do cadastro da empresa do SAP Business One (OITM), lidos pela conexão do programa.</summary>
    public class TodosOsProdutosDoSap : ITodosOsProdutosDoSap
    {
        /// <summary>
        /// These are 67 column names. Ler needs ProdutoDoSap to have a property named after each
        /// one, otherwise GetProperty returns null and SetValue fails.
        /// </summary>
        private static readonly string[] Colunas = new[] { "ItemCode", "ItemName", "MatType" }
            .Concat(Enumerable.Range(1, 64).Select(i => "QryGroup" + i)).ToArray();

        /// <summary>
        /// Returns null when the code matches no item.
        /// </summary>
        public ProdutoDoSap ObterProdutoPor(IEmpresaDoSap empresa, string itemCode)
        {
            return ObterPor(empresa, new[] { itemCode }).FirstOrDefault();
        }

        public IEnumerable<ProdutoDoSap> ObterPor(IEmpresaDoSap empresa, string[] itemCodes)
        {
            // A null or empty list returns at once, so no query with an empty IN list is sent.
            if (itemCodes == null || itemCodes.Length == 0)
                return new List<ProdutoDoSap>();
            return Connection.Instance.Query(Consulta(empresa, itemCodes), reader => Ler(reader, new string[0]));
        }

        public ProdutoDoSap ObterComCampoDeUsuario(IEmpresaDoSap empresa, string itemCode, params string[] camposDeUsuario)
        {
            return Connection.Instance.Query(Consulta(empresa, new[] { itemCode }, camposDeUsuario), reader => Ler(reader, camposDeUsuario)).FirstOrDefault();
        }

        public Dictionary<string, string> ObterMapeamentoItens(string companyDb)
        {
            return Connection.Instance.Query($"SELECT {"ItemCode".Quote()}, {"ItemName".Quote()} FROM {companyDb.TblFullName("OITM")}",
                    reader => new KeyValuePair<string, string>(Convert.ToString(reader["ItemCode"]), Convert.ToString(reader["ItemName"])))
                .ToDictionary(c => c.Key, c => c.Value);
        }

        /// <summary>Os itens dos códigos dados (cada código uma vez), com os campos de usuário pedidos.</summary>
        public static string Consulta(IEmpresaDoSap empresa, IEnumerable<string> itemCodes, params string[] camposDeUsuario)
        {
            // Codes become text literals through LiteraisSql.Textos, and null codes are dropped
            // before that; the fixed columns always come first, followed by the user fields.
            return $"SELECT {string.Join(", ", Colunas.Concat(camposDeUsuario ?? new string[0]).Select(c => c.Quote()))} " +
                   $"FROM {empresa.CompanyDb.TblFullName("OITM")} WHERE {"ItemCode".Quote()} IN ({LiteraisSql.Textos(itemCodes.Where(c => c != null))})";
        }

        private static ProdutoDoSap Ler(IDataRecord reader, string[] camposDeUsuario)
        {
            var produto = new ProdutoDoSap();
            // Every fixed column is stored in its string form, so a DBNull value becomes an empty
            // string.
            foreach (var coluna in Colunas)
                typeof(ProdutoDoSap).GetProperty(coluna).SetValue(produto, Convert.ToString(reader[coluna]));
            // User fields keep the type the reader returns, with DBNull turned into null; only the
            // fields that were also passed to Consulta can be read here, since any other column is
            // not in the row.
            foreach (var campo in camposDeUsuario ?? new string[0])
                produto.CamposDeUsuario[campo] = reader[campo] is DBNull ? null : reader[campo];
            return produto;
        }
    }
}
