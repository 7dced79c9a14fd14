/*
 * Reads the text of a notification procedure from the company database: sp_GetObjectDefinition on
 * Hana, sp_HelpText on SQL Server. It edits that text as a string and runs it back through Exec.
 * UpdateProc cuts out any earlier block between the start and end markers. It then places the new
 * block just before the procedure's return select, so running it again replaces the block instead
 * of doubling it. Exec turns every CREATE PROC into ALTER PROC and runs the text inside a
 * transaction with the company database selected. It then restores the connection's previous
 * database.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Obberel.DI
{
    /// <summary>
    /// Altera as procedures de notificação do SAP Business One da base da empresa, pondo entre um texto
    /// de início e um de fim o trecho que chama as validações do GaldeZa.
    /// </summary>
    public class AlterProcedure
    {
        public static class SpNames
        {
            public static readonly string TransNotification = "SBO_SP_TransactionNotification";
            public static readonly string TransNotice = "SBO_SP_PostTransactionNotice";
        }

        public bool Exists(string procedureName, string companyDb, string startText)
        {
            // When the procedure text can't be read, GetSpText returns an empty builder, so this
            // gives false.
            return GetSpText(procedureName, companyDb).ToString().Contains(startText);
        }

        /// <summary>Declara na procedure do Hana as variáveis que ainda não estão nela.</summary>
        public void AddVariablesToHanaProcedure(string procedureName, string companyDb, params string[] variables)
        {
            var procText = GetSpText(procedureName, companyDb).ToString();
            // Only the first word of each entry, the name before the space, is searched,
            // case-insensitively, anywhere in the text. For "error int" the search is for "error",
            // and any existing occurrence counts as declared.
            var faltam = variables.Where(v => procText.IndexOf(v.Split(' ')[0], StringComparison.OrdinalIgnoreCase) < 0).ToList();
            // Takes the first whole-word BEGIN in any case; the declarations go right after it.
            var begin = Regex.Match(procText, @"\bBEGIN\b", RegexOptions.IgnoreCase);
            if (faltam.Count == 0 || !begin.Success)
                return;

            // For the missing entries "x int" and "y nvarchar(10)" this builds "\ndeclare x
            // int;\ndeclare y nvarchar(10);".
            var declaracoes = string.Concat(faltam.Select(v => "\ndeclare " + v + ";"));
            Exec(procText.Insert(begin.Index + begin.Length, declaracoes), companyDb);
        }

        public void UpdateProc(string procedureName, string companyDb, string start, string end, StringBuilder textBuilder)
        {
            var procText = GetSpText(procedureName, companyDb).ToString();

            if (procText.Contains(start))
            {
                // The removal runs from the start marker through the end of the end marker. With
                // start at 100, end at 300 and an end marker of 10 characters, 210 characters are
                // removed.
                var startIndex = procText.IndexOf(start, StringComparison.Ordinal);
                var endIndex = procText.IndexOf(end, StringComparison.Ordinal);
                procText = procText.Remove(startIndex, endIndex - startIndex + end.Length);
            }

            // The insertion point is the return-values comment. Failing that, it is the dialect's
            // select of the error variables; if neither is found, nothing is run.
            var index = procText.IndexOf("-- Select the return values", StringComparison.Ordinal);
            if (index < 0)
            {
                index = Connection.Instance.IsHana
                    ? procText.IndexOf("select :error, :error_message FROM dummy;", StringComparison.Ordinal)
                    : procText.IndexOf("select @error, @error_message", StringComparison.Ordinal);

                if (index < 0)
                    throw new Exception("Não encontrado o fim da procedure.");
            }

            // StringBuilder.Insert and Append change the caller's builder in place, so the
            // caller's builder ends up wrapped in the markers as well.
            textBuilder = textBuilder.Insert(0, start + "\n").Append(end);
            // Inserted one character before the found position.
            procText = procText.Insert(index - 1, textBuilder.ToString());
            Exec(procText, companyDb);
        }

        private static void Exec(string text, string companyDb)
        {
            var connection = Connection.Instance;
            // Connection.Instance is shared, so its database is switched only for this run and
            // restored in finally, even when the command throws.
            var undoWorkDatabase = connection.ConnectionParameter.Database;
            try
            {
                // While this transaction is open, Connection.Run takes its connection and
                // transaction, so the ALTER runs inside it. Complete is reached only when
                // execution succeeds.
                using (var trans = TransManager.GetTrans("default", true))
                {
                    connection.ConnectionParameter.Database = companyDb;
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

        private static StringBuilder GetSpText(string procedureName, string companyDb)
        {
            var builder = new StringBuilder();
            StoredProcedure helpText = Connection.Instance.IsHana
                ? (StoredProcedure)new sp_GetObjectDefinition { DbName = companyDb, ObjName = procedureName }
                : new sp_HelpText { DbName = companyDb, ObjName = procedureName };
            // A failed execution yields an empty builder.
            if (!helpText.Execute(true)) return builder;
            // The definition can span several rows, which are appended in order. Hana reads the
            // CreationStatement column and SQL Server the Text column.
            foreach (DataRow row in helpText.Result.Rows)
                builder.Append(Connection.Instance.IsHana ? row[sp_GetObjectDefinition.FieldsNameResult.CreationStatement] : row[sp_HelpText.FieldsNameResult.Text]);

            return builder;
        }
    }
}
