/*
 * Reads, with a single query, the prices in one price list for a set of item codes from ITM1.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Abstracoes.Produtos;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.Sbo.Produtos.Precos
{
    /// <summary>Preço de um produto numa lista de preços (ITM1).</summary>
    public class PrecoDoProdutoDoSap
    {
        public string ItemCode { get; set; }
        public int PriceList { get; set; }
        public decimal Price { get; set; }
    }

    /// <summary>Os preços dos produtos nas listas de preços da empresa do SAP Business One (ITM1).</summary>
    public class TodosOsPrecosDosProdutosDoSap : ITodosOsPrecosDosProdutosDoSap
    {
        public List<PrecoDoProdutoDoSap> ObterPor(IEmpresaDoSap empresa, IEnumerable<string> itemCodes, int listaDePreco)
        {
            // Duplicates are removed first, so {"A","A","B"} sends two literals. Null or empty
            // input returns an empty list without querying, which also keeps the IN list from
            // being empty.
            var codigos = itemCodes?.Distinct().ToList() ?? new List<string>();
            if (codigos.Count == 0)
                return new List<PrecoDoProdutoDoSap>();
            return Connection.Instance.Query(
                $"SELECT {"ItemCode".Quote()}, {"PriceList".Quote()}, {"Price".Quote()} FROM {empresa.CompanyDb.TblFullName("ITM1")} " +
                $"WHERE {"PriceList".Quote()} = {listaDePreco} AND {"ItemCode".Quote()} IN ({LiteraisSql.Textos(codigos)})",
                LeitorDeRegistros.Ler<PrecoDoProdutoDoSap>);
        }
    }
}
