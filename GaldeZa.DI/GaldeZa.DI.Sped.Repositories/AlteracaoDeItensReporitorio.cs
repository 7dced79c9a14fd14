/*
 * Builds a query that finds items whose name differs from their saved history inside a date range,
 * runs it through the shared connection, and maps each result row into a flat record. ObterItens
 * formats the two dates and chooses the HANA or SQL Server text from the connection's IsHana flag.
 * It then executes that text and hands the rows to PreencherRegistro. Both query builders return
 * the same column aliases, so one mapper serves either database. The company database name and the
 * dates are written straight into the SQL text.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Sped.Repositories
{
    /// <summary>
    /// Holds no state; every call builds and runs its query afresh.
    /// </summary>
    public class AlteracaoDeItensReporitorio : IAlteracaoDeItensReporitorio
    {
        public List<AlteracaoDeItemFlat> ObterItens(string companyDb, DateTime dataInicio, DateTime dataFim)
        {
            // Both bounds are cut to year-month-day with no time of day, so each compares as
            // midnight of its day; an UpdateDate with a later time on the end day would fall
            // outside the range.
            string dataInicial = dataInicio.ToString("yyyy-MM-dd");
            string dataFinal = dataFim.ToString("yyyy-MM-dd");

            // Both engines go through the same SqlServerQuery call below; only the SQL text
            // differs.
            string query = Connection.Instance.IsHana
                ? QueryHana(companyDb, dataInicial, dataFinal)
                : QuerySqlServer(companyDb, dataInicial, dataFinal);

            var tabela = Connection.Instance.SqlServerQuery(query, null);

            // Rows are mapped in the order the query sorted them, by old description descending.
            return PreencherRegistro(tabela.Rows, dataFim);
        }
        /// <summary>
        /// HANA text: the company name is used as a double-quoted schema and dates are converted
        /// with TO_DATE.
        /// </summary>
        private string QueryHana(string companyDb, string dataInicio, string dataFim)
        {
            // Doubling any embedded double quote keeps the company name inside the quoted schema
            // identifier.
            companyDb = companyDb?.Replace("\"", "\"\"");

            // First branch: history rows saved inside the period under a name other than the
            // item's current one, grouped per item, keeping the largest old name and the latest
            // change date in the period. DataUltimaAtualizacao is the latest history date before
            // the period, or that in-period date when there is none. Example: for days 10 to 20,
            // with history on day 5 and on day 12 under another name, DataAtualizacao is day 12
            // and DataUltimaAtualizacao is day 5; without the day-5 row both are day 12.
            string query = $@" SELECT 
                        ""CodigoItem"",
                        MAX(""DescAtual"") AS ""DescAtual"",
                        MAX(""DescAntiga"") AS ""DescAntiga"",
                        MAX(""DataUltimaAtualizacao"") AS ""DataUltimaAtualizacao"",
                        MAX(""DataAtualizacao"") AS ""DataAtualizacao"",
                        MAX(""CodigoAntigo"") AS ""CodigoAntigo""
                        FROM (
                          SELECT
                          I.""CodigoItem"",
					      I.""DescAtual"",
					      I.""DescAntiga"",
					      IfNull((Select Max(A1.""UpdateDate"") From ""{companyDb}"".AITM A1 
                                Where A1.""ItemCode"" = I.""CodigoItem"" 
                                  and A1.""UpdateDate"" < TO_DATE('{dataInicio}', 'YYYY-MM-DD')
                           ),I.""DataAtualizacao"") as ""DataUltimaAtualizacao"",
					      I.""DataAtualizacao"",
					      ""CodigoAntigo""

                         FROM
                         (SELECT A.""ItemCode"" as ""CodigoItem"",
                                 O.""ItemName"" as ""DescAtual"",
                                 Max(A.""ItemName"") as ""DescAntiga"",
                                 Max(A.""UpdateDate"") as ""DataAtualizacao"",
                                 A.""ItemCode"" as ""CodigoAntigo""
                          FROM ""{companyDb}"".AITM A, ""{companyDb}"".OITM O
                          WHERE  A.""ItemCode"" = O.""ItemCode"" AND
                                 A.""ItemName"" != O.""ItemName"" AND
                                 A.""UpdateDate"" >= TO_DATE('{dataInicio}', 'YYYY-MM-DD') AND
                                 A.""UpdateDate"" <= TO_DATE('{dataFim}', 'YYYY-MM-DD')
                          GROUP BY A.""ItemCode"", O.""ItemName"") I";

            // Second branch: items whose master record was updated in the period, compared only
            // with their newest history row, with the item's own UpdateDate as DataAtualizacao.
            // UNION drops identical rows, then the outer GROUP BY merges both branches into one
            // row per item by taking the MAX of every column, so one output row can mix values
            // from both branches.
            query += $@"
                      UNION
                      SELECT
                          I2.""CodigoItem"",
					      I2.""DescAtual"",
					      I2.""DescAntiga"",
					      IfNull((Select Max(A1.""UpdateDate"") From ""{companyDb}"".AITM A1
                                Where A1.""ItemCode"" = I2.""CodigoItem"" 
                                  and A1.""UpdateDate"" < TO_DATE('{dataInicio}', 'YYYY-MM-DD')
                           ),I2.""DataAtualizacao"") as ""DataUltimaAtualizacao"",
					      I2.""DataAtualizacao"",
					      ""CodigoAntigo""

                         FROM
                         (SELECT A0.""ItemCode"" as ""CodigoItem"",
                                 O0.""ItemName"" as ""DescAtual"",
                                 A1.""ItemName"" as ""DescAntiga"",
                                 O0.""UpdateDate"" as ""DataAtualizacao"",
                                 A1.""ItemCode"" as ""CodigoAntigo""
                          FROM ""{companyDb}"".OITM O0
                          LEFT JOIN (SELECT ""ItemCode"", MAX(""UpdateDate"") AS ""UpdateDate"" FROM ""{companyDb}"".AITM GROUP BY ""ItemCode"")  A0 ON O0.""ItemCode"" = A0.""ItemCode""
                          LEFT JOIN ""{companyDb}"".AITM A1 ON A1.""ItemCode"" = A0.""ItemCode"" AND  A1.""UpdateDate"" =  A0.""UpdateDate""
                          WHERE  A1.""ItemCode"" = O0.""ItemCode"" AND
                                 A1.""ItemName"" != O0.""ItemName"" AND
                                 O0.""UpdateDate"" >= TO_DATE('{dataInicio}', 'YYYY-MM-DD') AND
                                 O0.""UpdateDate"" <= TO_DATE('{dataFim}', 'YYYY-MM-DD')) I2
                         ) AS R
                          GROUP BY ""CodigoItem""
                          ORDER BY ""DescAntiga"" DESC";
            return query;
        }

        /// <summary>
        /// Same query for SQL Server, using a bracketed database name with the default-schema ..
        /// form, IsNull instead of IfNull, and plain string date literals.
        /// </summary>
        private static string QuerySqlServer(string companyDb, string dataInicialString, string dataFinalString)
        {
            // Doubling any closing bracket keeps the company name inside the [ ] delimiter.
            companyDb = companyDb?.Replace("]", "]]");

            // SET DATEFORMAT YMD makes the yyyy-MM-dd literals read as year-month-day whatever the
            // session's language setting is.
            string query = $@"SET DATEFORMAT YMD;
                      SELECT 
                        ""CodigoItem"",
                        MAX(""DescAtual"") AS ""DescAtual"",
                        MAX(""DescAntiga"") AS ""DescAntiga"",
                        MAX(""DataUltimaAtualizacao"") AS ""DataUltimaAtualizacao"",
                        MAX(""DataAtualizacao"") AS ""DataAtualizacao"",
                        MAX(""CodigoAntigo"") AS ""CodigoAntigo""
                      FROM (
                      SELECT
                      I.""CodigoItem"",
					  I.""DescAtual"",
					  I.""DescAntiga"",
					  IsNull((Select Max(A1.""UpdateDate"") From [{companyDb}]..AITM A1 
                            Where A1.""ItemCode"" = I.""CodigoItem"" 
                              and A1.""UpdateDate"" < '{dataInicialString}'
                       ),I.""DataAtualizacao"") as ""DataUltimaAtualizacao"",
					  I.""DataAtualizacao"",
					  ""CodigoAntigo""

                     FROM
                     (SELECT A.""ItemCode"" as ""CodigoItem"",
                             O.""ItemName"" as ""DescAtual"",
                             Max(A.""ItemName"") as ""DescAntiga"",
                             Max(A.""UpdateDate"") as ""DataAtualizacao"",
                             A.""ItemCode"" as ""CodigoAntigo""
                      FROM [{companyDb}]..AITM A, [{companyDb}]..OITM O
                      WHERE  A.""ItemCode"" = O.""ItemCode"" AND
                             A.""ItemName"" != O.""ItemName"" AND
                             A.""UpdateDate"" >= '{dataInicialString}' AND
                             A.""UpdateDate"" <= '{dataFinalString}'
                      GROUP BY A.""ItemCode"", O.""ItemName"") I";
            // The closing ORDER BY sorts on MAX("DescAntiga") directly, giving the same order as
            // the alias used in the HANA text.
            query += $@" 
                      UNION
                      SELECT
                      I2.""CodigoItem"",
					  I2.""DescAtual"",
					  I2.""DescAntiga"",
					  IsNull((Select Max(A1.""UpdateDate"") From [{companyDb}]..AITM A1 
                            Where A1.""ItemCode"" = I2.""CodigoItem"" 
                              and A1.""UpdateDate"" < '{dataInicialString}'
                       ),I2.""DataAtualizacao"") as ""DataUltimaAtualizacao"",
					  I2.""DataAtualizacao"",
					  ""CodigoAntigo""

                     FROM
                     (SELECT A0.""ItemCode"" as ""CodigoItem"",
                             O0.""ItemName"" as ""DescAtual"",
                             A1.""ItemName"" as ""DescAntiga"",
                             O0.""UpdateDate"" as ""DataAtualizacao"",
                             A1.""ItemCode"" as ""CodigoAntigo""
                      FROM  [{companyDb}]..OITM O0
                      LEFT JOIN (SELECT ""ItemCode"", MAX(UpdateDate) AS ""UpdateDate"" FROM [{companyDb}]..AITM GROUP BY ""ItemCode"")  A0 ON O0.""ItemCode"" = A0.""ItemCode""
                      LEFT JOIN [{companyDb}]..AITM A1  ON A1.""ItemCode"" = A0.""ItemCode"" AND A1.""UpdateDate"" = A0.""UpdateDate""
                      WHERE  A1.""ItemCode"" = O0.""ItemCode"" AND
                             A1.""ItemName"" != O0.""ItemName"" AND
                             O0.""UpdateDate"" >= '{dataInicialString}' AND
                             O0.""UpdateDate"" <= '{dataFinalString}') I2
                    ) as R
                    GROUP BY ""CodigoItem""
                    ORDER BY MAX(""DescAntiga"") DESC";
            return query;
        }

        /// <summary>
        /// Reads each column by alias, so these names must match the aliases in both queries. A
        /// NULL text column comes through as null, but Field&lt;DateTime&gt; throws on a NULL date.
        /// </summary>
        private List<AlteracaoDeItemFlat> PreencherRegistro(DataRowCollection rows, DateTime dataFim)
        {
            var itens = new List<AlteracaoDeItemFlat>();
            foreach (System.Data.DataRow linha in rows)
            {
                // CodigoAnterior comes from the history row's ItemCode, which the joins require to
                // equal the current code, so it always equals ItemCode.
                var itemAlteracao = new AlteracaoDeItemFlat
                {
                    ItemCode = linha.Field<string>("CodigoItem"),
                    CodigoAnterior = linha.Field<string>("CodigoAntigo"),
                    DescricaoAtual = linha.Field<string>("DescAtual"),
                    DescricaoAnterior = linha.Field<string>("DescAntiga"),
                    DataInicial = linha.Field<DateTime>("DataUltimaAtualizacao"),
                    DataFinal = linha.Field<DateTime>("DataAtualizacao")
                };
                itens.Add(itemAlteracao);
            }

            return itens;
        }
    }
}
