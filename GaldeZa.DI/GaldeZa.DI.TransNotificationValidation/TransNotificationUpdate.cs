/*
 * Injects a call to the TransNotificationValidate procedure into an existing
 * transaction-notification stored procedure of a company database. The code reads the procedure's
 * current text, drops any earlier block found between the --Start TaxOne and --End TaxOne markers,
 * and inserts the new block just before the section that returns error values. It then runs the
 * result as an ALTER. The HANA and SQL Server paths build different call text but share UpdateProc
 * and Exec. Exec temporarily switches the shared connection's database and always switches it back
 * afterwards.
 */
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using Obberel.DI;

namespace GaldeZa.DI.TransNotificationValidation
{
    public class TransNotificationUpdate
    {
        /// <summary>
        /// The name of the procedure being patched comes from AlterProcedure, the same helper that
        /// performs the Exists check.
        /// </summary>
        private static readonly string ProcName = AlterProcedure.SpNames.TransNotification;
        private const string StartText = "--Start TaxOne";
        private const string EndText = "--End TaxOne";

        private readonly AlterProcedure _altProc = new AlterProcedure();

        /// <summary>
        /// Reports whether the procedure text already contains the start marker, meaning an earlier
        /// block has been inserted.
        /// </summary>
        public bool Exists(string pCompanyDb)
        {

            return _altProc.Exists(ProcName, pCompanyDb, StartText);
        }

        /// <summary>
        /// An empty or null database name does nothing; HANA is always rewritten, while SQL Server
        /// is patched only when no marked block is present yet.
        /// </summary>
        public void Update(string pCompanyDb)
        {
            if (string.IsNullOrEmpty(pCompanyDb))
            {
                return;
            }

            // No Exists check on HANA: UpdateProc removes the old marked block first, so rerunning
            // replaces the block instead of duplicating it.
            if (Connection.Instance.IsHana)
            {
                UpdateHana(pCompanyDb);
                return;
            }

            if (!Exists(pCompanyDb))
            {
                UpdateSql(pCompanyDb);
            }
        }

        /// <summary>
        /// Builds a HANA block that stores the current schema in currDbNameForTaxOne and calls the
        /// validation procedure only while error is still zero or null.
        /// </summary>
        private void UpdateHana(string pCompanyDb)
        {
            var textBuilder = new StringBuilder();
            var taxOneDb = (new DBTaxOne()).DataBaseName;
            // When the company database is the TaxOne database itself, the call is left
            // unqualified; otherwise it is prefixed with the TaxOne schema name.
            var isSameDb = taxOneDb.Equals(pCompanyDb, System.StringComparison.CurrentCultureIgnoreCase);
            textBuilder.AppendLine($"SELECT CURRENT_SCHEMA INTO currDbNameForTaxOne FROM DUMMY;");
            if (isSameDb)
            {
                var format = @"
                IF (IFNULL(error,0)=0)
                THEN

                    Call ""TransNotificationValidate""(currDbNameForTaxOne, object_type, list_of_cols_val_tab_del, error, error_message);

                END IF;
";
                textBuilder.AppendFormat(format);
            }
            else
            {
                // Double quotes in the schema name are doubled so the quoted identifier stays
                // valid.
                var format = @"
                IF (IFNULL(error,0)=0)
                THEN

                    Call """ + taxOneDb.Replace("\"", "\"\"") + @""".""TransNotificationValidate""(currDbNameForTaxOne, object_type, list_of_cols_val_tab_del, error, error_message);

                END IF;
";
                textBuilder.AppendFormat(format);
            }
            // Declares currDbNameForTaxOne in the procedure before the text is patched, since the
            // inserted SELECT INTO writes to it.
            _altProc.AddVariablesToHanaProcedure(ProcName, pCompanyDb, "currDbNameForTaxOne nvarchar(128)");
            UpdateProc(ProcName, pCompanyDb, StartText, EndText, textBuilder);
        }


        /// <summary>
        /// Fails with an exception when neither return-values anchor is found, which also happens
        /// when the procedure text could not be read and comes back empty.
        /// </summary>
        public void UpdateProc(string storedProcedure, string companyDb, string start, string end, StringBuilder textBuilder)
        {
            var procText = GetSpText(storedProcedure, companyDb).ToString();

            // The end marker must follow the start marker; everything from the start marker
            // through the end of the end marker is removed.
            if (procText.Contains(start))
            {
                var startIndex = procText.IndexOf(start, System.StringComparison.Ordinal);
                var endIndex = procText.IndexOf(end, System.StringComparison.Ordinal);
                // For example, a start marker at 100 and an end marker at 180 with length 12
                // removes 92 characters, from 100 through 191.
                procText = procText.Remove(startIndex, endIndex - startIndex + end.Length);
            }

            // The comment line is preferred as the insertion anchor; the dialect-specific select
            // of error and error_message is used only when that comment is absent.
            var index = procText.IndexOf("-- Select the return values", System.StringComparison.Ordinal);

            if (index < 0)
            {
                if (Connection.Instance.IsHana)
                {
                    index = procText.IndexOf("select :error, :error_message FROM dummy;", System.StringComparison.Ordinal);
                }
                else
                {
                    index = procText.IndexOf("select @error, @error_message", System.StringComparison.Ordinal);
                }

                if (index < 0)
                {
                    throw new System.Exception("Não encontrado o fim da procedure.");
                }
            }

            // Wraps the new block in the markers so later runs of Exists and UpdateProc can find
            // and replace it.
            textBuilder = textBuilder.Insert(0, start + "\n").Append(end);

            // Inserting at index - 1 places the block one character before the anchor, for example
            // at 499 when the anchor begins at 500.
            procText = procText.Insert(index - 1, textBuilder.ToString());
            Exec(procText, companyDb);
        }

        /// <summary>
        /// The connection's database is changed inside the transaction and restored in finally, so
        /// later work uses the original database even if execution throws.
        /// </summary>
        private void Exec(string text, string companyDb)
        {
            var connection = Connection.Instance;
            var undoWorkDatabase = connection.ConnectionParameter.Database;
            try
            {
                using (var trans = TransManager.GetTrans("default", true))
                {
                    connection.ConnectionParameter.Database = companyDb;
                    // The fetched definition is a CREATE statement; rewriting it to ALTER,
                    // ignoring case, changes the existing procedure instead of trying to create it
                    // again.
                    text = Regex.Replace(text, "CREATE PROC", "ALTER PROC", RegexOptions.IgnoreCase);
                    connection.SqlServerExecute(text);
                    trans.Complete();
                }
            }
            finally
            {
                connection.ConnectionParameter.Database = undoWorkDatabase;
            }
        }

        private static StringBuilder GetSpText(string procedureName, string pCompanyDb)
        {
            if (Connection.Instance.IsHana)
            {
                return GetSpTextHana(procedureName, pCompanyDb);
            }

            return GetSpTextSql(procedureName, pCompanyDb);
        }

        /// <summary>
        /// Concatenates the definition rows in order; if Execute returns false the builder stays
        /// empty, and UpdateProc then fails to find an anchor.
        /// </summary>
        private static StringBuilder GetSpTextSql(string procedureName, string pCompanyDb)
        {
            var builder = new StringBuilder();
            var helpText = new sp_HelpText { ObjName = procedureName, DbName = pCompanyDb };
            if (!helpText.Execute(true)) return builder;
            foreach (DataRow row in helpText.Result.Rows)
            {
                builder.Append(row[sp_HelpText.FieldsNameResult.Text]);
            }

            return builder;
        }

        private static StringBuilder GetSpTextHana(string procedureName, string pCompanyDb)
        {
            var builder = new StringBuilder();
            var helpText = new sp_GetObjectDefinition
            {
                DbName = pCompanyDb,
                ObjName = procedureName
            };
            if (!helpText.Execute(true)) return builder;
            foreach (DataRow row in helpText.Result.Rows)
            {
                builder.Append(row[sp_GetObjectDefinition.FieldsNameResult.CreationStatement]);
            }

            return builder;
        }

        private void UpdateSql(string pCompanyDb)
        {
            var textBuilder = new StringBuilder();
            var taxOneDb = (new DBTaxOne()).DataBaseName;
            // Same choice as the HANA path: an unqualified EXEC when the databases match, ignoring
            // case, otherwise a database-qualified one.
            var isSameDb = taxOneDb.Equals(pCompanyDb, System.StringComparison.CurrentCultureIgnoreCase);
            textBuilder.AppendLine();
            textBuilder.AppendLine($"DECLARE @currDbNameForTaxOne nvarchar(128)");
            textBuilder.AppendLine($"Select @currDbNameForTaxOne = DB_NAME()");
            if (isSameDb)
            {
                textBuilder.AppendFormat($"EXEC [TransNotificationValidate] @currDbNameForTaxOne, @object_type, @list_of_cols_val_tab_del, @error OUTPUT, @error_message OUTPUT");
            }
            else
            {
                // Closing brackets in the database name are doubled so the bracketed name stays
                // valid; a name a]b becomes [a]]b].
                textBuilder.AppendFormat("EXEC [{0}]..[TransNotificationValidate] @currDbNameForTaxOne, @object_type, @list_of_cols_val_tab_del, @error OUTPUT, @error_message OUTPUT", taxOneDb.Replace("]", "]]"));
            }

            textBuilder.AppendLine();
            UpdateProc(ProcName, pCompanyDb, StartText, EndText, textBuilder);
        }

        /// <summary>
        /// Creation goes through Update, so it follows the same empty-name, HANA and
        /// existing-marker rules.
        /// </summary>
        public void Create(string pCompanyDb)
        {
            Update(pCompanyDb);
        }
    }
}
