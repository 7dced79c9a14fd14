using System.Text.RegularExpressions;

namespace Obberel.DI
{
    public static class SqlHanaExtensions
    {
        /// <summary>
        /// No Hana, troca na consulta escrita para o SQL Server os nomes entre colchetes por nomes entre aspas
        /// e ISNULL/GETDATE() pelos do Hana; no SQL Server devolve a consulta como está.
        /// </summary>
        public static string ConverterQuerySqlParaHana(this string sql)
        {
            if (string.IsNullOrEmpty(sql) || !Connection.Instance.IsHana)
                return sql;

            sql = Regex.Replace(sql, @"\[([^\]]*)\]", "\"$1\"");
            sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", "CURRENT_TIMESTAMP", RegexOptions.IgnoreCase);
        }
    }
}
