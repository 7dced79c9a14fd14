/*
 * Builds and runs the JDT1 query behind the F550 lines. A ParametrosBuscaLCM carries the company,
 * period and branch into the shared TodasAsLinhasDoLCMDoSAP.Filtro. The select list adds the two
 * CST user fields only when asked, and each row becomes a LinhaLancamentoContabilComCamposUsuario.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF120Contribuicoes;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.Sbo.LancamentosContabeis
{
    /// <summary>
    /// As linhas dos lançamentos contábeis (JDT1) da filial da entidade no período, com o CST do PIS e da COFINS dos
    /// campos de usuário da linha (U_TX_CSTPIS, U_TX_CSTCOFINS) quando a empresa os tem.
    /// </summary>
    public class TodosOsLcmsF550 : ITodosOsLcmsF550
    {
        public IEnumerable<LinhaLancamentoContabilComCamposUsuario> ObterLinhasLcms(GaldeZa.Dominio.ConfiguracoesGerais.Entidades.Entidade entidade, DateTime dataInicio, DateTime dataFim, bool existeCstDeUsuario)
        {
            // TipoTransacao and ContasContabeis stay unset here. A BusinessPlaceId of 0 gives an
            // empty BPLIds array instead of a branch.
            var parametros = new ParametrosBuscaLCM
            {
                CompanyDb = entidade.CompanyDb,
                DataInicial = dataInicio,
                DataFinal = dataFim,
                BPLIds = entidade.BusinessPlaceId != 0 ? new[] { entidade.BusinessPlaceId } : new int[0]
            };
            var colunas = new[] { "TransId", "Line_ID", "Account", "BPLId", "RefDate", "Debit", "Credit", "LineMemo" };
            // The CST columns are selected only when existeCstDeUsuario is true, and the reader
            // below checks the same flag, because reading a column by a name the result lacks
            // fails.
            var cst = existeCstDeUsuario ? $", T1.{"U_TX_CSTPIS".Quote()}, T1.{"U_TX_CSTCOFINS".Quote()}" : string.Empty;
            var sql = $"SELECT {string.Join(", ", colunas.Select(c => "T1." + c.Quote()))}{cst} FROM {entidade.CompanyDb.TblFullName("JDT1")} T1 " +
                      $"WHERE {TodasAsLinhasDoLCMDoSAP.Filtro(parametros)} ORDER BY T1.{"TransId".Quote()}, T1.{"Line_ID".Quote()}";
            // Only the selected columns are filled. TransType, TaxDate and the other fields keep
            // their defaults, and CstPis and CstCofins stay null when there are no user fields.
            return Connection.Instance.Query(sql, reader => new LinhaLancamentoContabilComCamposUsuario
            {
                TransId = Convert.ToInt32(reader["TransId"]),
                Line_ID = Convert.ToInt32(reader["Line_ID"]),
                Account = Convert.ToString(reader["Account"]),
                BPLId = TodasAsLinhasDoLCMDoSAP.Inteiro(reader, "BPLId"),
                RefDate = Convert.ToDateTime(reader["RefDate"]),
                Debit = TodasAsLinhasDoLCMDoSAP.Valor(reader, "Debit"),
                Credit = TodasAsLinhasDoLCMDoSAP.Valor(reader, "Credit"),
                LineMemo = Convert.ToString(reader["LineMemo"]),
                CstPis = existeCstDeUsuario ? Convert.ToString(reader["U_TX_CSTPIS"]) : null,
                CstCofins = existeCstDeUsuario ? Convert.ToString(reader["U_TX_CSTCOFINS"]) : null
            });
        }
    }
}
