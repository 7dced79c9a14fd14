using System.Linq;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.Mapping;
using TaxOne.Infra.BancoDeDados;

namespace GaldeZa.Dominio.SpedFiscal
{
    /// <summary>Os filtros de participantes da geração do SPED Fiscal (tabela TabelaFiltroCnpj do banco do produto), por usuário e computador.</summary>
    public class TodosOsFiltrosCnpj : RepositorioDoDbTaxOne<TabelaFiltroCnpj>, ITodosOsFiltrosCnpj
    {
        public TodosOsFiltrosCnpj(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada)
        {
        }

        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<TabelaFiltroCnpj>().HasTableName("TabelaFiltroCnpj");
        }

        public void Incluir(TabelaFiltroCnpj[] filtros, int usuario, string computador)
        {
            Executar(db =>
            {
                db.GetTable<TabelaFiltroCnpj>().Where(f => f.Usuario == usuario && f.Computador == computador).Delete();
                db.BulkCopy(filtros);
            });
        }
    }
}
