/*
 * Fetches journal entry lines for the DECRED from the connected SAP Business One company, within a
 * date range and after a given transaction number, mapping each row to a LancamentosDecred. The
 * constructor keeps the connected company, whose database name Consulta puts into every table
 * reference. ObterTodosLancamentosContaveisPor builds the SQL with Consulta, runs it on the shared
 * Connection.Instance and converts each reader row, turning a null card type into null and a null
 * debit or credit into zero. Ordering by TransId and then Line_ID, together with the exclusive
 * TransId lower bound, means passing the highest TransId already read continues after it.
 */
using System;
using System.Collections.Generic;
using GaldeZa.Dominio.FonteDeDadosFiscais.DECRED;
using GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF120Contribuicoes;
using GaldeZa.Dominio.Sbo;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Infra.FonteDeDadosFiscais.DECRED
{
    /// <summary>
    /// As linhas dos lançamentos contábeis (JDT1 com o cabeçalho OJDT) da empresa do SAP Business One que a DECRED lê:
    /// o período e a filial da entidade, com o tipo e o CPF ou CNPJ (CRD7, endereço em branco) do parceiro da linha.
    /// </summary>
    public class TodosOsLancamentosContabeisDecred : ITodosOsLancamentosContabeisDecred
    {
        /// <summary>
        /// Only its CompanyDb is read, to name the tables in the query.
        /// </summary>
        private readonly IEmpresaDoSapConectada _empresa;

        public TodosOsLancamentosContabeisDecred(IEmpresaDoSapConectada empresa)
        {
            _empresa = empresa;
        }

        /// <summary>
        /// ultimoTransId is exclusive: passing 0 reads every entry with a positive TransId in the
        /// period.
        /// </summary>
        public List<LancamentosDecred> ObterTodosLancamentosContaveisPor(ParametrosDECRED parametros, int ultimoTransId)
        {
            // CNPJ and CPF come through LEFT JOINs and are DBNull when ShortName matches no OCRD
            // card; Convert.ToString turns DBNull into an empty string, so they arrive as ""
            // rather than null.
            return Connection.Instance.Query(Consulta(_empresa.CompanyDb, parametros, ultimoTransId), reader => new LancamentosDecred
            {
                TransId = Convert.ToInt32(reader["TransId"]),
                StornoToTr = TodasAsLinhasDoLCMDoSAP.Inteiro(reader, "StornoToTr"),
                AutoStorno = Convert.ToString(reader["AutoStorno"]),
                Account = Convert.ToString(reader["Account"]),
                ShortName = Convert.ToString(reader["ShortName"]),
                CardType = reader["CardType"] is DBNull ? null : Convert.ToString(reader["CardType"]),
                CNPJ = Convert.ToString(reader["CNPJ"]),
                CPF = Convert.ToString(reader["CPF"]),
                Debit = reader["Debit"] is DBNull ? 0m : Convert.ToDecimal(reader["Debit"]),
                Credit = reader["Credit"] is DBNull ? 0m : Convert.ToDecimal(reader["Credit"]),
                MesPagamento = Convert.ToDateTime(reader["RefDate"]),
                IdentificacaoFatura = Convert.ToString(reader["Ref1"])
            });
        }

        /// <summary>
        /// Values are written into the SQL text rather than passed as parameters: BPLId and
        /// ultimoTransId as integers, and the dates through LiteraisSql.Data.
        /// </summary>
        public static string Consulta(string companyDb, ParametrosDECRED parametros, int ultimoTransId)
        {
            // A BPLId of zero or less adds no branch condition, so every branch is read; a BPLId
            // of 3 adds AND T1.BPLId = 3, with the column quoted.
            var filial = parametros.BPLId > 0 ? $" AND T1.{"BPLId".Quote()} = {parametros.BPLId}" : string.Empty;
            // The CRD7 join keeps only the partner's tax-id row with a blank Address and AddrType
            // 'S', not its per-address rows. BETWEEN includes both the first and the last date.
            return $"SELECT T1.{"TransId".Quote()}, T0.{"StornoToTr".Quote()}, T0.{"AutoStorno".Quote()}, T1.{"Account".Quote()}, T1.{"ShortName".Quote()}, " +
                   $"T2.{"CardType".Quote()}, T3.{"TaxId0".Quote()} AS {"CNPJ".Quote()}, T3.{"TaxId4".Quote()} AS {"CPF".Quote()}, " +
                   $"T1.{"Debit".Quote()}, T1.{"Credit".Quote()}, T1.{"RefDate".Quote()}, T1.{"Ref1".Quote()} " +
                   $"FROM {companyDb.TblFullName("JDT1")} T1 " +
                   $"INNER JOIN {companyDb.TblFullName("OJDT")} T0 ON T0.{"TransId".Quote()} = T1.{"TransId".Quote()} " +
                   $"LEFT JOIN {companyDb.TblFullName("OCRD")} T2 ON T2.{"CardCode".Quote()} = T1.{"ShortName".Quote()} " +
                   $"LEFT JOIN {companyDb.TblFullName("CRD7")} T3 ON T3.{"CardCode".Quote()} = T2.{"CardCode".Quote()} AND T3.{"Address".Quote()} = '' AND T3.{"AddrType".Quote()} = 'S' " +
                   $"WHERE T1.{"RefDate".Quote()} BETWEEN {LiteraisSql.Data(parametros.DataInicial)} AND {LiteraisSql.Data(parametros.DataFinal)}{filial} " +
                   $"AND T1.{"TransId".Quote()} > {ultimoTransId} ORDER BY T1.{"TransId".Quote()}, T1.{"Line_ID".Quote()}";
        }
    }
}
