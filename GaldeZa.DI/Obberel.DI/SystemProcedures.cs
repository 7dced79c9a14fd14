/*
 * Two wrappers fetch the source text of a database object: one calls sp_helptext on SQL Server,
 * the other calls SYS.GET_OBJECT_DEFINITION on Hana. Each replaces the base Execute with a
 * hand-built statement, fills Result and returns whether any row came back.
 */
namespace Obberel.DI
{
    /// <summary>sp_helptext do SQL Server: o texto de um objeto (procedure, view...) de um banco, em linhas.</summary>
    public class sp_HelpText : StoredProcedure
    {
        public struct FieldsNameResult
        {
            public static readonly string Text = "Text";
        }

        public sp_HelpText() : base("sp_helptext") { }

        public string ObjName { get; set; }

        public string DbName { get; set; }

        public override bool Execute(bool withResult = true)
        {
            // DbName and ObjName must be set before this runs, since Replace is called on both. A
            // closing bracket in the database name is doubled inside the brackets, and a quote in
            // the object name is doubled inside the N'' literal. The withResult argument is
            // ignored.
            var sql = $"EXEC [{DbName.Replace("]", "]]")}]..sp_helptext N'{ObjName.Replace("'", "''")}'";
            Result = Connection.Instance.SqlServerQuery(sql);
            return Result.Rows.Count > 0;
        }
    }

    /// <summary>GET_OBJECT_DEFINITION do Hana: o comando que cria um objeto de um schema.</summary>
    public class sp_GetObjectDefinition : StoredProcedure
    {
        public struct FieldsNameResult
        {
            public static readonly string CreationStatement = "OBJECT_CREATION_STATEMENT";
        }

        public sp_GetObjectDefinition() : base("GET_OBJECT_DEFINITION") { }

        public string ObjName { get; set; }

        public string DbName { get; set; }

        public override bool Execute(bool withResult = true)
        {
            // Both arguments become string literals, so only single quotes are doubled.
            var sql = $"CALL \"SYS\".\"GET_OBJECT_DEFINITION\"('{DbName.Replace("'", "''")}', '{ObjName.Replace("'", "''")}')";
            Result = Connection.Instance.SqlServerQuery(sql);
            return Result.Rows.Count > 0;
        }
    }
}
