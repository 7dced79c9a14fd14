/*
 * Reads SAP Business One business partners from the company database through Connection.Instance.
 * Consulta builds the SQL for one CardCode, joining OCRD to its CRD7 row, and Ler turns each
 * returned record into a ParceiroDoSap. Both receive the same list of user field names, so the
 * columns the query selects are exactly the ones Ler reads back. A second method returns every
 * partner's name keyed by CardCode.
 */
using System;
using System.Data;
using System.Linq;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.Sbo.Parceiros
{
    /// <summary>
    /// Os parceiros de negócios da empresa do SAP Business One (OCRD) com a identificação fiscal do próprio parceiro
    /// (a linha de CRD7 sem endereço) e os campos de usuário pedidos.
    /// </summary>
    public class TodosOsParceirosDoSap : ITodosOsParceirosDoSap
    {
        public ParceiroDoSap ObterComCampoDeUsuario(IEmpresaDoSap empresa, string cardCode, params string[] camposDeUsuario)
        {
            // FirstOrDefault gives null when no partner has that CardCode. If more than one CRD7
            // row has an empty address, several rows come back and only the first is kept.
            return Connection.Instance.Query(Consulta(empresa, cardCode, camposDeUsuario), reader => Ler(reader, camposDeUsuario)).FirstOrDefault();
        }

        public System.Collections.Generic.Dictionary<string, string> ObterMapeamentoParceiros(string companyDb)
        {
            // ToDictionary throws if two rows give the same CardCode. A null CardCode becomes the
            // empty string through Convert.ToString.
            return Connection.Instance.Query($"SELECT {"CardCode".Quote()}, {"CardName".Quote()} FROM {companyDb.TblFullName("OCRD")}",
                    reader => new System.Collections.Generic.KeyValuePair<string, string>(Convert.ToString(reader["CardCode"]), Convert.ToString(reader["CardName"])))
                .ToDictionary(c => c.Key, c => c.Value);
        }

        public static string Consulta(IEmpresaDoSap empresa, string cardCode, params string[] camposDeUsuario)
        {
            var colunas = new[] { "CardCode", "CardName", "CardType", "DebPayAcct" }.Select(c => "T0." + c.Quote())
                .Concat(new[] { "TaxId0", "TaxId1", "TaxId3", "TaxId4", "CNAEId" }.Select(c => "T1." + c.Quote()))
                .Concat((camposDeUsuario ?? new string[0]).Select(c => "T0." + c.Quote()));
            return $"SELECT {string.Join(", ", colunas)} FROM {empresa.CompanyDb.TblFullName("OCRD")} T0 " +
                   $"LEFT JOIN {empresa.CompanyDb.TblFullName("CRD7")} T1 ON T1.{"CardCode".Quote()} = T0.{"CardCode".Quote()} AND COALESCE(T1.{"Address".Quote()}, '') = '' " +
                   $"WHERE T0.{"CardCode".Quote()} = {LiteraisSql.Texto(cardCode)}";
        }

        private static ParceiroDoSap Ler(IDataRecord reader, string[] camposDeUsuario)
        {
            // Convert.ToString turns DBNull into an empty string, so missing tax ids read as "".
            // Only CNAEId is checked and left null.
            var parceiro = new ParceiroDoSap
            {
                CardCode = Convert.ToString(reader["CardCode"]),
                CardName = Convert.ToString(reader["CardName"]),
                CardType = Convert.ToString(reader["CardType"]),
                DebPayAcct = Convert.ToString(reader["DebPayAcct"]),
                IdentificadorFiscalDoParceiro = new IdentificadorFiscalDoParceiro
                {
                    TaxId0 = Convert.ToString(reader["TaxId0"]),
                    TaxId1 = Convert.ToString(reader["TaxId1"]),
                    TaxId3 = Convert.ToString(reader["TaxId3"]),
                    TaxId4 = Convert.ToString(reader["TaxId4"]),
                    CNAEId = reader["CNAEId"] is DBNull ? (int?)null : Convert.ToInt32(reader["CNAEId"])
                }
            };
            // A null field list adds nothing here, just as it adds no columns in Consulta. A null
            // value is stored under its key rather than leaving the key out.
            foreach (var campo in camposDeUsuario ?? new string[0])
                parceiro.CamposDeUsuario[campo] = reader[campo] is DBNull ? null : reader[campo];
            return parceiro;
        }
    }
}
