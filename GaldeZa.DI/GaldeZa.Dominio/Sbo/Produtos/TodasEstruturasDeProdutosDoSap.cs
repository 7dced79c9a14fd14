using System.Linq;
using GaldeZa.Dominio.Abstracoes.Produtos;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.Sbo.Produtos
{
    /// <summary>Cabeçalho da estrutura de um produto (OITT): PlAvgSize é a quantidade que as linhas da estrutura produzem.</summary>
    public class EstruturaDeProdutoDoSap
    {
        public string Code { get; set; }
        public decimal PlAvgSize { get; set; }
    }

    /// <summary>As estruturas de produto da empresa do SAP Business One (OITT).</summary>
    public class TodasEstruturasDeProdutosDoSap : ITodasEstruturasDeProdutosDoSap
    {
        public EstruturaDeProdutoDoSap ObterPor(IEmpresaDoSap empresa, string codigoDoProdutoPai)
        {
            return Connection.Instance.Query(
                $"SELECT {"Code".Quote()}, {"PlAvgSize".Quote()} FROM {empresa.CompanyDb.TblFullName("OITT")} WHERE {"Code".Quote()} = {LiteraisSql.Texto(codigoDoProdutoPai)}",
                LeitorDeRegistros.Ler<EstruturaDeProdutoDoSap>).FirstOrDefault();
        }
    }
}
