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

    /// <summary>A tabela TabelaFiltroCnpj, que a atualização do banco cria, com as colunas que o repositório acima grava.</summary>
    public class TabelaDoFiltroCnpj : Obberel.DI.TableAdapter
    {
        private readonly Obberel.DI.TableAdapterField m_CNPJ = new Obberel.DI.TableAdapterField("CNPJ", "CNPJ do participante", 20);
        private readonly Obberel.DI.TableAdapterField m_Usuario = new Obberel.DI.TableAdapterField("Usuario", "Usuário", System.Data.DbType.Int32);
        private readonly Obberel.DI.TableAdapterField m_Computador = new Obberel.DI.TableAdapterField("Computador", "Computador", 100);

        public TabelaDoFiltroCnpj() : base(nameof(TabelaFiltroCnpj))
        {
        }
    }
}
