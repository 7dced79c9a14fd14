/*
 * Loads every warehouse of the given company database as a dictionary from code to name, through
 * the shared Connection.Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Sbo.Depositos;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Infra.Sbo.Depositos
{
    /// <summary>Os depósitos da empresa do SAP Business One (OWHS), lidos pela conexão do programa.</summary>
    public class TodosOsDepositoSap : ITodosOsDepositoSap
    {
        public Dictionary<string, string> ObterMapeamentoDepositos(string companyDb)
        {
            // ToDictionary throws if two rows share a WhsCode.
            return Connection.Instance.Query($"SELECT {"WhsCode".Quote()}, {"WhsName".Quote()} FROM {companyDb.TblFullName("OWHS")}",
                    reader => new KeyValuePair<string, string>(Convert.ToString(reader["WhsCode"]), Convert.ToString(reader["WhsName"])))
                .ToDictionary(c => c.Key, c => c.Value);
        }
    }
}
