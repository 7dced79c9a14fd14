/*
 * Sums the JDT1 lines that TodasAsLinhasDoLCMDoSAP.Filtro selects into one row per account, branch
 * and distribution rule. Each row becomes a LinhaLancamentoContabilSap with only Account, BPLId,
 * ProfitCode, Debit and Credit filled.
 */
using System;
using System.Collections.Generic;
using GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF120Contribuicoes;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.Sbo.LancamentosContabeis
{
    /// <summary>As linhas de lançamento (JDT1) do filtro somadas por conta, filial e regra de distribuição (ProfitCode).</summary>
    public class LancamentosContabeisReceitaBruta : ILancamentosContabeisReceitaBruta
    {
        public IEnumerable<LinhaLancamentoContabilSap> ObterSomatorioLinhasLCMPorRateio(ParametrosBuscaLCM parametros)
        {
            return Connection.Instance.Query(Consulta(parametros), reader => new LinhaLancamentoContabilSap
            {
                Account = Convert.ToString(reader["Account"]),
                BPLId = TodasAsLinhasDoLCMDoSAP.Inteiro(reader, "BPLId"),
                ProfitCode = Convert.ToString(reader["ProfitCode"]),
                Debit = TodasAsLinhasDoLCMDoSAP.Valor(reader, "Debit"),
                Credit = TodasAsLinhasDoLCMDoSAP.Valor(reader, "Credit")
            });
        }

        public static string Consulta(ParametrosBuscaLCM parametros)
        {
            // The same column list feeds both SELECT and GROUP BY, so the two stay in step.
            // Example: two lines on one account, branch and ProfitCode with Debit 10 and 5 come
            // back as one row with Debit 15.
            var grupo = $"T1.{"Account".Quote()}, T1.{"BPLId".Quote()}, T1.{"ProfitCode".Quote()}";
            return $"SELECT {grupo}, SUM(T1.{"Debit".Quote()}) AS {"Debit".Quote()}, SUM(T1.{"Credit".Quote()}) AS {"Credit".Quote()} " +
                   $"FROM {parametros.CompanyDb.TblFullName("JDT1")} T1 WHERE {TodasAsLinhasDoLCMDoSAP.Filtro(parametros)} GROUP BY {grupo}";
        }
    }
}
