/*
 * Reads journal entry lines and headers of the company's SAP Business One database by building SQL
 * text and running it through Connection.Instance.Query with a mapping lambda per row. Both line
 * queries share the WHERE clause that Filtro builds from a ParametrosBuscaLCM, and both order by
 * TransId then Line_ID. The two header queries on OJDT return nothing, without touching the
 * database, when their input lists are empty. Inteiro and Valor turn database nulls into zero.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.Dominio.Sbo;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF120Contribuicoes
{
    /// <summary>As linhas dos lançamentos contábeis da empresa do SAP Business One (JDT1 com o cabeçalho OJDT).</summary>
    public class TodasAsLinhasDoLCMDoSAP : ITodasAsLinhasDoLCMDoSAP
    {
        /// <summary>
        /// Only BPLId, Debit and Credit pass through Inteiro or Valor and so read a null as 0;
        /// TransId, Line_ID and RefDate are converted directly, so a null in them makes Convert
        /// throw, while Convert.ToString turns a null text column into an empty string.
        /// </summary>
        public IEnumerable<LinhaLancamentoContabilSap> ObterTodasAsLinhasDoLCMDoSAPPorContaContabil(ParametrosBuscaLCM parametros)
        {
            var sql = $"SELECT T1.{"TransId".Quote()}, T1.{"Line_ID".Quote()}, T1.{"Account".Quote()}, T1.{"BPLId".Quote()}, T1.{"RefDate".Quote()}, " +
                      $"T1.{"Debit".Quote()}, T1.{"Credit".Quote()}, T1.{"LineMemo".Quote()}, T1.{"ProfitCode".Quote()} " +
                      $"FROM {parametros.CompanyDb.TblFullName("JDT1")} T1 WHERE {Filtro(parametros)} ORDER BY T1.{"TransId".Quote()}, T1.{"Line_ID".Quote()}";
            return Connection.Instance.Query(sql, reader => new LinhaLancamentoContabilSap
            {
                TransId = Convert.ToInt32(reader["TransId"]),
                Line_ID = Convert.ToInt32(reader["Line_ID"]),
                Account = Convert.ToString(reader["Account"]),
                BPLId = Inteiro(reader, "BPLId"),
                RefDate = Convert.ToDateTime(reader["RefDate"]),
                Debit = Valor(reader, "Debit"),
                Credit = Valor(reader, "Credit"),
                LineMemo = Convert.ToString(reader["LineMemo"]),
                ProfitCode = Convert.ToString(reader["ProfitCode"])
            });
        }

        /// <summary>As colunas padrão de JDT1 e OJDT; os campos de usuário da linha não têm nome nos arquivos e ficam vazios.</summary>
        public IEnumerable<LinhaLancamentoContabilComCamposUsuario> ObterTodasAsLinhasDoLCMDoSAPPorContaContabil(List<int> bplIds, DateTime dataInicial, DateTime dataFinal, string contaContabil, string companyDb)
        {
            // The single account is wrapped in an array so that the shared Filtro can be reused;
            // bplIds must not be null because ToArray is called on it, and an empty or null
            // account string adds no account filter at all.
            var parametros = new ParametrosBuscaLCM { CompanyDb = companyDb, DataInicial = dataInicial, DataFinal = dataFinal, BPLIds = bplIds.ToArray(), ContasContabeis = new[] { contaContabil } };
            // Each name here is both the selected JDT1 column and the name of the property that
            // receives it, so adding a column needs a property of exactly the same name; otherwise
            // GetProperty returns null and SetValue fails.
            var colunas = new[] { "TransId", "Line_ID", "TransType", "TransCode", "Indicator", "RefDate", "TaxDate", "DueDate", "Account", "ShortName", "ContraAct", "LineMemo", "DebCred",
                "Debit", "Credit", "BalDueDeb", "BalDueCred", "BalFcDeb", "BalFcCred", "ExtrMatch", "BPLId", "Project", "ProfitCode" };
            var sql = $"SELECT {string.Join(", ", colunas.Select(c => "T1." + c.Quote()))} FROM {companyDb.TblFullName("JDT1")} T1 WHERE {Filtro(parametros)} " +
                      $"ORDER BY T1.{"TransId".Quote()}, T1.{"Line_ID".Quote()}";
            return Connection.Instance.Query(sql, reader =>
            {
                var linha = new LinhaLancamentoContabilComCamposUsuario();
                foreach (var coluna in colunas)
                {
                    // The property is looked up by reflection for every column of every row,
                    // matching the name case-sensitively.
                    var propriedade = typeof(LinhaLancamentoContabilComCamposUsuario).GetProperty(coluna);
                    var valor = reader[coluna];
                    // A null column leaves the property at its default; text goes through
                    // Convert.ToString and every other value through Convert.ChangeType to the
                    // property's type.
                    if (!(valor is DBNull))
                        propriedade.SetValue(linha, propriedade.PropertyType == typeof(string) ? Convert.ToString(valor) : Convert.ChangeType(valor, propriedade.PropertyType));
                }
                return linha;
            });
        }

        /// <summary>Os lançamentos, entre os dados, que um estorno (OJDT.StornoToTr) aponta.</summary>
        public List<int> ObterTransIdsDeLCMSCanceladosPorDocEntry(ParametrosBuscaLCM parametros, int[] docEntrys)
        {
            // Returns early because an empty list would produce "IN ()", which is not valid SQL.
            if (docEntrys == null || docEntrys.Length == 0)
                return new List<int>();
            // Only CompanyDb is read from parametros; the values are matched against
            // OJDT.StornoToTr, and DISTINCT keeps a value once even when several entries point to
            // it.
            var sql = $"SELECT DISTINCT {"StornoToTr".Quote()} FROM {parametros.CompanyDb.TblFullName("OJDT")} " +
                      $"WHERE {"StornoToTr".Quote()} IN ({string.Join(", ", docEntrys.Distinct())})";
            return Connection.Instance.Query(sql, reader => Convert.ToInt32(reader[0]));
        }

        /// <summary>Os lançamentos (OJDT) que um documento gerou: o tipo de transação é o tipo do objeto e CreatedBy o DocEntry do documento.</summary>
        public IEnumerable<(string DocEntry, string ObjType)> ObterLcmsExistentesEmLote(string companyDb, string[] docEntries, string[] objTypes)
        {
            if (docEntries == null || docEntries.Length == 0 || objTypes == null || objTypes.Length == 0)
                return new List<(string, string)>();
            // The docEntries are parsed with int.Parse, so a non-numeric value throws before any
            // query; the two IN lists are independent, so any existing combination of a listed
            // DocEntry and a listed type comes back, not only the pairs given at the same
            // position.
            var sql = $"SELECT DISTINCT {"CreatedBy".Quote()}, {"TransType".Quote()} FROM {companyDb.TblFullName("OJDT")} " +
                      $"WHERE {"CreatedBy".Quote()} IN ({string.Join(", ", docEntries.Select(int.Parse).Distinct())}) AND {"TransType".Quote()} IN ({LiteraisSql.Textos(objTypes)})";
            return Connection.Instance.Query(sql, reader => (Convert.ToString(reader[0]), Convert.ToString(reader[1])));
        }

        /// <summary>O filtro das linhas (alias T1 de JDT1): período pela data de lançamento e, quando dados, filiais, contas e tipo de transação.</summary>
        public static string Filtro(ParametrosBuscaLCM parametros)
        {
            // BETWEEN includes both dates; each optional clause is appended with AND, for example
            // BPLIds {1, 1, 2} and accounts {"X", ""} add "BPLId IN (1, 2)" and an Account IN list
            // holding only "X".
            var filtro = $"T1.{"RefDate".Quote()} BETWEEN {LiteraisSql.Data(parametros.DataInicial)} AND {LiteraisSql.Data(parametros.DataFinal)}";
            if (parametros.BPLIds != null && parametros.BPLIds.Length > 0)
                filtro += $" AND T1.{"BPLId".Quote()} IN ({string.Join(", ", parametros.BPLIds.Distinct())})";
            var contas = (parametros.ContasContabeis ?? new string[0]).Where(c => !string.IsNullOrEmpty(c)).ToArray();
            if (contas.Length > 0)
                filtro += $" AND T1.{"Account".Quote()} IN ({LiteraisSql.Textos(contas)})";
            if (!string.IsNullOrEmpty(parametros.TipoTransacao))
                filtro += $" AND T1.{"TransType".Quote()} = {LiteraisSql.Texto(parametros.TipoTransacao)}";
            return filtro;
        }

        /// <summary>
        /// A null column gives 0 instead of the exception Convert.ToInt32 would raise for DBNull.
        /// </summary>
        internal static int Inteiro(IDataRecord reader, string coluna) => reader[coluna] is DBNull ? 0 : Convert.ToInt32(reader[coluna]);

        internal static decimal Valor(IDataRecord reader, string coluna) => reader[coluna] is DBNull ? 0m : Convert.ToDecimal(reader[coluna]);
    }
}
