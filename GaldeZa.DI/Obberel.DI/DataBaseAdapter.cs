using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Obberel.DI.SqlDialects;

namespace Obberel.DI
{
    /// <summary>
    /// O banco de um produto: cria o banco, as tabelas (as classes TableAdapter do Assembly) e as procedures
    /// (as classes StoredProcedure), e os atualiza quando a versão do Assembly muda. A versão fica na tabela DBVersion.
    /// </summary>
    public class DataBaseAdapter
    {
        public const string VersionTableName = "DBVersion";

        public string DataBaseName { get; set; }

        public Assembly Assembly { get; set; }

        public event EventHandler<DBEventArgs> OnBeforeUpdate;

        public event EventHandler<DBEventArgs> OnAfterCreate;

        public event EventHandler<DBEventArgs> OnAfterUpdate;

        public static DateTime GetServerDate()
        {
            return Connection.Instance.SqlExecuteScalar<DateTime>(SqlDialectFactory.Generator.GetDateServerCommnad());
        }

        /// <summary>Cria ou atualiza o banco até a versão do Assembly.</summary>
        public void UpdateDataBase()
        {
            var dialect = SqlDialectFactory.Dialect;
            var created = !dialect.DbExists(DataBaseName);
            dialect.CreateDbIfDosentExists(DataBaseName);

            var oldVersion = created ? new Version(0, 0) : GetVersion();
            var newVersion = Assembly.GetName().Version;
            if (oldVersion >= newVersion) return;

            var args = new DBEventArgs(oldVersion, newVersion);
            OnBeforeUpdate?.Invoke(this, args);

            var novas = new List<TableAdapter>();
            foreach (var table in GetTables())
            {
                var exists = Connection.Instance.ExistsTable(DataBaseName, table.TableName);
                if (!exists) novas.Add(table);
                foreach (var command in GetTableCommands(table, exists, c => Connection.Instance.ExistsColumn(DataBaseName, table.TableName, c)))
                    Connection.Instance.SqlServerExecute(command.Item1, command.Item2);
                var keyField = GetInicialFieldName(table);
                if (exists && (!table.InicialValue || keyField == null)) continue;
                var existing = exists
                    ? table.GetData().Rows.Cast<System.Data.DataRow>().Select(r => r[keyField])
                    : Enumerable.Empty<object>();
                foreach (var line in GetMissingInicialValues(table, existing))
                {
                    line.DBName = DataBaseName;
                    line.Update();
                }
            }

            // Os valores que cada tabela nova grava depois de criada (OnAfterCreate), com todas as tabelas já no banco.
            foreach (var table in novas)
                table.AfterCreate();

            // Só as procedures cujos scripts vêm na biblioteca; a que não tem script fica no log.
            var log = TaxOne.Tipos.Log.LogFactory.GetLog<DataBaseAdapter>();
            foreach (var procedure in GetObjects<StoredProcedure>())
            {
                var semScript = procedure.MissingScripts(Connection.Instance.IsHana);
                if (semScript.Count == 0)
                    procedure.CreateProcedure();
                else
                    log.WarnFormat("Procedure [{0}] não criada: não encontrado o script [{1}]", procedure.ProcedureName, string.Join("], [", semScript));
            }

            SetVersion(newVersion);
            (created ? OnAfterCreate : OnAfterUpdate)?.Invoke(this, args);
        }

        /// <summary>Comandos que deixam a tabela como a classe a define: a criação quando ela não existe, senão os campos que faltam.</summary>
        public static List<Tuple<string, List<TableAdapterField>>> GetTableCommands(TableAdapter table, bool exists, Func<string, bool> existsColumn)
        {
            var generator = SqlDialectFactory.Generator;
            if (!exists)
                return new List<Tuple<string, List<TableAdapterField>>> { generator.GetCreateCommand(table) };

            var missing = table.Collumns.Where(c => !existsColumn(c.Name)).ToArray();
            return missing.Length == 0
                ? new List<Tuple<string, List<TableAdapterField>>>()
                : new List<Tuple<string, List<TableAdapterField>>> { generator.GetAlterTableCommand(TableWith(table, missing)) };
        }

        /// <summary>
        /// As linhas iniciais da tabela que ainda não estão nela: as de valor do campo InicialFieldName (ou da chave) fora dos
        /// existentes; as que não se identificam assim só entram na tabela vazia.
        /// </summary>
        public static List<TableAdapter> GetMissingInicialValues(TableAdapter table, IEnumerable<object> existingKeys)
        {
            var keyField = GetInicialFieldName(table);
            var existing = new HashSet<string>(existingKeys.Select(Convert.ToString));
            return table.GetInicialValues()
                .Where(c => keyField == null || c.Collumns[keyField].Value == null
                    ? existing.Count == 0
                    : !existing.Contains(Convert.ToString(c.Collumns[keyField].Value)))
                .ToList();
        }

        private static string GetInicialFieldName(TableAdapter table)
        {
            return string.IsNullOrEmpty(table.InicialFieldName) ? table.KeyFields.FirstOrDefault()?.Name : table.InicialFieldName;
        }

        /// <summary>Acrescenta os campos à tabela no banco.</summary>
        public void AlterTable(TableAdapter table, params TableAdapterField[] fields)
        {
            var command = SqlDialectFactory.Generator.GetAlterTableCommand(TableWith(table, fields));
            Connection.Instance.SqlServerExecute(command.Item1, command.Item2);
        }

        private static TableAdapter TableWith(TableAdapter table, IEnumerable<TableAdapterField> fields)
        {
            var result = new TableAdapter(table.TableName) { DBName = table.DBName };
            result.Collumns.AddRange(fields);
            return result;
        }

        /// <summary>As tabelas do produto: as classes TableAdapter do Assembly fora do próprio framework (Obberel).</summary>
        public IEnumerable<TableAdapter> GetTables()
        {
            return GetObjects<TableAdapter>()
                .Where(c => !(c is StoredProcedure) && !string.IsNullOrEmpty(c.TableName));
        }

        private IEnumerable<T> GetObjects<T>() where T : TableAdapter
        {
            return Assembly.GetTypes()
                .Where(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
                            && t.GetConstructor(Type.EmptyTypes) != null && !(t.Namespace ?? "").StartsWith("Obberel."))
                .Select(t =>
                {
                    var item = (T)Activator.CreateInstance(t);
                    item.DBName = DataBaseName;
                    return item;
                });
        }

        private Version GetVersion()
        {
            if (!Connection.Instance.ExistsTable(DataBaseName, VersionTableName)) return new Version(0, 0);
            var generator = SqlDialectFactory.Generator;
            var value = Connection.Instance.SqlExecuteScalar<string>(
                $"SELECT {generator.SetQuote("Version")} FROM {generator.MakeFullTableName(DataBaseName, VersionTableName)}");
            return string.IsNullOrEmpty(value) ? new Version(0, 0) : new Version(value);
        }

        private void SetVersion(Version version)
        {
            var generator = SqlDialectFactory.Generator;
            var table = generator.MakeFullTableName(DataBaseName, VersionTableName);
            if (!Connection.Instance.ExistsTable(DataBaseName, VersionTableName))
                Connection.Instance.SqlServerExecute($"CREATE TABLE {table} ({generator.SetQuote("Version")} NVARCHAR(50))", null);
            Connection.Instance.SqlServerExecute($"DELETE FROM {table}", null);
            Connection.Instance.SqlServerExecute($"INSERT INTO {table} ({generator.SetQuote("Version")}) VALUES ('{version}')", null);
        }
    }
}
