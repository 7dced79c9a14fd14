/*
 * Builds the definition of the history table for a given table. Its name is the table name plus
 * "Log", so "Item" gives "ItemLog", and it is kept in the same database. It holds a copy of every
 * column of the source table, followed by the log's own columns. The copies are made without key,
 * identity or value. GetLogFields gives the log columns, and LogDifferences holds one field's
 * change between two log entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Obberel.DI.Logs
{
    /// <summary>
    /// Tabela de histórico de um registro ([Tabela]Log): as colunas da tabela, sem chave nem identidade, e as
    /// colunas do log, cuja chave é InstanceLog.
    /// </summary>
    public class TableAdapterLog : TableAdapter
    {
        /// <summary>
        /// Names of the columns added by the log, kept apart from the copied columns.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string InstanceLog = "InstanceLog";
            public static readonly string BaseIdLog = "BaseIdLog";
            public static readonly string DateAddLog = "DateAddLog";
            public static readonly string UserNameLog = "UserNameLog";
            public static readonly string MachineLog = "MachineLog";
            public static readonly string WasDeletedLog = "WasDeletedLog";
        }

        public TableAdapterLog(TableAdapter tableAdapter)
            : base(tableAdapter.TableName + "Log", false)
        {
            DBName = tableAdapter.DBName;
            foreach (var campo in tableAdapter.Collumns)
                AddField(new TableAdapterField(campo) { Key = false, Identity = false, Value = null });
            // Added after the copied columns, so the log columns come last.
            GetLogFields().ForEach(AddField);
        }

        /// <summary>Colunas do log, novas a cada chamada.</summary>
        public List<TableAdapterField> GetLogFields()
        {
            return new List<TableAdapterField>
            {
                new TableAdapterField(FieldsName.InstanceLog, "Instância", DbType.Int32, 11, null, true, true),
                new TableAdapterField(FieldsName.BaseIdLog, "Registro", 100),
                new TableAdapterField(FieldsName.DateAddLog, "Data", DbType.DateTime),
                new TableAdapterField(FieldsName.UserNameLog, "Usuário", 100),
                new TableAdapterField(FieldsName.MachineLog, "Computador", 100),
                new TableAdapterField(FieldsName.WasDeletedLog, "Excluído", DbType.Boolean)
            };
        }
    }

    /// <summary>Diferença de um campo entre duas instâncias do log.</summary>
    public class LogDifferences
    {
        public int Instance { get; set; }
        public DateTime Date { get; set; }
        public string FieldName { get; set; }
        public string FieldDescription { get; set; }
        /// <summary>
        /// Both values are kept as text, so changes of any column type fit in one list.
        /// </summary>
        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public string UserName { get; set; }
        public string MachineName { get; set; }
    }
}
