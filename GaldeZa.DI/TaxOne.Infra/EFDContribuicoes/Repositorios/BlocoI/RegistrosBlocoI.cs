using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Configuracoes.BlocoI;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Models.BlocoI;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Servicos.BlocoI;
using GaldeZa.Dominio.Sbo.Empresas;
using LinqToDB;
using LinqToDB.Mapping;
using Obberel.DI;
using TaxOne.Infra.BancoDeDados;

namespace TaxOne.Infra.EFDContribuicoes.Repositorios.BlocoI
{
    /// <summary>Os I100 (tabela PisCofinsI100); cada um recebe o Id que o banco lhe dá, que os seus I200 levam.</summary>
    public class TodosOsRegistrosI100 : RepositorioDoDbTaxOne<PisCofinsI100LinqModel>, ITodosOsRegistrosI100
    {
        public TodosOsRegistrosI100(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada)
        {
        }

        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            // All three entities are mapped here because RemoverGeradosAutomaticamente reaches the
            // I200 and I300 tables through this repository. The child lists are marked as not
            // being columns so they stay out of the table mapping.
            fluentMappingBuilder.Entity<PisCofinsI100LinqModel>().HasTableName("PisCofinsI100")
                .Property(r => r.Id).IsPrimaryKey().IsIdentity()
                .Property(r => r.i200s).IsNotColumn();
            fluentMappingBuilder.Entity<PisCofinsI200LinqModel>().HasTableName("PisCofinsI200")
                .Property(r => r.Id).IsPrimaryKey().IsIdentity()
                .Property(r => r.i300s).IsNotColumn();
            fluentMappingBuilder.Entity<PisCofinsI300LinqModel>().HasTableName("PisCofinsI300")
                .Property(r => r.Id).IsPrimaryKey().IsIdentity();
        }

        void ITodosOsRegistrosI100.Incluir(params PisCofinsI100LinqModel[] registros)
        {
            // Inserts one record at a time rather than as a batch, so each record gets its own
            // identity value before the next one is inserted.
            foreach (var registro in registros)
                registro.Id = IncluirComIdentity(registro);
        }

        public void RemoverGeradosAutomaticamente(int entidadeId, DateTime inicio, DateTime fim)
        {
            Executar(db =>
            {
                // This is only a query: i100s and i200s never run on their own but become
                // subqueries inside each Delete below. Both date bounds are inclusive.
                var i100s = db.GetTable<PisCofinsI100LinqModel>()
                    .Where(r => r.EntidadeId == entidadeId && r.GeradoAutomatico && r.DataMovimento >= inicio && r.DataMovimento <= fim)
                    .Select(r => r.Id);
                var i200s = db.GetTable<PisCofinsI200LinqModel>().Where(r => i100s.Contains(r.I100Id)).Select(r => r.Id);
                // Children are deleted first: the I300 filter reaches its I100 through I200, so
                // deleting the I200 rows earlier would leave these I300 rows unmatched. Likewise,
                // the I100 rows must still exist for the I200 subquery.
                db.GetTable<PisCofinsI300LinqModel>().Where(r => i200s.Contains(r.I200Id)).Delete();
                db.GetTable<PisCofinsI200LinqModel>().Where(r => i100s.Contains(r.I100Id)).Delete();
                // The filter is repeated here instead of reusing i100s, and the count returned is
                // the number of I100 rows deleted.
                return db.GetTable<PisCofinsI100LinqModel>()
                    .Where(r => r.EntidadeId == entidadeId && r.GeradoAutomatico && r.DataMovimento >= inicio && r.DataMovimento <= fim)
                    .Delete();
            });
        }
    }

    /// <summary>Os I200 (tabela PisCofinsI200); cada um recebe o Id que o banco lhe dá, que os seus I300 levam.</summary>
    public class TodosOsRegistrosI200 : RepositorioDoDbTaxOne<PisCofinsI200LinqModel>, ITodosOsRegistrosI200
    {
        public TodosOsRegistrosI200(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada)
        {
        }

        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            // Only I200 is mapped, with its child list kept out of the columns, because this
            // repository only inserts I200 rows.
            fluentMappingBuilder.Entity<PisCofinsI200LinqModel>().HasTableName("PisCofinsI200")
                .Property(r => r.Id).IsPrimaryKey().IsIdentity()
                .Property(r => r.i300s).IsNotColumn();
        }

        void ITodosOsRegistrosI200.Incluir(params PisCofinsI200LinqModel[] registros)
        {
            // As with I100, each record's Id is filled in by its own insert so that its I300 rows
            // can be given that Id.
            foreach (var registro in registros)
                registro.Id = IncluirComIdentity(registro);
        }
    }

    /// <summary>Os I300 (tabela PisCofinsI300).</summary>
    public class TodosOsRegistrosI300 : RepositorioDoDbTaxOne<PisCofinsI300LinqModel>, ITodosOsRegistrosI300
    {
        public TodosOsRegistrosI300(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada)
        {
        }

        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<PisCofinsI300LinqModel>().HasTableName("PisCofinsI300")
                .Property(r => r.Id).IsPrimaryKey().IsIdentity();
        }
    }

    /// <summary>As configurações das contas contábeis do bloco I (tabela ConfiguracaoPorContaContabilBlocoI) de um estabelecimento.</summary>
    public class TodasAsConfiguracoesContaContabilBlocoI : RepositorioDoDbTaxOne<ConfiguracaoPorContaContabilBlocoI>, ITodasAsConfiguracoesContaContabilBlocoI
    {
        public TodasAsConfiguracoesContaContabilBlocoI(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada)
        {
        }

        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<ConfiguracaoPorContaContabilBlocoI>().HasTableName("ConfiguracaoPorContaContabilBlocoI")
                .Property(r => r.Id).IsPrimaryKey().IsIdentity();
        }

        /// <summary>
        /// Filters by EntidadeId alone, so every configuration of the establishment is returned,
        /// for all accounts.
        /// </summary>
        public List<ConfiguracaoPorContaContabilBlocoI> ObterTodasPor(int entidadeId) => ObterPor(c => c.EntidadeId == entidadeId);
    }

    /// <summary>A tabela ConfiguracaoPorContaContabilBlocoI, que a atualização do banco cria, com as colunas que o repositório acima lê.</summary>
    public class TabelaConfiguracaoPorContaContabilBlocoI : TableAdapter
    {
        /// <summary>
        /// Id matches the column that TodasAsConfiguracoesContaContabilBlocoI maps as primary key
        /// and identity.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField("Id", "Id", DbType.Int32, 11, null, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField("EntidadeId", "Estabelecimento", DbType.Int32);
        private readonly TableAdapterField m_ContaContabil = new TableAdapterField("ContaContabil", "Conta contábil", 100);
        private readonly TableAdapterField m_CstPisCofins = new TableAdapterField("CstPisCofins", "CST do PIS/COFINS", 2);
        private readonly TableAdapterField m_AliqPis = new TableAdapterField("AliqPis", "Alíquota do PIS", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_AliqCofins = new TableAdapterField("AliqCofins", "Alíquota da COFINS", DbType.Decimal, 19, 6);
        private readonly TableAdapterField m_NumeroCampo = new TableAdapterField("NumeroCampo", "Campo do I100 detalhado no I200", DbType.Int32);
        private readonly TableAdapterField m_CodigoComplemento = new TableAdapterField("CodigoComplemento", "Código do complemento (I300)", 60);
        private readonly TableAdapterField m_CompoeReducaoBase = new TableAdapterField("CompoeReducaoBase", "Base que a dedução reduz", DbType.Int32);

        /// <summary>
        /// The table name passed to the base is the same one the repository maps for
        /// ConfiguracaoPorContaContabilBlocoI.
        /// </summary>
        public TabelaConfiguracaoPorContaContabilBlocoI() : base("ConfiguracaoPorContaContabilBlocoI")
        {
        }
    }

    /// <summary>As receitas do bloco I (tabela PisCofinsReceitaBlocoI) que a planilha de receitas grava.</summary>
    public class TodasAsReceitasBlocoI : RepositorioDoDbTaxOne<PisCofinsReceitaBlocoILinqModel>, ITodasAsReceitasBlocoI
    {
        public TodasAsReceitasBlocoI(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada)
        {
        }

        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<PisCofinsReceitaBlocoILinqModel>().HasTableName("PisCofinsReceitaBlocoI")
                .Property(r => r.Id).IsPrimaryKey().IsIdentity();
        }

        /// <summary>
        /// The always-true predicate takes every row of the table, with no filter by entity.
        /// </summary>
        public List<PisCofinsReceitaBlocoILinqModel> ObterTodas() => ObterPor(r => true);
    }
}
