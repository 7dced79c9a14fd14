/*
 * Builds one SQL query that LEFT JOINs payment headers to their installment lines and folds the
 * returned rows into one header per DocEntry. Obter and Consulta are static and internal/public so
 * that TodasAsContasAReceber can reuse them with ORCT and RCT2 instead of OVPM and VPM2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.Sbo.ContasAPagar
{
    /// <summary>Os pagamentos efetuados (OVPM) não cancelados da filial no período, com as parcelas que pagaram (VPM2).</summary>
    public class TodasAsContasAPagar : ITodasAsContasAPagar
    {
        /// <summary>
        /// Supplies the CompanyDb that qualifies the table names.
        /// </summary>
        private readonly IEmpresaDoSapConectada _empresa;

        public TodasAsContasAPagar(IEmpresaDoSapConectada empresa)
        {
            _empresa = empresa;
        }

        public List<CabecalhoContasAPagar> ObterTodasContasAPagarPorPeriodo(DateTime dataInicial, DateTime dataFinal, int bplId)
        {
            return Obter(Consulta(_empresa.CompanyDb, "OVPM", "VPM2", dataInicial, dataFinal, bplId));
        }

        /// <summary>Os pagamentos (ou recebimentos) da consulta, cada um com as suas parcelas.</summary>
        internal static List<CabecalhoContasAPagar> Obter(string sql)
        {
            // The join returns one row per paid installment, so headers are keyed by DocEntry to
            // collapse repeated header columns into one object.
            var pagamentos = new Dictionary<int, CabecalhoContasAPagar>();
            Connection.Instance.Query(sql, reader =>
            {
                var docEntry = Convert.ToInt32(reader["DocEntry"]);
                // The first row of a payment creates its header and later rows reuse it. For
                // example, payment 10 with two installments gives two rows and one header with two
                // lines.
                if (!pagamentos.TryGetValue(docEntry, out var pagamento))
                    pagamentos.Add(docEntry, pagamento = new CabecalhoContasAPagar
                    {
                        DocEntry = docEntry,
                        DocNum = Convert.ToInt32(reader["DocNum"]),
                        DocDate = Convert.ToDateTime(reader["DocDate"]),
                        TaxDate = Convert.ToDateTime(reader["TaxDate"]),
                        DocTotal = Convert.ToDecimal(reader["DocTotal"]),
                        Comments = Convert.ToString(reader["Comments"])
                    });
                // A payment without installment rows comes back with NULL T1 columns from the LEFT
                // JOIN. Its header is kept with an empty line list.
                if (reader["DocEntryDoc"] is DBNull)
                    return;
                // The line's DocNum is the payment's DocNum, not T1.DocNum. T1.DocNum equals the
                // payment's DocEntry through the join.
                pagamento.LinhasContasAPagar.Add(new LinhaContasAPagar
                {
                    DocNum = pagamento.DocNum,
                    DocEntry = Convert.ToInt32(reader["DocEntryDoc"]),
                    InvType = Convert.ToInt32(reader["InvType"]),
                    InstId = Convert.ToInt32(reader["InstId"]),
                    SumApplied = Convert.ToDecimal(reader["SumApplied"])
                });
            });
            return pagamentos.Values.ToList();
        }

        /// <summary>Os documentos de pagamento (OVPM, ORCT) não cancelados da filial no período com as parcelas pagas (VPM2, RCT2).</summary>
        public static string Consulta(string companyDb, string pagamentos, string parcelas, DateTime dataInicial, DateTime dataFinal, int bplId)
        {
            // Prefixes a quoted column with its table alias, for example T0 and "DocEntry".
            string C(string alias, string coluna) => alias + "." + coluna.Quote();
            // T1.DocEntry is aliased DocEntryDoc so that it does not clash with the header's
            // DocEntry in the reader. BETWEEN includes both end dates. ORDER BY keeps each
            // payment's rows together and its lines in InvoiceId order.
            return $"SELECT {C("T0", "DocEntry")}, {C("T0", "DocNum")}, {C("T0", "DocDate")}, {C("T0", "TaxDate")}, {C("T0", "DocTotal")}, {C("T0", "Comments")}, " +
                   $"{C("T1", "DocEntry")} AS {"DocEntryDoc".Quote()}, {C("T1", "InvType")}, {C("T1", "InstId")}, {C("T1", "SumApplied")} " +
                   $"FROM {companyDb.TblFullName(pagamentos)} T0 " +
                   $"LEFT JOIN {companyDb.TblFullName(parcelas)} T1 ON {C("T1", "DocNum")} = {C("T0", "DocEntry")} " +
                   $"WHERE {C("T0", "Canceled")} = 'N' AND {C("T0", "BPLId")} = {bplId} " +
                   $"AND {C("T0", "DocDate")} BETWEEN {LiteraisSql.Data(dataInicial)} AND {LiteraisSql.Data(dataFinal)} " +
                   $"ORDER BY {C("T0", "DocEntry")}, {C("T1", "InvoiceId")}";
        }
    }
}
