using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using Obberel.DI.SqlDialects;

namespace Obberel.DI
{
    /// <summary>
    /// Registro de uma tabela do banco. Os campos (TableAdapterField) declarados na classe são as colunas;
    /// o registro lê e grava a sua linha pelo SQL do dialeto corrente e guarda o seu estado (eState).
    /// </summary>
    public class TableAdapter : DataObject, ITable
    {
        private eState m_StateRecord = eState.eAdd;
        private TableAdapterFieldCollection m_Collumns;

        public TableAdapter()
            : this(null)
        { }

        public TableAdapter(string tableName, bool defaultCreation = true)
        {
            TableName = tableName;
            DefaultCreation = defaultCreation;
            InicialValues = new List<TableAdapter>();
        }

        /// <summary>Tabela de outro banco (a da empresa do SAP Business One), que o produto não cria.</summary>
        public TableAdapter(string dbName, string tableName)
            : this(tableName, false)
        {
            DBName = dbName;
        }

        public event TableAdapterEventHandler OnBeforeLoadValues;
        public event TableAdapterEventHandler OnBeforeAdd;
        public event TableAdapterEventHandler OnAfterAdd;
        public event TableAdapterEventHandler OnBeforeUpdate;
        public event TableAdapterEventHandler OnAfterUpdate;
        public event TableAdapterEventHandler OnBeforeRemove;
        public event TableAdapterEventHandler OnAfterRemove;
        public event TableAdapterEventHandler OnAfterSelect;
        public event TableAdapterEventHandler OnAfterCreate;
        public event TableAdapterEventHandler OnAfterAlterTable;
        public event ChangeStateEventHandler OnChangeState;

        public string TableName { get; set; }

        /// <summary>Se a tabela é criada com o banco do produto.</summary>
        public bool DefaultCreation { get; set; }

        /// <summary>Linhas que a tabela recebe ao ser criada (preenchidas em OnBeforeLoadValues).</summary>
        public List<TableAdapter> InicialValues { get; set; }

        /// <summary>Se a tabela tem valores iniciais, identificados pelo campo InicialFieldName.</summary>
        public bool InicialValue { get; set; }
        public string InicialFieldName { get; set; }

        public bool SchemaTable { get; set; }
        public bool WithoutNotLock { get; set; }

        /// <summary>Linha de que o registro foi lido.</summary>
        public DataRow DataRow { get; private set; }

        /// <summary>Enquanto marcado, a mudança de um campo não altera o estado do registro.</summary>
        public bool LockNotify { get; set; }

        public PropertyChangingEventHandler PropertyChangingNotify { get; set; }
        public PropertyChangedEventHandler PropertyChangedNotify { get; set; }

        /// <summary>Mensagens da validação do registro.</summary>
        public List<Log> LogCollection { get; set; } = new List<Log>();

        public bool AutoLog { get; private set; }
        public Logs.TableAdapterLog TableAdapterLog => AutoLog ? new Logs.TableAdapterLog(this) : null;

        public void SetAutoLog(bool autoLog)
        {
            AutoLog = autoLog;
        }

        /// <summary>Acrescenta uma mensagem da validação do registro (LogCollection).</summary>
        public void AddLog(string message)
        {
            LogCollection.Add(new Log { Message = message });
        }

        /// <summary>O nome da tabela com o banco, como o dialeto corrente o escreve numa consulta.</summary>
        public string FullTableName()
        {
            return SqlDialectFactory.Generator.MakeFullTableName(DBName, TableName);
        }

        public eState StateRecord
        {
            get { return m_StateRecord; }
            set
            {
                if (m_StateRecord == value) return;
                var antigo = m_StateRecord;
                m_StateRecord = value;
                OnChangeState?.Invoke(this, new ChangeStateEventArgs(antigo, value));
            }
        }

        public TableAdapterFieldCollection Collumns
        {
            get
            {
                if (m_Collumns == null)
                {
                    m_Collumns = new TableAdapterFieldCollection();
                    foreach (var campo in GetFieldsByReflection())
                        AddField(campo);
                }
                return m_Collumns;
            }
        }

        public List<TableAdapterField> KeyFields => Collumns.Where(c => c.Key).ToList();

        /// <summary>Campo (coluna) do registro pelo nome.</summary>
        public TableAdapterField GetTableField(string name) => Collumns[name];

        private IEnumerable<TableAdapterField> GetFieldsByReflection()
        {
            var tipos = new List<Type>();
            for (var tipo = GetType(); tipo != null && tipo != typeof(TableAdapter); tipo = tipo.BaseType)
                tipos.Insert(0, tipo);
            foreach (var tipo in tipos)
            {
                foreach (var info in tipo.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(TableAdapterField).IsAssignableFrom(info.FieldType) && info.GetValue(this) is TableAdapterField campo)
                        yield return campo;
                }
            }
        }

        public void AddField(TableAdapterField field)
        {
            if (field == null || Collumns.Contains(field) || Collumns.Exists(field.Name)) return;
            field.Owner = this;
            m_Collumns.Add(field);
        }

        internal void FieldChanging(TableAdapterField field)
        {
            PropertyChangingNotify?.Invoke(this, new PropertyChangingEventArgs(field.Name));
        }

        internal void FieldChanged(TableAdapterField field)
        {
            if (!LockNotify) SetModifyState();
            PropertyChangedNotify?.Invoke(this, new PropertyChangedEventArgs(field.Name));
        }

        public void SetModifyState()
        {
            if (StateRecord == eState.eDatabase) StateRecord = eState.eUpdate;
        }

        /// <summary>Copia os valores dos campos de mesmo nome do outro registro.</summary>
        public void CopyBy<T>(T source) where T : TableAdapter
        {
            if (source == null) return;
            foreach (var campo in source.Collumns)
            {
                var destino = Collumns[campo.Name];
                if (destino != null) destino.Value = campo.Value;
            }
        }

        /// <summary>Dispara OnBeforeLoadValues e devolve as linhas iniciais da tabela.</summary>
        public List<TableAdapter> GetInicialValues()
        {
            OnBeforeLoadValues?.Invoke(this, new TableAdapterEventArgs());
            return InicialValues ?? new List<TableAdapter>();
        }

        #region Leitura

        /// <summary>Linhas que a consulta traz; sem consulta, todas as da tabela.</summary>
        public DataTable GetData(TableQuery query = null)
        {
            var comando = SqlDialectFactory.Generator.GetSelectStatment(query ?? new TableQuery(this, true));
            return Connection.Instance.SqlServerQuery(comando.Item1, comando.Item2);
        }

        public List<T> FillCollection<T>(TableQuery query) where T : TableAdapter, new()
        {
            return FillCollection<T>(GetData(query).Rows);
        }

        /// <param name="fields">campos lidos; null, os da consulta</param>
        public List<T> FillCollection<T>(TableQuery query, TableAdapterFieldCollection fields) where T : TableAdapter, new()
        {
            if (fields != null) query.Fields = fields;
            return FillCollection<T>(query);
        }

        /// <summary>Lê as linhas da consulta neste registro, uma a uma, e entrega à ação o leitor na linha e o registro carregado dela.</summary>
        public void FillCollection(TableQuery query, Action<IDataReader, TableAdapter> acao)
        {
            var tabela = GetData(query);
            using (var leitor = tabela.CreateDataReader())
                foreach (DataRow row in tabela.Rows)
                {
                    leitor.Read();
                    LoadFrom(row);
                    acao(leitor, this);
                }
        }

        public List<T> FillCollection<T>(DataRowCollection rows) where T : TableAdapter, new()
        {
            var lista = new List<T>();
            foreach (DataRow row in rows)
            {
                var item = new T { DBName = DBName };
                item.LoadFrom(row);
                lista.Add(item);
            }
            return lista;
        }

        /// <summary>Lê o registro pela chave primária; devolve se o encontrou.</summary>
        public bool GetByKey()
        {
            var query = new TableQuery(this, true);
            foreach (var campo in KeyFields)
                query.Where.Add(new QueryParam(campo, campo.Value));
            var data = GetData(query);
            if (data.Rows.Count == 0) return false;
            LoadFrom(data.Rows[0]);
            return true;
        }

        /// <summary>Lê o registro cuja chave tem os valores dados, na ordem dos campos da chave.</summary>
        public bool GetByKey(params object[] keys)
        {
            var campos = KeyFields;
            for (var i = 0; i < keys.Length; i++)
                campos[i].Value = keys[i];
            return GetByKey();
        }

        /// <summary>Carrega os valores da linha lida do banco nos campos de mesmo nome.</summary>
        public void LoadFrom(DataRow row)
        {
            foreach (DataColumn coluna in row.Table.Columns)
                Collumns[coluna.ColumnName]?.LoadValue(row[coluna]);
            DataRow = row;
            StateRecord = eState.eDatabase;
            AposSelecionar();
        }

        [ThreadStatic] private static HashSet<Type> _tiposEmSelecao;

        /// <summary>
        /// Dispara OnAfterSelect; as linhas do mesmo tipo que o evento carrega (DesIfOutrosProdutoseServicos lê as de mesmo código, ela
        /// inclusive) não o disparam de novo, senão a leitura se repetiria sem fim.
        /// </summary>
        private void AposSelecionar()
        {
            var tipos = _tiposEmSelecao ?? (_tiposEmSelecao = new HashSet<Type>());
            if (OnAfterSelect == null || !tipos.Add(GetType())) return;
            try { OnAfterSelect(this, new TableAdapterEventArgs()); }
            finally { tipos.Remove(GetType()); }
        }

        public void LoadFrom(IDataRecord record)
        {
            for (var i = 0; i < record.FieldCount; i++)
                Collumns[record.GetName(i)]?.LoadValue(record.GetValue(i));
            StateRecord = eState.eDatabase;
            AposSelecionar();
        }

        #endregion

        #region Gravação

        /// <summary>Grava o registro conforme o seu estado: inclui o novo, exclui o removido, altera os demais.</summary>
        public virtual bool Update()
        {
            switch (StateRecord)
            {
                case eState.eAdd:
                    return Add();
                case eState.eRemove:
                    return Remove();
            }
            var args = new TableAdapterEventArgs();
            OnBeforeUpdate?.Invoke(this, args);
            if (args.Cancel) return false;
            Execute(SqlDialectFactory.Generator.GetUpdateCommand(this));
            StateRecord = eState.eDatabase;
            OnAfterUpdate?.Invoke(this, args);
            return true;
        }

        /// <summary>Inclui o registro no banco; o campo Identity recebe o id gerado.</summary>
        public bool Add()
        {
            var generator = SqlDialectFactory.Generator;
            var args = new TableAdapterEventArgs();
            OnBeforeAdd?.Invoke(this, args);
            if (args.Cancel) return false;
            foreach (var campo in Collumns.Where(c => c.Value == null && c.DefaultValue != null && !c.Identity))
                campo.LoadValue(campo.DefaultValue);
            // O id gerado só é lido na mesma conexão do insert.
            using (var trans = TransManager.GetTrans("default", false))
            {
                Execute(generator.GetInsertCommand(this));
                var identity = Collumns.FirstOrDefault(c => c.Identity);
                if (identity != null)
                    identity.LoadValue(Convert.ChangeType(Connection.Instance.SqlExecuteScalar<long>(generator.GetLastInsertIdCommand(this)), identity.DbType == DbType.Int64 ? typeof(long) : typeof(int)));
                trans.Complete();
            }
            StateRecord = eState.eDatabase;
            OnAfterAdd?.Invoke(this, args);
            return true;
        }

        /// <summary>Exclui o registro do banco pela chave.</summary>
        public bool Remove()
        {
            var args = new TableAdapterEventArgs();
            OnBeforeRemove?.Invoke(this, args);
            if (args.Cancel) return false;
            Execute(SqlDialectFactory.Generator.GetDeleteCommand(this));
            StateRecord = eState.eRemove;
            OnAfterRemove?.Invoke(this, args);
            return true;
        }

        /// <summary>Grava cada linha (registros filhos).</summary>
        public void SaveLines<T>(IEnumerable<T> lines) where T : TableAdapter
        {
            if (lines == null) return;
            foreach (var line in lines.ToList())
                line.Update();
        }

        private static void Execute(Tuple<string, List<TableAdapterField>> comando)
        {
            if (comando != null)
                Connection.Instance.SqlServerExecute(comando.Item1, comando.Item2);
        }

        /// <summary>Cria a tabela no banco quando ela não existe.</summary>
        public virtual void Create()
        {
            if (Connection.Instance.ExistsTable(DBName, TableName)) return;
            Execute(SqlDialectFactory.Generator.GetCreateCommand(this));
            AfterCreate();
        }

        /// <summary>Avisa que a tabela acaba de ser criada (OnAfterCreate), para que ela grave os seus valores.</summary>
        internal void AfterCreate() => OnAfterCreate?.Invoke(this, new TableAdapterEventArgs());

        #endregion

        public override string ToString() => TableName;
    }

    public static class TableAdapterExtensions
    {
        /// <summary>Marca todos os registros da lista com o estado dado (a gravar, a remover, ...).</summary>
        public static void SetState<T>(this IEnumerable<T> registros, eState estado) where T : TableAdapter
        {
            foreach (var registro in registros) registro.StateRecord = estado;
        }

        /// <summary>Registros do tipo do próprio adaptador que a consulta traz.</summary>
        public static List<T> FillCollection<T>(this T tableAdapter, TableQuery query) where T : TableAdapter, new()
        {
            return tableAdapter.FillCollection<T>(query);
        }
    }
}
