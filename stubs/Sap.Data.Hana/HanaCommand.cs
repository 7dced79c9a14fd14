// Substituto do provider ADO.NET do SAP HANA (Sap.Data.Hana): comando, parâmetros, leitor e adaptador. O comando
// traduz o texto do HANA para o PostgreSQL (HanaSql) e o roda pelo Npgsql; CREATE/DROP PROCEDURE e CALL ficam com
// HanaProcedimentos, que guarda as procedures e roda o corpo delas.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using Npgsql;
using NpgsqlTypes;

namespace Sap.Data.Hana
{
    /// <summary>
    /// Runs HANA-style commands over the connection's PostgreSQL session. ExecuteDbDataReader opens
    /// the connection if needed. When HanaSql.SetSchema finds a schema name in the text, the
    /// connection switches to it and an empty reader is returned. Otherwise HanaProcedimentos may
    /// answer with a DataTable. If it does not, the text is translated, and each placeholder
    /// occurrence appends one Npgsql parameter and becomes $n by order of appearance: ":ID = :ID OR
    /// ?" gives $1 and $2 from ID, then $3 from the first positional parameter. Named lookup
    /// ignores case and leading ':', '@' or '?'. ExecuteNonQuery and ExecuteScalar release the
    /// savepoint after the reader closes, and closing the reader disposes the Npgsql command.
    /// </summary>
    public sealed class HanaCommand : DbCommand
    {
        private readonly HanaParameterCollection _parameters = new HanaParameterCollection();

        public HanaCommand() { }

        public HanaCommand(string commandText, HanaConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new HanaConnection Connection { get; set; }
        public new HanaParameterCollection Parameters => _parameters;

        protected override DbConnection DbConnection
        {
            get => Connection;
            set => Connection = (HanaConnection)value;
        }

        protected override DbParameterCollection DbParameterCollection => _parameters;
        protected override DbTransaction DbTransaction { get; set; }

        /// <summary>
        /// Empty body: a running statement is never cancelled here, unlike the SAP HANA provider,
        /// which cancels it on the server.
        /// </summary>
        public override void Cancel() { }
        /// <summary>
        /// Empty body: nothing is prepared on the server, unlike the SAP HANA provider, which
        /// prepares the statement.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => new HanaParameter();

        public override int ExecuteNonQuery()
        {
            int linhas;
            using (var reader = ExecuteDbDataReader(CommandBehavior.Default))
            {
                while (reader.NextResult()) { }
                linhas = reader.RecordsAffected;
            }
            LiberarPontoDeRetorno();
            return linhas;
        }

        public override object ExecuteScalar()
        {
            object valor;
            using (var reader = ExecuteDbDataReader(CommandBehavior.Default))
                valor = reader.Read() && reader.FieldCount > 0 ? reader.GetValue(0) : null;
            LiberarPontoDeRetorno();
            return valor;
        }

        private const string PontoDeRetorno = "hana_comando";
        private bool _comPontoDeRetorno;

        private void LiberarPontoDeRetorno()
        {
            if (_comPontoDeRetorno && Connection.CurrentTransaction != null)
                new HanaProcedimentos(Connection, CommandTimeout).Comando("RELEASE SAVEPOINT " + PontoDeRetorno, new List<NpgsqlParameter>()).Rodar();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            if (Connection == null) throw new InvalidOperationException("O comando não tem conexão.");
            if (Connection.State != ConnectionState.Open) Connection.Open();
            _comPontoDeRetorno = false;
            var texto = (CommandText ?? string.Empty).Trim().TrimEnd(';').Trim();
            var schema = HanaSql.SetSchema(texto);
            if (schema != null)
            {
                Connection.SetSchema(schema);
                return new HanaDataReader(new DataTable().CreateDataReader());
            }

            var procedimentos = new HanaProcedimentos(Connection, CommandTimeout);
            // Como no HANA, o comando que falha numa transação não a desfaz: ela volta ao ponto de antes dele e segue.
            var emTransacao = _comPontoDeRetorno = Connection.CurrentTransaction != null;
            if (emTransacao) procedimentos.Comando("SAVEPOINT " + PontoDeRetorno, new List<NpgsqlParameter>()).Rodar();
            try
            {
                var resultado = procedimentos.Executar(texto, _parameters);
                if (resultado != null) return new HanaDataReader(resultado.CreateDataReader());

                var valores = new List<NpgsqlParameter>();
                int posicao = 0;
                var sql = HanaSql.Traduzir(texto, nome => "$" + Adicionar(valores, _parameters.PorNome(nome)), () => "$" + Adicionar(valores, _parameters.PorPosicao(posicao++)));
                var cmd = procedimentos.Comando(sql, valores);
                return new HanaDataReader(cmd.ExecuteReader(behavior), cmd);
            }
            catch (Exception) when (emTransacao)
            {
                procedimentos.Comando("ROLLBACK TO SAVEPOINT " + PontoDeRetorno, new List<NpgsqlParameter>()).Rodar();
                throw;
            }
        }

        private static int Adicionar(List<NpgsqlParameter> valores, HanaParameter parametro)
        {
            valores.Add(parametro.ParaPostgres());
            return valores.Count;
        }
    }

    public sealed class HanaParameter : DbParameter
    {
        private DbType? _dbType;

        public HanaParameter() { }

        public HanaParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public override DbType DbType
        {
            get => _dbType ?? DbType.String;
            set => _dbType = value;
        }

        public HanaDbType HanaDbType { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; } = string.Empty;
        public override int Size { get; set; }
        public override string SourceColumn { get; set; } = string.Empty;
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }

        public override void ResetDbType() => _dbType = null;

        /// <summary>O parâmetro do PostgreSQL: o valor no tipo que o DbType pede (o booleano vira o TINYINT do HANA).</summary>
        internal NpgsqlParameter ParaPostgres()
        {
            var valor = Value;
            if (valor is string texto && _dbType.HasValue && _dbType != DbType.String && _dbType != DbType.AnsiString
                && _dbType != DbType.StringFixedLength && _dbType != DbType.AnsiStringFixedLength && _dbType != DbType.Xml)
                valor = HanaSql.Converter(texto, HanaSql.TipoClr(_dbType.Value));
            else if (_dbType == DbType.String && valor != null && Type.GetTypeCode(valor.GetType()) >= TypeCode.SByte && Type.GetTypeCode(valor.GetType()) <= TypeCode.Decimal)
                // o número comparado a uma coluna de texto: o HANA o converte em texto
                valor = Convert.ToString(valor is Enum ? Convert.ToInt64(valor) : valor, System.Globalization.CultureInfo.InvariantCulture);
            // O nulo sem DbType vai sem tipo: o PostgreSQL o toma pela coluna, como o HANA.
            return HanaSql.Parametro(valor, _dbType.HasValue ? HanaSql.TipoPostgres(_dbType.Value) : NpgsqlDbType.Unknown);
        }
    }

    public sealed class HanaParameterCollection : DbParameterCollection
    {
        private readonly List<HanaParameter> _itens = new List<HanaParameter>();

        public override int Count => _itens.Count;
        public override object SyncRoot => _itens;

        public HanaParameter Add(HanaParameter parameter)
        {
            _itens.Add(parameter);
            return parameter;
        }

        public override int Add(object value)
        {
            _itens.Add((HanaParameter)value);
            return _itens.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (var value in values) Add(value);
        }

        public override void Clear() => _itens.Clear();
        public override bool Contains(object value) => _itens.Contains(value);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)_itens).CopyTo(array, index);
        public override IEnumerator GetEnumerator() => _itens.GetEnumerator();
        public override int IndexOf(object value) => _itens.IndexOf((HanaParameter)value);
        public override int IndexOf(string parameterName) => _itens.FindIndex(p => Nome(p.ParameterName) == Nome(parameterName));
        public override void Insert(int index, object value) => _itens.Insert(index, (HanaParameter)value);
        public override void Remove(object value) => _itens.Remove((HanaParameter)value);
        public override void RemoveAt(int index) => _itens.RemoveAt(index);
        public override void RemoveAt(string parameterName) => _itens.RemoveAt(IndexOf(parameterName));
        protected override DbParameter GetParameter(int index) => _itens[index];
        protected override DbParameter GetParameter(string parameterName) => _itens[IndexOf(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => _itens[index] = (HanaParameter)value;
        protected override void SetParameter(string parameterName, DbParameter value) => _itens[IndexOf(parameterName)] = (HanaParameter)value;

        private static string Nome(string nome) => (nome ?? string.Empty).TrimStart(':', '@', '?').ToUpperInvariant();

        internal HanaParameter PorNome(string nome)
        {
            var indice = IndexOf(nome);
            if (indice < 0) throw new HanaException($"Parâmetro :{nome} não informado.");
            return _itens[indice];
        }

        internal HanaParameter PorPosicao(int posicao)
        {
            if (posicao >= _itens.Count) throw new HanaException($"O comando tem mais de {_itens.Count} parâmetros ?.");
            return _itens[posicao];
        }
    }

    /// <summary>O leitor do resultado: o do PostgreSQL, ou a tabela que um CALL devolve.</summary>
    public sealed class HanaDataReader : DbDataReader
    {
        private readonly DbDataReader _inner;
        private readonly IDisposable _comando;

        internal HanaDataReader(DbDataReader inner, IDisposable comando = null)
        {
            _inner = inner;
            _comando = comando;
        }

        public override object this[int ordinal] => _inner[ordinal];
        public override object this[string name] => _inner[name];
        public override int Depth => _inner.Depth;
        public override int FieldCount => _inner.FieldCount;
        public override bool HasRows => _inner.HasRows;
        public override bool IsClosed => _inner.IsClosed;
        public override int RecordsAffected => _inner.RecordsAffected;
        public override bool GetBoolean(int ordinal) => Convert.ToBoolean(_inner.GetValue(ordinal));
        public override byte GetByte(int ordinal) => Convert.ToByte(_inner.GetValue(ordinal));
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => _inner.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => _inner.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => Convert.ToDateTime(_inner.GetValue(ordinal), CultureInfo.InvariantCulture);
        public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(_inner.GetValue(ordinal), CultureInfo.InvariantCulture);
        public override double GetDouble(int ordinal) => Convert.ToDouble(_inner.GetValue(ordinal), CultureInfo.InvariantCulture);
        public override IEnumerator GetEnumerator() => ((IEnumerable)_inner).GetEnumerator();
        public override Type GetFieldType(int ordinal) => _inner.GetFieldType(ordinal);
        public override float GetFloat(int ordinal) => Convert.ToSingle(_inner.GetValue(ordinal), CultureInfo.InvariantCulture);
        public override Guid GetGuid(int ordinal) => _inner.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => Convert.ToInt16(_inner.GetValue(ordinal), CultureInfo.InvariantCulture);
        public override int GetInt32(int ordinal) => Convert.ToInt32(_inner.GetValue(ordinal), CultureInfo.InvariantCulture);
        public override long GetInt64(int ordinal) => Convert.ToInt64(_inner.GetValue(ordinal), CultureInfo.InvariantCulture);
        public override string GetName(int ordinal) => _inner.GetName(ordinal);
        public override int GetOrdinal(string name) => _inner.GetOrdinal(name);
        public override DataTable GetSchemaTable() => _inner.GetSchemaTable();
        public override string GetString(int ordinal) => Convert.ToString(_inner.GetValue(ordinal), CultureInfo.InvariantCulture);
        public override object GetValue(int ordinal) => _inner.GetValue(ordinal);
        public override int GetValues(object[] values) => _inner.GetValues(values);
        public override bool IsDBNull(int ordinal) => _inner.IsDBNull(ordinal);
        public override bool NextResult() => _inner.NextResult();
        public override bool Read() => _inner.Read();

        public override void Close()
        {
            _inner.Close();
            _comando?.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }

    public sealed class HanaDataAdapter : DbDataAdapter
    {
        public HanaDataAdapter() { }

        public HanaDataAdapter(HanaCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }
    }

    public sealed class HanaException : DbException
    {
        public HanaException(string message, Exception inner = null) : base(message, inner) { }
    }

    public enum HanaDbType
    {
        AlphaNum = 1, BigInt = 2, Blob = 3, Boolean = 4, Clob = 5, Date = 6, Decimal = 7, Double = 8, Integer = 9, NClob = 10,
        NVarChar = 11, Real = 12, SecondDate = 13, ShortText = 14, SmallDecimal = 15, SmallInt = 16, Text = 17, Time = 18,
        TimeStamp = 19, TinyInt = 20, VarBinary = 21, VarChar = 22, TableType = 23
    }
}
