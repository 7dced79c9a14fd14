/*
 * Gives one linq2db table of the product database its reads and writes. A subclass describes the
 * mapping in DefinirExtrutura, and every read and write goes through Executar. Executar opens a
 * transaction scope, then a connection to the connection's default database, attaches a mapping
 * newly built from DefinirExtrutura, runs the action and completes the scope once the action
 * returns. MappingSchemaExtensions separately lets fluent mapping be added to an existing schema,
 * with Build put off until the first lookup.
 */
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

        /// <summary>
        /// Runs again on every Executar, because CrieMapeamento builds a new schema each time.
        /// </summary>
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

        /// <summary>
        /// Wraps a void action as one returning 0 so it takes the same transactional path as the
        /// other calls.
        /// </summary>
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
            // The scope opens before the connection and, by the nesting, is disposed after it; an
            // exception from the action skips Complete.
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
            // ToList runs inside Executar, so the query executes before the connection is
            // disposed; returning the IQueryable would leave it bound to a closed connection.
            return Executar(db => db.GetTable<T>().Where(filtro).ToList());
        }

        public void Incluir(params T[] registros)
        {
            // Each record is its own Insert within the same scope; the summed count of affected
            // rows is discarded.
            Executar(db => registros.Sum(r => db.Insert(r)));
        }

        public int IncluirComIdentity(T registro)
        {
            return Executar(db => db.InsertWithInt32Identity(registro));
        }

        public TKey IncluirComIdentity<TKey>(T registro)
        {
            // InsertWithIdentity returns an object whose type the provider picks, and ChangeType
            // converts it: a decimal 42 becomes 42L when TKey is long.
            return (TKey)Convert.ChangeType(Executar(db => db.InsertWithIdentity(registro)), typeof(TKey));
        }

        public void IncluirEmLote(params T[] registros)
        {
            // One bulk copy for all the records instead of one Insert per record.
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
        /// <summary>
        /// O construtor do mapeamento fluente do esquema; o que se define nele vale nas consultas seguintes sem Build(): o
        /// esquema o lê, construído na primeira consulta que o pede.
        /// </summary>
        public static FluentMappingBuilder GetFluentMappingBuilder(this MappingSchema mappingSchema)
        {
            var definido = new MappingSchema();
            var builder = new FluentMappingBuilder(definido);
            // The Lazy puts off Build until linq2db first asks this reader for attributes, so
            // mappings added to the returned builder before the first query are seen; anything
            // added after that first read is not, because the Lazy builds only once.
            mappingSchema.AddMetadataReader(new LeitorDoMapeamentoFluente(new Lazy<MappingSchema>(() => { builder.Build(); return definido; })));
            return builder;
        }

        private sealed class LeitorDoMapeamentoFluente : LinqToDB.Metadata.IMetadataReader
        {
            private readonly Lazy<MappingSchema> _definido;
            /// <summary>
            /// A new id for each reader instance, so no two readers report the same object id.
            /// </summary>
            private readonly string _id = Guid.NewGuid().ToString("N");

            public LeitorDoMapeamentoFluente(Lazy<MappingSchema> definido) => _definido = definido;
            public MappingAttribute[] GetAttributes(Type type) => _definido.Value.GetAttributes<MappingAttribute>(type);
            public MappingAttribute[] GetAttributes(Type type, System.Reflection.MemberInfo memberInfo) => _definido.Value.GetAttributes<MappingAttribute>(type, memberInfo, false);
            public System.Reflection.MemberInfo[] GetDynamicColumns(Type type) => new System.Reflection.MemberInfo[0];
            public string GetObjectID() => _id;
        }
    }
}
