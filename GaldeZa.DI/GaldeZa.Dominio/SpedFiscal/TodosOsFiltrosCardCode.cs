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

    /// <summary>A tabela TabelaFiltroCardCode, que a atualização do banco cria, com as colunas que o repositório acima grava.</summary>
    public class TabelaDoFiltroCardCode : Obberel.DI.TableAdapter
    {
        private readonly Obberel.DI.TableAdapterField m_CardCode = new Obberel.DI.TableAdapterField("CardCode", "Código do parceiro", 50);
        private readonly Obberel.DI.TableAdapterField m_Usuario = new Obberel.DI.TableAdapterField("Usuario", "Usuário", System.Data.DbType.Int32);
        private readonly Obberel.DI.TableAdapterField m_Computador = new Obberel.DI.TableAdapterField("Computador", "Computador", 100);

        public TabelaDoFiltroCardCode() : base(nameof(TabelaFiltroCardCode))
        {
        }
    }
}
