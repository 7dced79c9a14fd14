/*
 * Builds a field-by-field change history from a table's audit rows. The constructor appends the
 * log columns supplied by TableAdapterLog to the given adapter and renames it "<name>Log", so from
 * then on that adapter queries the log table. A second adapter receives the log columns plus the
 * lookup column. Queries filter on the column and value in the parameters, ordered by InstanceLog
 * descending. GetListDifference compares one selected row with every later one, or compares two
 * chosen rows. GetDiff emits one LogDifferences per changed column that is neither hidden nor a
 * log column, masking encrypted columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI.Logs;
using Obberel.DI;
using GaldeZa.Tipos;
using System.Text;

namespace GaldeZa.DI.LogTables
{
    public class LogTablesService<T> where T : TableAdapter, new()
    {
        #region "Variáveis de classe"
        /// <summary>
        /// This is the caller's adapter, and it is mutated here: after construction it holds the
        /// log columns and the suffixed table name.
        /// </summary>
        public TableAdapter _tableAdapterTypeT;
        public TableAdapterLog _tableAdapterLog;
        /// <summary>
        /// Holds the log fields plus the lookup column, and takes its table and database names from
        /// the renamed adapter.
        /// </summary>
        public TableAdapter _tableAdapterFieldsLog = new TableAdapter();
        public LogTablesParams _paramsLog;

        /// <summary>
        /// Construtor da classe, dentro dele configuramos a tabela log
        /// </summary>
        /// <param name="tableTypeT">Instancia de tableAdapter</param>
        /// <param name="parameter">Parâmetros para construir a tableAdapter de log, e para as consultas na base</param>
        public LogTablesService(T tableTypeT , LogTablesParams parameter)
        {
            _paramsLog = parameter;
            _tableAdapterTypeT = tableTypeT;
            // TableAdapterLog is built from the adapter before FormatLogs changes its columns and
            // name.
            _tableAdapterLog = new TableAdapterLog(tableTypeT);
            FormatLogs();
        }
        #endregion

        #region "Métodos privados"
        /// <summary>
        /// Esse método faz o seguinte:
        /// Adiciona as colunas de log nas TableAdapters.
        /// Seta o nome da Tabela Log
        /// </summary>
        private void FormatLogs()
        {
            //Add Collumns on log
            FormatFieldsLog();
            // Runs after the fields are added. Each construction appends "Log" again, so a second
            // service on the same adapter instance would target "XLogLog".
            SetTableAndDbNameLogFor();
        }
  
        private void FormatFieldsLog()
        {
            _tableAdapterFieldsLog.Collumns.AddRange(GetLogFieldsAndKeyField());
            // Log fields are appended after the base columns, so base columns keep their indexes.
            // GetDiff looks up the adapter column by the same index i as the result row's column.
            _tableAdapterTypeT.Collumns.AddRange(GetLogFields());
        }

        private void SetTableAndDbNameLogFor()
        {
            _tableAdapterTypeT.TableName = _tableAdapterTypeT.TableName + "Log";
            _tableAdapterFieldsLog.TableName = _tableAdapterTypeT.TableName;
            _tableAdapterFieldsLog.DBName = _tableAdapterTypeT.DBName;
        }
        
        #endregion

        #region "Métodos de consulta"
        /// <summary>
        /// Returns every log row whose lookup column equals the value in the parameters, not a
        /// single row.
        /// </summary>
        public DataTable GetDataTableTLogById()
        {
            TableQuery tableQueryLog = new TableQuery(_tableAdapterTypeT, false);
            return GetDataLog(_tableAdapterTypeT, tableQueryLog);
        }
        private DataTable GetDataLog(TableAdapter tableAdapter, TableQuery tableQuery)
        {
            QueryParam param = new QueryParam(tableAdapter.Collumns[_paramsLog.ColumnToConsultAndValue.Key], _paramsLog.ColumnToConsultAndValue.Value);
            tableQuery.Where.Add(param);

            // Sorting on InstanceLog descending puts the highest instance first, for example 7, 6,
            // 5.
            tableQuery.OrderBy.Add(new OrderBy(new QueryParam(tableAdapter.Collumns[TableAdapterLog.FieldsName.InstanceLog]), eOrder.eDesc));

            return tableAdapter.GetData(tableQuery);
        }
        /// <summary>
        /// One row compares that row with every later instance. Two rows compare the first (from)
        /// against the second (to). Any other count, including zero, throws.
        /// </summary>
        public List<LogDifferences> GetListDifference(DataRow[] selectedData)
        {
            List<LogDifferences> logModel;
            var dataTableTLog = GetDataTableTLogById();
            if (selectedData.Length == 1)
            {
                logModel = GetDiffStartBy(selectedData[0]);
            }
            else if (selectedData.Length == 2)
            {
                DataRow dataRowFrom = selectedData[0];
                DataRow dataRowTo = selectedData[1];
                logModel = GetDiff(dataTableTLog, dataRowFrom, dataRowTo);
            }
            else
            {
                throw new Exception("Selecione no máximo duas linhas.");
            }
            return logModel;
        }
        
        public List<LogDifferences> GetDiffStartBy(DataRow logDataRow)
        {
            DataTable dataTableTLogById = GetDataTableTLogById();
            // LINQ Where keeps the descending order, so the array runs from the highest instance
            // down to the selected one. For example, instances 7, 6, 5 with 5 selected give the
            // pairs 6→7 and 5→6. If the selected row is the highest, the loop does not run and the
            // list is empty.
            DataRow[] arrayOfDataRows = dataTableTLogById.AsEnumerable().Where(r => ConvertInt(r[TableAdapterLog.FieldsName.InstanceLog]) >= ConvertInt(logDataRow[TableAdapterLog.FieldsName.InstanceLog])).ToArray();
            List<LogDifferences> listLogModel = new List<LogDifferences>(); 
            for (int i = 0; i < arrayOfDataRows.Length - 1; i++)
            {
                var dataRowFrom = arrayOfDataRows[i + 1];
                var dataRowTo = arrayOfDataRows[i];
                var logModel = GetDiff(dataTableTLogById, dataRowFrom, dataRowTo);
                listLogModel.AddRange(logModel);
            }
            return listLogModel;
        }

        /// <summary>
        /// Values are compared as strings. Instance, date, user and machine come from the to row.
        /// For example, Nome changing from "Ana" to "Ana Maria" yields OldValue "Ana" and NewValue
        /// "Ana Maria". For an encrypted column, "abc" is shown as "***".
        /// </summary>
        public List<LogDifferences> GetDiff(DataTable dataTable, DataRow from, DataRow to)
        {
            List<LogDifferences> listLogModel = new List<LogDifferences>();
            for (int i = 0; i < from.ItemArray.Length; i++)
            {
                // Hidden and encrypted columns are matched by the adapter column name at index i,
                // so an absent parameter list counts as false.
                var hide = _paramsLog?.HideColumns?.Contains(_tableAdapterTypeT?.Collumns[i]?.Name) ?? false;
                var encrypt = _paramsLog?.EncryptColumns?.Contains(_tableAdapterTypeT?.Collumns[i]?.Name) ?? false;
                if (!hide)
                {
                    var valueFrom = from[i];
                    var valueTo = to[i];
                    var convertValueFrom = valueFrom is byte[] ? $"{valueFrom})" : ConvertString(valueFrom);
                    var convertValueTo = valueTo is byte[] ? $"{valueFrom})" : ConvertString(valueTo);

                    if (IsFieldOfTableLog(dataTable.Columns[i].ColumnName) == false)
                    {
                        if (convertValueFrom.Equals(convertValueTo) == false)
                        {
                            LogDifferences logModel = new LogDifferences()
                            {
                                Instance = to.Field<int>(TableAdapterLog.FieldsName.InstanceLog),
                                Date = to.Field<DateTime>(TableAdapterLog.FieldsName.DateAddLog),
                                FieldName = _tableAdapterTypeT.Collumns[i].Name,
                                FieldDescription = _tableAdapterTypeT.Collumns[i].Description,
                                NewValue = encrypt ? HidePassword(convertValueTo.Length) : convertValueTo,
                                OldValue = encrypt ? HidePassword(convertValueFrom.Length) : convertValueFrom,
                                UserName = to.Field<string>(TableAdapterLog.FieldsName.UserNameLog),
                                MachineName = to.Field<string>(TableAdapterLog.FieldsName.MachineLog)
                            };
                            listLogModel.Add(logModel);
                        }
                    }
                }
            }
            return listLogModel;
        }

        /// <summary>
        /// Produces one asterisk per character, so only the length is revealed: 3 gives "***" and 0
        /// gives an empty string.
        /// </summary>
        private string HidePassword(int lenghtPassword)
        {
            StringBuilder hiddenPassword = new StringBuilder();
            for (int i = 0; i < lenghtPassword; i++)
            {
                hiddenPassword.Append("*");
            }

            return hiddenPassword.ToString();
        }
        #endregion

        #region "Auxiliares"
        /// <summary>
        /// The lookup column is taken from the original adapter by the parameter key and is used
        /// only for the field-log adapter.
        /// </summary>
        private List<TableAdapterField> GetLogFieldsAndKeyField()
        {
            List<TableAdapterField> logFields = GetLogFields();
            var param = _paramsLog.ColumnToConsultAndValue.Key;
            logFields.Add(_tableAdapterTypeT.Collumns[param]);
            return logFields;
        }

        /// <summary>
        /// Names of the audit columns that GetDiff excludes from comparison, so metadata never
        /// appears as a changed field.
        /// </summary>
        private bool IsFieldOfTableLog(string columnName)
        {
            List<string> ignoreField = new List<string>()
            {
                TableAdapterLog.FieldsName.BaseIdLog,
                TableAdapterLog.FieldsName.DateAddLog,
                TableAdapterLog.FieldsName.InstanceLog,
                TableAdapterLog.FieldsName.MachineLog,
                TableAdapterLog.FieldsName.UserNameLog,
                TableAdapterLog.FieldsName.WasDeletedLog
            };
            return ignoreField.Contains(columnName);
        }

        #region "Cria tabela log"
        public List<TableAdapterField> GetLogFields()
        {
            return _tableAdapterLog.GetLogFields();
        }
        #endregion

        #region "Conversão de campos"
        private string ConvertString(object x)
        {
            return x.To<string>();
        }
        private int ConvertInt(object x)
        {
            return x.To<int>();
        }
        #endregion

        #endregion

    }
}
