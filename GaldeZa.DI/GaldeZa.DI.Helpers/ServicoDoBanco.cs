/*
 * Reads single flags from a company database and builds linq2db table references that work on both
 * SQL Server and HANA. The two Eh methods share one pattern: build a bracketed query, let
 * ConvertSql adapt it, and map the scalar result to a bool.
 */
using LinqToDB;
using System;
using TaxOne.Infra.BancoDeDados;

namespace GaldeZa.DI.Helpers
{
    public static class AuxiliarConexaoBanco
    {
        public static bool EhBancoCCC(string companyDB)
        {
            try
            {
                // A ']' in the database name is doubled so it stays inside the bracketed
                // identifier.
                string sql = $"select [U_IsHosted] from [{companyDB?.Replace("]", "]]")}]..[@IN_CCC] ".ConvertSql();
                string isHosted = "N";
                try
                {
                    isHosted = Obberel.DI.Connection.Instance.SqlExecuteScalar<string>(sql);
                    if (isHosted == null)
                    {
                        isHosted = "N";
                    }
                }
                catch (Exception)
                {

                }

                // Only an exact "Y" gives true; null, any other value, or a failed query swallowed
                // by the inner catch leaves "N" and gives false.
                return isHosted.Equals("Y") ? true : false;
            }
            catch (Exception)
            {

                return false;
            }
        }
        public static bool EhBancoMultiFilial(string companyDB)
        {
            try
            {
                string sql = $"select [MltpBrnchs] from [{companyDB?.Replace("]", "]]")}]..[OADM] ".ConvertSql();
                string isHosted = "N";
                try
                {
                    isHosted = Obberel.DI.Connection.Instance.SqlExecuteScalar<string>(sql);
                    if (isHosted == null)
                    {
                        isHosted = "N";
                    }
                }
                catch (Exception)
                {

                }
                bool multiFilial = isHosted.Equals("Y") ? true : false;
                return multiFilial;
            }
            catch (Exception)
            {

                return false;
            }
        }
    }
    public static class Linq2DbAuxiliar
    {
        public static ITable<T> ObterTabela<T>(DataConnection db, string nomeDoBanco, string nomeTabela) where T : class
        {
            // On HANA the database name is used as the schema. Elsewhere it becomes the database
            // part of the name, and the table gets a NOLOCK hint.
            return (db.DbConnectionString.IsHana)
                ? db.GetTable<T>().SchemaName(nomeDoBanco).TableName(nomeTabela)
                : db.GetTable<T>().DatabaseName(nomeDoBanco).TableName(nomeTabela).With("nolock");
        }
    }
}
