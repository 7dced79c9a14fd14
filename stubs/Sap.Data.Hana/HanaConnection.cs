// Substituto do provider ADO.NET do SAP HANA (Sap.Data.Hana). O SAP HANA não roda aqui: a conexão abre um
// PostgreSQL pelo Npgsql, no servidor (host:porta) que a string de conexão do HANA dá, e cada schema do HANA é
// um schema do PostgreSQL. A fábrica é registrada no App.config (system.data/DbProviderFactories) com o nome
// invariante Sap.Data.Hana, que é o que o produto pede a DbProviderFactories.
using System;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using Npgsql;

namespace Sap.Data.Hana
{
    public sealed class HanaFactory : DbProviderFactory
    {
        public static readonly HanaFactory Instance = new HanaFactory();

        public override DbConnection CreateConnection() => new HanaConnection();
        public override DbCommand CreateCommand() => new HanaCommand();
        public override DbParameter CreateParameter() => new HanaParameter();
        public override DbDataAdapter CreateDataAdapter() => new HanaDataAdapter();
        public override DbConnectionStringBuilder CreateConnectionStringBuilder() => new DbConnectionStringBuilder();
    }

    /// <summary>
    /// Conexão com o HANA: Server=host:porta; UserName; Password; Database (o banco do PostgreSQL, vazio o de
    /// nome igual ao usuário); CURRENTSCHEMA (o schema corrente). Os nomes de sistema do HANA (DUMMY, SCHEMAS,
    /// M_CS_TABLES...) ficam no schema sys do PostgreSQL, que vem depois do corrente no search_path.
    /// </summary>
    public sealed class HanaConnection : DbConnection
    {
        private string _connectionString = string.Empty;
        private NpgsqlConnection _inner;

        static HanaConnection()
        {
            // As colunas DATETIME do HANA são timestamp sem fuso no PostgreSQL, qualquer que seja o Kind da data.
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        }

        public HanaConnection() { }

        public HanaConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        internal NpgsqlConnection Inner => _inner;

        internal HanaTransaction CurrentTransaction { get; set; }

        /// <summary>O schema corrente (SET SCHEMA).</summary>
        internal string Schema { get; private set; }

        public override string ConnectionString
        {
            get => _connectionString;
            set => _connectionString = value ?? string.Empty;
        }

        public override string Database => Schema ?? string.Empty;
        public override string DataSource => _inner?.DataSource ?? string.Empty;
        public override string ServerVersion => _inner?.ServerVersion ?? string.Empty;
        public override ConnectionState State => _inner?.State ?? ConnectionState.Closed;

        public override void Open()
        {
            if (State == ConnectionState.Open) return;
            var hana = new DbConnectionStringBuilder { ConnectionString = _connectionString };
            string Valor(params string[] chaves)
            {
                foreach (var chave in chaves)
                    if (hana.TryGetValue(chave, out var valor) && !string.IsNullOrEmpty(Convert.ToString(valor)))
                        return Convert.ToString(valor);
                return null;
            }

            var servidor = Valor("Server", "ServerNode") ?? "localhost";
            var separador = servidor.LastIndexOf(':');
            var pg = new NpgsqlConnectionStringBuilder
            {
                Host = separador > 0 ? servidor.Substring(0, separador) : servidor,
                Port = separador > 0 ? int.Parse(servidor.Substring(separador + 1)) : 5432,
                Username = Valor("UserName", "UserID", "User ID", "UID", "User"),
                Password = Valor("Password", "PWD"),
                Enlist = false,
                SearchPath = "sys"
            };
            var banco = Valor("Database", "DatabaseName");
            if (banco != null) pg.Database = banco;
            _inner = new NpgsqlConnection(pg.ConnectionString);
            _inner.Open();
            HanaCatalogo.Garantir(_inner);
            var schema = Valor("CURRENTSCHEMA", "CS");
            if (schema != null) SetSchema(schema);
        }

        /// <summary>SET SCHEMA: o schema fica primeiro no search_path, antes do sys.</summary>
        internal void SetSchema(string schema)
        {
            using (var cmd = new NpgsqlCommand("SET search_path TO \"" + schema.Replace("\"", "\"\"") + "\", sys", _inner))
                cmd.ExecuteNonQuery();
            Schema = schema;
        }

        public override void ChangeDatabase(string databaseName) => SetSchema(databaseName);

        public override void Close()
        {
            _inner?.Dispose();
            _inner = null;
            Schema = null;
            CurrentTransaction = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (State != ConnectionState.Open) Open();
            return CurrentTransaction = new HanaTransaction(this, _inner.BeginTransaction(isolationLevel == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : isolationLevel));
        }

        protected override DbCommand CreateDbCommand() => new HanaCommand { Connection = this };

        // O linq2db procura estes métodos pelo nome; os do DbConnection do Mono devolvem o ValueTask do mscorlib, que não é
        // o do System.Threading.Tasks.Extensions com que o linq2db os embrulha.
        public Task<DbTransaction> BeginTransactionAsync(CancellationToken cancellationToken) => Task.FromResult(BeginTransaction());
        public Task<DbTransaction> BeginTransactionAsync(IsolationLevel isolationLevel, CancellationToken cancellationToken) => Task.FromResult(BeginTransaction(isolationLevel));

        public Task DisposeAsync()
        {
            Dispose();
            return Task.CompletedTask;
        }
    }

    public sealed class HanaTransaction : DbTransaction
    {
        private readonly HanaConnection _connection;

        internal HanaTransaction(HanaConnection connection, NpgsqlTransaction inner)
        {
            _connection = connection;
            Inner = inner;
        }

        internal NpgsqlTransaction Inner { get; }

        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
        protected override DbConnection DbConnection => _connection;

        public override void Commit()
        {
            Inner.Commit();
            _connection.CurrentTransaction = null;
        }

        public override void Rollback()
        {
            Inner.Rollback();
            _connection.CurrentTransaction = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
                if (_connection.CurrentTransaction == this) _connection.CurrentTransaction = null;
            }
            base.Dispose(disposing);
        }

        public Task DisposeAsync()
        {
            Dispose();
            return Task.CompletedTask;
        }
    }
}
