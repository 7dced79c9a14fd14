using System.Data.SqlClient;
using LinqToDB;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace TaxOne.Infra.BancoDeDados
{
    /// <summary>Conexão do linq2db com um banco do servidor em que o produto está (SQL Server ou Hana).</summary>
    public class DataConnection : LinqToDB.Data.DataConnection
    {
        public DataConnection(DbConnectionString dbConnectionString)
            : base(new DataOptions().UseConnectionString(dbConnectionString.IsHana ? ProviderName.SapHana : ProviderName.SqlServer2008, dbConnectionString.ConnectionString).UseGuardGrouping(false))
        {
            DbConnectionString = dbConnectionString;
            AddMappingSchema(new LinqToDB.Mapping.MappingSchema()); // um esquema só desta conexão, que o mapeamento fluente pode mudar
        }

        public DbConnectionString DbConnectionString { get; }
    }

    public class DbConnectionString
    {
        public DbConnectionString(string connectionString, bool isHana)
        {
            ConnectionString = connectionString;
            IsHana = isHana;
        }

        public string ConnectionString { get; }

        public bool IsHana { get; }

        /// <summary>A conexão do produto (Connection.Instance) apontada para o banco dado; vazio fica no banco padrão dela.</summary>
        public static DbConnectionString Do(string bancoDeDados)
        {
            var isHana = Connection.Instance.IsHana;
            var connectionString = SqlDialectFactory.Dialect.GetConnString(Connection.Instance.ConnectionParameter);
            if (!string.IsNullOrEmpty(bancoDeDados))
                connectionString = isHana
                    ? connectionString.TrimEnd().TrimEnd(';') + ";CURRENTSCHEMA=" + bancoDeDados
                    : new SqlConnectionStringBuilder(connectionString) { InitialCatalog = bancoDeDados }.ConnectionString;
            return new DbConnectionString(connectionString, isHana);
        }
    }

    public interface IDataConnectionFactory
    {
        DataConnection Crie(string bancoDeDados);
    }

    public class DataConnectionFactory : IDataConnectionFactory
    {
        public DataConnection Crie(string bancoDeDados)
        {
            return new DataConnection(DbConnectionString.Do(bancoDeDados));
        }
    }
}
