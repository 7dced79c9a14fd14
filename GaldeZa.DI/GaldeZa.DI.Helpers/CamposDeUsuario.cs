/*
 * Checks the company's user-field catalogue before adding a user column to a table adapter, so
 * that a column is only mapped when it exists in the database. AdicionaColunaDeUsuarioCasoExista
 * calls ExisteColunaUsuario. That builds a dialect-aware query against the CUFD table of the
 * company found by ObterCompany and treats a non-zero result as a match. The table name and the
 * alias go through EscaparLiteral before being placed inside quoted SQL literals.
 */
namespace GaldeZa.DI.Helpers
{
    using Obberel.DI;
    using Obberel.DI.SqlDialects;
    using SAPbobsCOM;
    using System;
    using System.Data;
    using GaldeZa.DI.Entidades;
    using GaldeZa.DI.Sbo;

    public static class CamposDeUsuario
    {
        /// <summary>
        /// Registers the entity with the SboCompanyService singleton, then looks the company up by
        /// the entity's CompanyDb. Every call goes through AddCompany first.
        /// </summary>
        public static Company ObterCompany(Entidade entidade)
        {
            SboCompanyService.Instance.AddCompany(entidade);
            return SboCompanyService.Instance[entidade.CompanyDb];
        }

        /// <summary>
        /// The alias compared is pName without its first two characters, so "U_Campo" is matched as
        /// "Campo", and a name shorter than two characters throws. Selecting FieldID + 1 keeps a
        /// FieldID of 0 from reading as absent, since the result is compared with 0.
        /// </summary>
        public static bool ExisteColunaUsuario(string pTableName, string pName, Entidade entidade)
        {
            var sqlGenerator = SqlDialectFactory.Generator;

            var sql =
                "Select " + sqlGenerator.SetQuote("FieldID") + " + 1 " +
                "From " + sqlGenerator.MakeFullTableName(ObterCompany(entidade).CompanyDB, "CUFD") + " " +
                "Where " + sqlGenerator.SetQuote("TableID") + " = '" + EscaparLiteral(pTableName) + "' " +
                " And " + sqlGenerator.SetQuote("AliasID") + " = '" + EscaparLiteral(pName.Substring(2)) + "'";

            return Connection.Instance.SqlExecuteScalar<int>(sql) != 0;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted literal, so "O'Brien"
        /// becomes "O''Brien". A null input returns null.
        /// </summary>
        private static string EscaparLiteral(string valor) => valor?.Replace("'", "''");

        /// <summary>
        /// Adds a field whose name and description are both campoParaAdicionar, only when the
        /// column exists. The name needs the two-character prefix that ExisteColunaUsuario strips.
        /// </summary>
        public static void AdicionaColunaDeUsuarioCasoExista<T>(this T tabelaObj, String campoParaAdicionar, DbType tipoCampo, Entidade entidade)
        {
            var tableAdapter = tabelaObj as TableAdapter;
            if (ExisteColunaUsuario(tableAdapter.TableName, campoParaAdicionar, entidade))
            {
                tableAdapter.Collumns.Add(new TableAdapterField(campoParaAdicionar, campoParaAdicionar, tipoCampo));
            }
        }
    }
}
