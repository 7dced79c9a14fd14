using System.Collections.Generic;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Dominio.Sbo.Produtos;
using GaldeZa.Dominio.Sbo.Produtos.Precos;

namespace GaldeZa.Dominio.Abstracoes.Produtos
{
    public interface ITodasEstruturasDeProdutosDoSap
    {
        /// <summary>A estrutura (OITT) do produto pai; nula se ele não tem estrutura.</summary>
        EstruturaDeProdutoDoSap ObterPor(IEmpresaDoSap empresa, string codigoDoProdutoPai);
    }

    public interface ITodosOsPrecosDosProdutosDoSap
    {
        /// <summary>Os preços dos produtos na lista de preços informada (ITM1).</summary>
        List<PrecoDoProdutoDoSap> ObterPor(IEmpresaDoSap empresa, IEnumerable<string> itemCodes, int listaDePreco);
    }
}
