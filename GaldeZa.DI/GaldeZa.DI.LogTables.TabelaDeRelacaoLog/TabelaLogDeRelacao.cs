/*
 * Keeps an audit copy of a base TableAdapter's table. A second adapter mirrors every base column,
 * with key and identity flags cleared, plus five log columns, and targets a table in the same
 * database whose name is the base table name followed by "Log". The constructor builds that
 * mirror, creates the log table when it is missing, and then subscribes to the base adapter's add,
 * remove, update, create and alter-table events. Each add, update or remove writes one log row
 * with the base row's current values, server date, machine, user, joined key values and an
 * operation description. ObterLogDeRelacao reads these rows back, turning byte columns into
 * booleans.
 */
using Obberel.DI;
using static Obberel.DI.Connection;
using Obberel.DI.SqlDialects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using GaldeZa.Tipos;

namespace GaldeZa.DI.LogTables.TabelaDeRelacaoLog
{
    public class TabelaLogDeRelacao
    {
        public struct FieldsName
        {
            public static readonly string IdBaseLog = "IdBaseLog";
            public static readonly string ComputadorLog = "ComputadorLog";
            public static readonly string DataDeAdicaoLog = "DataDeAdicaoLog";
            public static readonly string UsuarioLog = "UsuarioLog";
            public static readonly string OperacaoLog = "OperacaoLog";
        }

        public struct FieldsDescription
        {
            public static readonly string IdBaseLog = "Código de Origem";
            public static readonly string ComputadorLog = "Máquina";
            public static readonly string DataDeAdicaoLog = "Data";
            public static readonly string UsuarioLog = "Usuário";
            public static readonly string Operacaolog = "Operação Realizada";
        }

        /// <summary>
        /// Adapter whose events are observed and whose column values are copied into every log row.
        /// </summary>
        private readonly TableAdapter _tabelaBaseLog;
        /// <summary>
        /// Single mirror adapter reused for every log write, so its column values are overwritten
        /// each time a row is logged.
        /// </summary>
        private readonly TableAdapter _tabelaDeLog = new TableAdapter();
        /// <summary>
        /// Used only to build the ALTER TABLE command text.
        /// </summary>
        private readonly ISqlQueryGenerator _sqlQueryGenerator = SqlDialectFactory.Generator;
        private readonly TableAdapterField  m_IdBaseLog = new TableAdapterField(FieldsName.IdBaseLog, FieldsDescription.IdBaseLog, 200);
        private readonly TableAdapterField m_ComputadorLog = new TableAdapterField(FieldsName.ComputadorLog, FieldsDescription.ComputadorLog, 200);
        private readonly TableAdapterField m_DataDeAdicaoLog = new TableAdapterField(FieldsName.DataDeAdicaoLog, FieldsDescription.DataDeAdicaoLog, DbType.DateTime);
        private readonly TableAdapterField m_UsuarioLog = new TableAdapterField(FieldsName.UsuarioLog, FieldsDescription.UsuarioLog, 200);
        private readonly TableAdapterField m_OperacaoLog = new TableAdapterField(FieldsName.OperacaoLog, FieldsDescription.Operacaolog, 200);

        /// <summary>
        /// Order matters: base columns and log columns must be in the mirror before the create
        /// handler runs, because Create builds the table from that column set. The handler is
        /// called directly so the table exists even if OnAfterCreate never fires. Events are
        /// attached last, after the table is ready.
        /// </summary>
        public TabelaLogDeRelacao(TableAdapter tableAdapter)
        {
            _tabelaBaseLog = tableAdapter;

            CopiarCampos();
            AdicionaCamposDeLog();
            _tabelaBaseLog_OnAfterCreate(tableAdapter, new TableAdapterEventArgs());

            ConfigurarEventos();

        }

        private void ConfigurarEventos()
        {
            _tabelaBaseLog.OnAfterAdd += _tabelaBaseLog_OnAfterAdd;
            _tabelaBaseLog.OnAfterRemove += _tabelaBaseLog_OnAfterRemove;
            _tabelaBaseLog.OnAfterCreate += _tabelaBaseLog_OnAfterCreate;
            _tabelaBaseLog.OnAfterUpdate += _tabelaBaseLog_OnAfterUpdate;
            _tabelaBaseLog.OnAfterAlterTable += _tabelaBaseLog_OnAfterAlterTable;
        }

        private void CopiarCampos()
        {
            foreach (TableAdapterField coluna in _tabelaBaseLog.Collumns)
            {
                _tabelaDeLog.Collumns.Add(ClonarCampoDaTabela(coluna));
            }
        }

        /// <summary>
        /// Key and Identity are cleared because one base record can appear in many log rows, and
        /// the copied identity value must be written as plain data.
        /// </summary>
        private TableAdapterField ClonarCampoDaTabela(TableAdapterField coluna)
        {
            return new TableAdapterField(coluna)
            {
                Key = false,
                Identity = false
            };
        }

        private void _tabelaBaseLog_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            AdicionarLogDeRelacao((TableAdapter)sender, OperacaoTabelaLogDeRelacaoEnum.OperacaoAdicao);
        }
        private void _tabelaBaseLog_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            AdicionarLogDeRelacao((TableAdapter)sender, OperacaoTabelaLogDeRelacaoEnum.OperacaoExclusao);
        }

        /// <summary>
        /// Re-points the mirror at "&lt;sender table&gt;Log" before the existence check, so the
        /// table is created under the current name.
        /// </summary>
        private void _tabelaBaseLog_OnAfterCreate(object sender, TableAdapterEventArgs e)
        {
            DefinirTabelaDeLog(sender as TableAdapter);
            CriaTabelaSeNaoExistir();
        }

        private void _tabelaBaseLog_OnAfterAlterTable(object sender, TableAdapterEventArgs e)
        {
            DefinirTabelaDeLog(sender as TableAdapter);
            AdicionarCamposSeNaoExistiremNaTabela();
        }

        /// <summary>
        /// The ALTER command is built from the five log columns only, not from the copied base
        /// columns.
        /// </summary>
        private void AdicionarCamposSeNaoExistiremNaTabela()
        {
            var camposDeLog = ObterCamposDeLog().ToList();
            if (camposDeLog.IsEmpty())
            {
                return;
            }

            AlterarTabela(ObterTabelaDeLogPelosCampos(camposDeLog));
        }

        /// <summary>
        /// The argument is cast back to TableAdapter. The command text (Item1) and the second tuple
        /// item are handed unchanged to SqlServerExecute.
        /// </summary>
        private void AlterarTabela(object getTableLogUsingThis)
        {
            var sql = _sqlQueryGenerator.GetAlterTableCommand((TableAdapter)getTableLogUsingThis);
            Connection.Instance.SqlServerExecute(sql.Item1, sql.Item2);
        }

        /// <summary>
        /// Starts from a CopyBy copy of the mirror and then swaps its column list, so the command
        /// is built for just the given columns.
        /// </summary>
        private TableAdapter ObterTabelaDeLogPelosCampos(IEnumerable<TableAdapterField> campos)
        {
            var tabelaDeLog = new TableAdapter();
            tabelaDeLog.CopyBy(_tabelaDeLog);
            tabelaDeLog.Collumns.Clear();
            tabelaDeLog.Collumns.AddRange(campos);
            return tabelaDeLog;
        }

        private void _tabelaBaseLog_OnAfterUpdate(object sender, TableAdapterEventArgs e)
        {
            AdicionarLogDeRelacao((TableAdapter)sender, OperacaoTabelaLogDeRelacaoEnum.OperacaoAlteracao);
        }

        /// <summary>
        /// The target name is reset from the sender first. The five log fields are then set, and
        /// every base column is copied by name; this works because CopiarCampos gave the mirror a
        /// column for each base name present at construction time.
        /// </summary>
        private void AdicionarLogDeRelacao(TableAdapter tableAdapter, OperacaoTabelaLogDeRelacaoEnum operacao)
        {
            DefinirTabelaDeLog(tableAdapter);
            _tabelaDeLog.Collumns[FieldsName.DataDeAdicaoLog].Value = DataBaseAdapter.GetServerDate();
            _tabelaDeLog.Collumns[FieldsName.ComputadorLog].Value = Environment.MachineName;
            _tabelaDeLog.Collumns[FieldsName.UsuarioLog].Value = Connection.Instance.ConnectionParameter.UserName;
            _tabelaDeLog.Collumns[FieldsName.IdBaseLog].Value = ObterIdBase();
            _tabelaDeLog.Collumns[FieldsName.OperacaoLog].Value = operacao.GetDescription();

            // Values are read from the stored base adapter, not from the sender; the sender only
            // supplies the table name.
            foreach (TableAdapterField coluna in _tabelaBaseLog.Collumns)
            {
                _tabelaDeLog.Collumns[coluna.Name].Value = coluna.Value;
            }

            _tabelaDeLog.Add();
        }

        /// <summary>
        /// Joins the key values with tabs. For example, keys 10 and 3 give "10\t3", a single key
        /// gives "10", and no key fields give an empty string.
        /// </summary>
        private object ObterIdBase()
        {
            StringBuilder idBase = new StringBuilder();
            foreach (var campoChave in _tabelaBaseLog.KeyFields)
            {
                if(idBase.Length > 0)
                {
                    idBase.Append('\t');
                }
                 idBase.Append(campoChave.Value);
            }
            return idBase.ToString();
        }

        private void CriaTabelaSeNaoExistir()
        {
            if (ExisteTabela())
            {
                return;
            }

            _tabelaDeLog.Create();
        }

        /// <summary>
        /// Names are set first so the check looks in the base database for the suffixed table. For
        /// example, base "Cliente" is checked as "ClienteLog".
        /// </summary>
        private bool ExisteTabela()
        {
            DefinirTabelaDeLog(_tabelaBaseLog);
            return Connection.Instance.ExistsTable(_tabelaDeLog.DBName, _tabelaDeLog.TableName);
        }

        private void DefinirTabelaDeLog(TableAdapter tableAdapterBase)
        {
            _tabelaDeLog.TableName = tableAdapterBase.TableName + "Log";
            _tabelaDeLog.DBName = tableAdapterBase.DBName;
        }

        /// <summary>
        /// _campoParaVerificar must name a column in the mirror, either a copied base column or a
        /// log column. The query has one equality filter on it.
        /// </summary>
        public DataTable ObterLogDeRelacao(string _campoParaVerificar, object id)
        {
            TableQuery queryLogsDeColunas = new TableQuery(_tabelaDeLog, false);
            queryLogsDeColunas.Where.Add(new QueryParam(_tabelaDeLog.Collumns[_campoParaVerificar], id));
            DataTable table = _tabelaDeLog.GetData(queryLogsDeColunas);
            return ConverterColunasByteParaBoolean(table);
        }

        /// <summary>
        /// Clone copies the schema without rows, so byte columns can be retyped as bool before any
        /// row is added. DBNull becomes false and any nonzero byte becomes true; for example, 2
        /// becomes true.
        /// </summary>
        private DataTable ConverterColunasByteParaBoolean(DataTable dataTable)
        {
            var novaTabela = dataTable.Clone();

            foreach (DataColumn coluna in novaTabela.Columns)
            {
                if (coluna.DataType == typeof(byte))
                {
                    coluna.DataType = typeof(bool);
                }

            }

            foreach (DataRow itemDaTable in dataTable.Rows)
            {
                DataRow novaLinha = novaTabela.NewRow();
                foreach (DataColumn coluna in novaTabela.Columns)
                {
                    if (coluna.DataType == typeof(bool) && dataTable.Columns[coluna.ColumnName].DataType == typeof(byte))
                    {
                        byte valorConvertido = itemDaTable[coluna.ColumnName] != DBNull.Value ? (byte)itemDaTable[coluna.ColumnName] : (byte)0;
                        novaLinha[coluna.ColumnName] = valorConvertido != 0;
                    }
                    else
                    {
                        novaLinha[coluna.ColumnName] = itemDaTable[coluna.ColumnName];
                    }
                }
                novaTabela.Rows.Add(novaLinha);
            }

            return novaTabela;
        }

        private void AdicionaCamposDeLog()
        {
            _tabelaDeLog.Collumns.AddRange(ObterCamposDeLog());
        }

        /// <summary>
        /// Builds a new list on every call, but always with these same five field instances.
        /// </summary>
        private IEnumerable<TableAdapterField> ObterCamposDeLog()
        {
            return new List<TableAdapterField>() {
                m_ComputadorLog,
                m_OperacaoLog,
                m_UsuarioLog,
                m_IdBaseLog,
                m_DataDeAdicaoLog
            };
        }

        /// <summary>
        /// Sets the database name on the passed adapter itself before wiring. The created instance
        /// is not kept, and it stays reachable through the event handlers it attaches to the
        /// adapter.
        /// </summary>
        public static void CriarTabelaDeLogDaRelacao(TableAdapter tableAdapter)
        {
            tableAdapter.DBName = DBGaldeZa.DBName();
            new TabelaLogDeRelacao(tableAdapter);
        }


        /// <summary>
        /// These properties work on this class's own log field objects, the same instances that
        /// AdicionaCamposDeLog adds to the mirror.
        /// </summary>
        public int IdBaseLog
        {
            get { return m_IdBaseLog.GetInt32(); }
            set { m_IdBaseLog.Value = value; }
        }

        public string ComptutadorLog
        {
            get { return m_ComputadorLog.GetString(); }
            set { m_ComputadorLog.Value = value; }
        }

        public DateTime DataDeAdicaoLog
        {
            get { return m_DataDeAdicaoLog.GetDateTime(); }
            set { m_DataDeAdicaoLog.Value = value; }
        }

        public string UsuarioLog
        {
            get { return m_UsuarioLog.GetString(); }
            set { m_UsuarioLog.Value = value; }
        }

        public string OperacaoLog
        {
            get { return m_OperacaoLog.GetString(); }
            set { m_OperacaoLog.Value = value; }
        }
    }
}
