using System.Collections.Generic;
using GaldeZa.Dominio.Sbo.Empresas;

namespace GaldeZa.Dominio.Sbo.Produtos
{
    public interface ITodosOsProdutosDoSap
    {
        ProdutoDoSap ObterProdutoPor(IEmpresaDoSap empresa, string itemCode);

        IEnumerable<ProdutoDoSap> ObterPor(IEmpresaDoSap empresa, string[] itemCodes);

        ProdutoDoSap ObterComCampoDeUsuario(IEmpresaDoSap empresa, string itemCode, params string[] camposDeUsuario);

        /// <summary>O nome de cada item da empresa, pelo código.</summary>
        Dictionary<string, string> ObterMapeamentoItens(string companyDb);
    }

    public interface ITodosOsProdutosDeEstruturaDoSap
    {
        List<ProdutoDeEstruturaDoSap> ObterPor(IEmpresaDoSap empresa, string codigoDoProdutoPai);

        /// <summary>Os componentes da estrutura que são do tipo de item informado (ITT1.Type).</summary>
        List<ProdutoDeEstruturaDoSap> ObterPor(IEmpresaDoSap empresa, string codigoDoProdutoPai, int tipoDoProduto);
    }

    public interface ITodosOsItensPropriedade
    {
        IReadOnlyCollection<ItemPropriedade> ObterTodos(IEmpresaDoSap empresa);
    }
}
