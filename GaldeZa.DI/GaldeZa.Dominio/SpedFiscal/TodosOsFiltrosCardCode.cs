using System.Linq;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.Mapping;
using TaxOne.Infra.BancoDeDados;

namespace GaldeZa.Dominio.SpedFiscal
{
    /// <summary>Os filtros de participantes da geração do SPED Fiscal (tabela TabelaFiltroCardCode do banco do produto), por usuário e computador.</summary>
    public class TodosOsFiltrosCardCode : RepositorioDoDbTaxOne<TabelaFiltroCardCode>, ITodosOsFiltrosCardCode
    {
        public TodosOsFiltrosCardCode(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada)
        {
        }

        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<TabelaFiltroCardCode>().HasTableName("TabelaFiltroCardCode");
        }

        public void Incluir(TabelaFiltroCardCode[] filtros, int usuario, string computador)
        {
            Executar(db =>
            {
                db.GetTable<TabelaFiltroCardCode>().Where(f => f.Usuario == usuario && f.Computador == computador).Delete();
                db.BulkCopy(filtros);
            });
        }
    }
}
