using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Obberel.DI.SqlDialects;

namespace Obberel.DI
{
    /// <summary>
    /// Procedure (ou função) do banco: os campos da classe são os parâmetros, Scripts os recursos do Assembly
    /// com o texto que a cria (script + ".sql" no SQL Server, script + ".Hana.sql" no Hana).
    /// </summary>
    public class StoredProcedure : TableAdapter
    {
        private static readonly Regex _go = new Regex(@"^\s*GO\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline);

        public StoredProcedure(string procedureName, params string[] scripts)
            : base(procedureName, false)
        {
            ProcedureName = procedureName;
            Scripts = scripts ?? new string[0];
            Assembly = GetType().Assembly;
        }

        public string ProcedureName { get; }

        public string[] Scripts { get; }

        /// <summary>Só cria a procedure quando ela não existe: a que já está no banco (customizada) não é trocada.</summary>
        public bool OnlyCreate { get; set; }

        public Assembly Assembly { get; set; }

        public DataTable Result { get; protected set; }

        /// <summary>O gerador de SQL do banco da conexão, para as procedures que montam a sua consulta ou a sua chamada.</summary>
        protected static ISqlQueryGenerator SqlQueryGenerator => SqlDialectFactory.Generator;

        public virtual bool Execute(bool withResult = true)
        {
            var command = SqlDialectFactory.Generator.GetExecute(this);
            if (withResult)
                Result = Connection.Instance.SqlServerQuery(command.Item1, command.Item2);
            else
                Connection.Instance.SqlServerExecute(command.Item1, command.Item2);
            return true;
        }

        /// <summary>Cria a procedure no banco, trocando a que existir (a não ser que OnlyCreate).</summary>
        public void CreateProcedure()
        {
            var generator = SqlDialectFactory.Generator;
            Tuple<string, List<TableAdapterField>> drop = null;
            if (Exists(generator.ExistsProcedureCommand(this)))
                drop = generator.DropProcedureCommand(this);
            else if (Exists(generator.ExistsFunctionCommand(this)))
                drop = generator.DropFunctionCommand(this);

            foreach (var sql in GetCreateCommands(drop?.Item1, Connection.Instance.IsHana))
                Connection.Instance.SqlServerExecute(sql, null);
        }

        /// <summary>
        /// Comandos que criam a procedure: nenhum quando ela existe (dropCommand informado) e OnlyCreate; senão o
        /// drop, se houver, e o texto de cada script, partido nas linhas GO no SQL Server.
        /// </summary>
        public List<string> GetCreateCommands(string dropCommand, bool isHana)
        {
            var commands = new List<string>();
            if (dropCommand != null && OnlyCreate) return commands;
            if (dropCommand != null) commands.Add(dropCommand);
            foreach (var script in Scripts)
            {
                var text = ReadScript(script + (isHana ? ".Hana.sql" : ".sql"));
                commands.AddRange(isHana ? new[] { text } : _go.Split(text));
            }
            return commands.Where(c => !string.IsNullOrWhiteSpace(c)).Select(c => c.Trim()).ToList();
        }

        /// <summary>Os scripts da procedure que o Assembly não traz.</summary>
        public List<string> MissingScripts(bool isHana)
        {
            return Scripts.Select(s => s + (isHana ? ".Hana.sql" : ".sql")).Where(s => FindScript(s) == null).ToList();
        }

        private string FindScript(string fileName)
        {
            return Assembly.GetManifestResourceNames().FirstOrDefault(c => c == fileName || c.EndsWith("." + fileName, StringComparison.OrdinalIgnoreCase));
        }

        private string ReadScript(string fileName)
        {
            var resource = FindScript(fileName);
            if (resource == null)
                throw new Exception($"Não encontrado o script [{fileName}] da procedure [{ProcedureName}]");
            using (var reader = new StreamReader(Assembly.GetManifestResourceStream(resource)))
                return reader.ReadToEnd();
        }

        private static bool Exists(Tuple<string, List<TableAdapterField>> command)
        {
            var table = Connection.Instance.SqlServerQuery(command.Item1, command.Item2);
            return table.Rows.Count > 0 && Convert.ToInt32(table.Rows[0][0]) > 0;
        }
    }
}
