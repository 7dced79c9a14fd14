using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.Mapping;
using Obberel.DI;

namespace TaxOne.Infra.BancoDeDados
{
    /// <summary>
    /// Repositório linq2db de uma tabela do banco do produto (o banco padrão da conexão), com o mapeamento que a
    /// classe filha define em DefinirExtrutura. Cada gravação corre numa transação do controle de transação.
    /// </summary>
    public abstract class RepositorioDoDbTaxOne<T> where T : class
    {
        private readonly IControleDeTransacao _controleDeTransacao;
        private readonly IDataConnectionFactory _fabricaDeConexao = new DataConnectionFactory();

        protected RepositorioDoDbTaxOne(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada)
        {
            _controleDeTransacao = controleDeTransacao;
            EmpresaDoSapConectada = empresaDoSapConectada;
        }

        protected IEmpresaDoSapConectada EmpresaDoSapConectada { get; }

        protected abstract void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder);

        /// <summary>Mapeamento da tabela: o que a classe filha define.</summary>
        public MappingSchema CrieMapeamento()
        {
            var mappingSchema = new MappingSchema();
            var builder = new FluentMappingBuilder(mappingSchema);
            DefinirExtrutura(builder);
            builder.Build();
            return mappingSchema;
        }

        protected void Executar(Action<DataConnection> acao)
        {
            Executar(db =>
            {
                acao(db);
                return 0;
            });
        }

        protected TResultado Executar<TResultado>(Func<DataConnection, TResultado> acao)
        {
            using (var escopo = _controleDeTransacao.Crie())
            using (var db = _fabricaDeConexao.Crie(Connection.Instance.ConnectionParameter.Database))
            {
                db.AddMappingSchema(CrieMapeamento());
                var resultado = acao(db);
                escopo.Complete();
                return resultado;
            }
        }

        /// <summary>Executa sobre a tabela do repositório.</summary>
        protected TResultado ExecutarComTabela<TResultado>(Func<ITable<T>, TResultado> acao)
        {
            return Executar(db => acao(db.GetTable<T>()));
        }

        public List<T> ObterPor(Expression<Func<T, bool>> filtro)
        {
            return Executar(db => db.GetTable<T>().Where(filtro).ToList());
        }

        public void Incluir(params T[] registros)
        {
            Executar(db => registros.Sum(r => db.Insert(r)));
        }

        public int IncluirComIdentity(T registro)
        {
            return Executar(db => db.InsertWithInt32Identity(registro));
        }

        public TKey IncluirComIdentity<TKey>(T registro)
        {
            return (TKey)Convert.ChangeType(Executar(db => db.InsertWithIdentity(registro)), typeof(TKey));
        }

        public void IncluirEmLote(params T[] registros)
        {
            Executar(db => db.BulkCopy(registros));
        }

        public void Atualizar(params T[] registros)
        {
            Executar(db => registros.Sum(r => db.Update(r)));
        }

        public void Remover(params T[] registros)
        {
            Executar(db => registros.Sum(r => db.Delete(r)));
        }
    }

    public static class MappingSchemaExtensions
    {
        /// <summary>O construtor do mapeamento fluente sobre o esquema (o linq2db o aplica em Build()).</summary>
        public static FluentMappingBuilder GetFluentMappingBuilder(this MappingSchema mappingSchema)
        {
            return new FluentMappingBuilder(mappingSchema);
        }
    }
}
