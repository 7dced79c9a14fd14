/*
 * Finds the accounting period row in OFPR whose date range contains a document date and turns its
 * PeriodStat into a message. ValidarPeriodoContabil calls ObterPeriodoContabil and then Validar.
 * An empty string means nothing to report, and a non-empty one names the period Code and its
 * state.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Linq;
using TaxOne.Infra.BancoDeDados;

namespace GaldeZa.DI.Helpers
{
    public class ServicoDoPeriodoContabil
    {
        public string ValidarPeriodoContabil(DateTime docDate, string companyDb)
        {
            var periodoContabil = ObterPeriodoContabil(docDate, companyDb);
            if (periodoContabil == null)
            {
                return string.Empty;
            }

            // A query error yields an empty PeriodoContabil rather than null. Its PeriodStat is
            // null, matches no case in Validar, and so also produces an empty string.
            return Validar(periodoContabil);
        }
        private string Validar(PeriodoContabil periodoContabil)
        {
            // Any status other than S, C or Y, including an empty one, returns an empty string.
            if (periodoContabil.PeriodStat == "N")
            {
                return string.Empty;
            }

            if (periodoContabil.PeriodStat == "S")
            {
                return $"Período contábil: [{periodoContabil.Code}] - Status [Desbloqueado fora de vendas].";
            }

            if (periodoContabil.PeriodStat == "C")
            {
                return $"Período contábil: [{periodoContabil.Code}] - Status [Período de encerramento].";
            }

            if (periodoContabil.PeriodStat == "Y")
            {
                return $"Período contábil: [{periodoContabil.Code}] - Status [Bloqueado].";
            }

            return string.Empty;
        }
        private PeriodoContabil ObterPeriodoContabil(DateTime docDate, string companyDb)
        {
            PeriodoContabil periodoContabil = new PeriodoContabil();

            try
            {
                // On SQL Server the date format is set to YMD so the 'yyyy-MM-dd' literal below is
                // read as year, month, day; HANA gets no prefix.
                string sql = Connection.Instance.IsHana ? "" : "SET dateformat YMD;";

                string date = $"{docDate.ToString("yyyy-MM-dd")}";

                DataTable data;

                using (var trans = TransManager.GetTrans())
                {
                    // BETWEEN includes both ends, so a date equal to F_RefDate or T_RefDate
                    // matches. The text goes through ConvertSql, which on HANA turns the bracketed
                    // names into quoted ones.
                    string query = (sql + $" \r\n                                " +
                            $"SELECT\r\n" +
                            $"\t\t\t\t\t\t\t\t[AbsEntry], \r\n" +
                            $"\t\t\t\t\t\t\t\t[Code], \r\n" +
                            $"\t\t\t\t\t\t\t\t[F_RefDate], \r\n" +
                            $"\t\t\t\t\t\t\t\t[T_RefDate], \r\n" +
                            $"\t\t\t\t\t\t\t\t[PeriodStat] \r\n" +
                            $"\t\t\t\t\t\t\tFROM [{companyDb?.Replace("]", "]]")}]..[OFPR] T0 \r\n" +
                            $"\t\t\t\t\t\t\tWHERE '{date}' BETWEEN T0.[F_RefDate] AND T0.[T_RefDate]").ConvertSql();
                    data = Connection.Instance.SqlServerQuery(query);
                    // Complete is reached only when the query returns without an exception.
                    trans.Complete();
                }
                if (data.Rows.Count <= 0)
                {
                    return null;
                }
                // Only the first matching row is used. Null columns become 0, an empty string or
                // DateTime.MinValue.
                periodoContabil = data.AsEnumerable().Select(item => new PeriodoContabil
                {
                    AbsEntry = item.IsNull("AbsEntry") ? 0 : item.Field<int>("AbsEntry"),
                    Code = item.IsNull("Code") ? string.Empty : item.Field<string>("Code"),
                    F_RefDate = item.IsNull("F_RefDate") ? DateTime.MinValue : item.Field<DateTime>("F_RefDate"),
                    T_RefDate = item.IsNull("T_RefDate") ? DateTime.MinValue : item.Field<DateTime>("T_RefDate"),
                    PeriodStat = item.IsNull("PeriodStat") ? string.Empty : item.Field<string>("PeriodStat")
                }).FirstOrDefault();
            }
            catch (Exception)
            {
                return periodoContabil;
            }

            return periodoContabil;
        }
    }
    public class PeriodoContabil
    {
        public int AbsEntry { get; set; }
        public string Code { get; set; }
        public DateTime F_RefDate { get; set; }
        public DateTime T_RefDate { get; set; }
        public string PeriodStat { get; set; }

    }
}
