/*
 * Builds SQL text and runs it through Connection.Instance, joining tables of the SAP Business One
 * company database (JDT1, OACT) with the PlanoContasCosif table of the product database. The
 * business place of the entity narrows the journal lines. Consulta produces the daily debit and
 * credit totals per account, while ObterSaldosSemMovimentacao lists the plan's accounts for a
 * period.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI;
using GaldeZa.Dominio.FonteDeDadosFiscais.CADOC4111;
using GaldeZa.Dominio.Sbo;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace TaxOne.Infra.FonteDeDadosFiscais.CADOC4111
{
    /// <summary>
    /// O movimento contábil de cada dia (JDT1) da filial da entidade, na empresa do SAP Business One, nas contas do plano COSIF do
    /// período (PlanoContasCosif, no banco do produto), com a conta COSIF do plano de contas (OACT.U_TX_ContaCOSIF): uma linha para
    /// os débitos ("D") e outra para os créditos ("C") de cada conta e dia; e as contas desse plano, que entram com saldo zero nos dias sem movimento.
    /// </summary>
    public class TodosPlanoDeContasCadoc4111 : ITodosPlanoDeContasCadoc4111
    {
        private readonly IEmpresaDoSapConectada _empresa;

        public TodosPlanoDeContasCadoc4111(IEmpresaDoSapConectada empresa)
        {
            _empresa = empresa;
        }

        public IEnumerable<SaldoContabilDiario> ObterTodosOsPlanosDeContasCadoc4111(ParametrosPlanoDeContasCosif parametros)
        {
            // The entity's BusinessPlaceId becomes the branch filter; a value of zero or less
            // leaves Consulta without that filter.
            var filial = DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(parametros.EntidadeId, "Entidade").BusinessPlaceId;
            // Null Levels or ValorTotal become 0. The text columns go through Convert.ToString,
            // which turns DBNull into an empty string.
            return Connection.Instance.Query(Consulta(_empresa.CompanyDb, filial, parametros), reader => new SaldoContabilDiario
            {
                DataLanc = Convert.ToDateTime(reader["RefDate"]),
                CodigoContaContabil = Convert.ToString(reader["AcctCode"]),
                DescricaoContaContabil = Convert.ToString(reader["AcctName"]),
                CodigoContaCosif = Convert.ToString(reader["ContaCosif"]),
                TipoConta = Convert.ToString(reader["TipoConta"]),
                Levels = reader["Levels"] is DBNull ? 0 : Convert.ToInt32(reader["Levels"]),
                ValorTotal = reader["ValorTotal"] is DBNull ? 0m : Convert.ToDecimal(reader["ValorTotal"])
            });
        }

        public IEnumerable<ContaContabilCosif> ObterSaldosSemMovimentacao(int planoContasCosifPeriodoId, string dbTaxOne)
        {
            // The period id is an int written straight into the SQL text, and rows come ordered by
            // account code.
            return Connection.Instance.Query(
                $"SELECT A.{"AcctCode".Quote()}, A.{"AcctName".Quote()}, A.{"U_TX_ContaCOSIF".Quote()} FROM {dbTaxOne.TblFullName("PlanoContasCosif")} P " +
                $"INNER JOIN {_empresa.CompanyDb.TblFullName("OACT")} A ON A.{"AcctCode".Quote()} = P.{"ContaContabil".Quote()} " +
                $"WHERE P.{"PlanoContasCosifPeriodoId".Quote()} = {planoContasCosifPeriodoId} ORDER BY A.{"AcctCode".Quote()}",
                reader => new ContaContabilCosif { AcctCode = Convert.ToString(reader["AcctCode"]), AcctName = Convert.ToString(reader["AcctName"]), U_TX_ContaCOSIF = Convert.ToString(reader["U_TX_ContaCOSIF"]) });
        }

        public static string Consulta(string companyDb, int filial, ParametrosPlanoDeContasCosif parametros)
        {
            // Builds one side of the union: tipo is the literal "D" or "C" placed in TipoConta,
            // and valor names the JDT1 column that is summed. BETWEEN keeps both dates. Lines with
            // zero on that side are left out, so for one account on one day, debits of 100 and 50
            // plus a credit of 30 give a D row of 150 and a C row of 30.
            string Lado(string tipo, string valor) =>
                $"SELECT L.{"RefDate".Quote()}, A.{"AcctCode".Quote()}, A.{"AcctName".Quote()}, A.{"U_TX_ContaCOSIF".Quote()} AS {"ContaCosif".Quote()}, '{tipo}' AS {"TipoConta".Quote()}, " +
                $"A.{"Levels".Quote()}, SUM(L.{valor.Quote()}) AS {"ValorTotal".Quote()} " +
                $"FROM {companyDb.TblFullName("JDT1")} L INNER JOIN {companyDb.TblFullName("OACT")} A ON A.{"AcctCode".Quote()} = L.{"Account".Quote()} " +
                $"WHERE L.{"RefDate".Quote()} BETWEEN {LiteraisSql.Data(parametros.DataInicial)} AND {LiteraisSql.Data(parametros.DataFinal)} AND L.{valor.Quote()} <> 0" +
                (filial > 0 ? $" AND L.{"BPLId".Quote()} = {filial}" : string.Empty) +
                $" AND A.{"AcctCode".Quote()} IN (SELECT P.{"ContaContabil".Quote()} FROM {parametros.DBTaxOne.TblFullName("PlanoContasCosif")} P WHERE P.{"PlanoContasCosifPeriodoId".Quote()} = {parametros.PlanoContasCosifPeriodoId}) " +
                $"GROUP BY L.{"RefDate".Quote()}, A.{"AcctCode".Quote()}, A.{"AcctName".Quote()}, A.{"U_TX_ContaCOSIF".Quote()}, A.{"Levels".Quote()}";
            // UNION ALL keeps both rows even when the debit and credit totals are equal. ORDER BY
            // 1, 2 sorts by RefDate and then AcctCode, leaving the D and C rows of the same
            // account and day in no set order.
            return $"{Lado("D", "Debit")} UNION ALL {Lado("C", "Credit")} ORDER BY 1, 2";
        }
    }
}
