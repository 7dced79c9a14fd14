/*
 * Reads every row of the ITM3 table in the connected company's database, with no filter, and maps
 * each row to a NaturezaITM3 holding the item code, the income-nature code and the description;
 * the table name comes from the company's CompanyDb.
 */
using System;
using System.Collections.Generic;
using GaldeZa.Dominio.Relatorios.LivrosFiscais.RelatorioSaidasDirb.Modelo;
using GaldeZa.Dominio.Relatorios.LivrosFiscais.RelatorioSaidasDirb.Servico;
using GaldeZa.Dominio.Sbo;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace TaxOne.Infra.FonteDeDadosFiscais.DIRBI
{
    /// <summary>As naturezas da receita do cadastro dos itens (ITM3) na empresa do SAP Business One.</summary>
    public class TodosOsCodigosNaturezaDirbi : ICodigoNaturezaDirbi
    {
        private readonly IEmpresaDoSapConectada _empresa;

        public TodosOsCodigosNaturezaDirbi(IEmpresaDoSapConectada empresa)
        {
            _empresa = empresa;
        }

        public List<NaturezaITM3> ObterCodigoNatureza()
        {
            // A DBNull IncNature becomes null, while ItemCode and Descr go through
            // Convert.ToString, which turns DBNull into an empty string, so only the nature keeps
            // a missing value apart from an empty one.
            return Connection.Instance.Query($"SELECT {"ItemCode".Quote()}, {"IncNature".Quote()}, {"Descr".Quote()} FROM {_empresa.CompanyDb.TblFullName("ITM3")}", reader => new NaturezaITM3
            {
                ItemCode = Convert.ToString(reader["ItemCode"]),
                IncNature = reader["IncNature"] is DBNull ? null : Convert.ToString(reader["IncNature"]),
                Descr = Convert.ToString(reader["Descr"])
            });
        }
    }
}
