/*
 * Lists the component rows of a parent item's structure from ITT1, ordered by ChildNum and
 * optionally limited to one item type. Both ObterPor overloads share Consulta and Ler and differ
 * only in whether a type filter is passed.
 */
using System;
using System.Collections.Generic;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.Sbo.Produtos
{
    /// <summary>Os componentes da estrutura de um produto na empresa do SAP Business One (ITT1), na ordem das linhas.</summary>
    public class TodosOsProdutosDeEstruturaDoSap : ITodosOsProdutosDeEstruturaDoSap
    {
        public List<ProdutoDeEstruturaDoSap> ObterPor(IEmpresaDoSap empresa, string codigoDoProdutoPai)
        {
            return Connection.Instance.Query(Consulta(empresa, codigoDoProdutoPai, null), Ler);
        }

        public List<ProdutoDeEstruturaDoSap> ObterPor(IEmpresaDoSap empresa, string codigoDoProdutoPai, int tipoDoProduto)
        {
            return Connection.Instance.Query(Consulta(empresa, codigoDoProdutoPai, tipoDoProduto), Ler);
        }

        public static string Consulta(IEmpresaDoSap empresa, string codigoDoProdutoPai, int? tipoDoProduto)
        {
            // With a value such as 4, the query gains AND Type = 4. With null the clause is empty
            // and rows of every type are returned.
            var tipo = tipoDoProduto.HasValue ? $" AND {"Type".Quote()} = {tipoDoProduto.Value}" : string.Empty;
            return $"SELECT {"Father".Quote()}, {"ChildNum".Quote()}, {"Code".Quote()}, {"Quantity".Quote()}, {"Warehouse".Quote()} " +
                   $"FROM {empresa.CompanyDb.TblFullName("ITT1")} WHERE {"Father".Quote()} = {LiteraisSql.Texto(codigoDoProdutoPai)}{tipo} " +
                   $"ORDER BY {"ChildNum".Quote()}";
        }

        private static ProdutoDeEstruturaDoSap Ler(System.Data.IDataRecord reader)
        {
            // A null Quantity is read as 0, and Convert.ToString turns a null Warehouse into an
            // empty string. A null ChildNum makes Convert.ToInt32 throw.
            return new ProdutoDeEstruturaDoSap
            {
                Father = Convert.ToString(reader["Father"]),
                ChildNum = Convert.ToInt32(reader["ChildNum"]),
                Code = Convert.ToString(reader["Code"]),
                Quantity = reader["Quantity"] is DBNull ? 0m : Convert.ToDecimal(reader["Quantity"]),
                Warehouse = Convert.ToString(reader["Warehouse"])
            };
        }
    }
}
