/*
 * Looks up an OCNT municipality by its IBGE code in the company database and maps the row by
 * column name into MunicipioDoSap.
 */
using System.Linq;
using GaldeZa.Dominio.Sbo.Empresas;
using Obberel.DI;
using Obberel.DI.SqlDialects;

namespace GaldeZa.Dominio.Sbo.Localizacoes
{
    /// <summary>Os municípios do cadastro da empresa do SAP Business One (OCNT), procurados pelo código IBGE.</summary>
    public class TodosOsMunicipiosDoSap : ITodosOsMunicipiosDoSap
    {
        public MunicipioDoSap ObterPor(IEmpresaDoSap empresa, string codigoIbge)
        {
            // FirstOrDefault gives null when no row matches, and the first row when several do.
            return Connection.Instance.Query(Consulta(empresa, codigoIbge), LeitorDeRegistros.Ler<MunicipioDoSap>).FirstOrDefault();
        }

        public static string Consulta(IEmpresaDoSap empresa, string codigoIbge)
        {
            // LiteraisSql.Texto quotes the code and doubles any single quote inside it.
            return $"SELECT {"AbsId".Quote()}, {"Code".Quote()}, {"Name".Quote()}, {"State".Quote()}, {"IbgeCode".Quote()} " +
                   $"FROM {empresa.CompanyDb.TblFullName("OCNT")} WHERE {"IbgeCode".Quote()} = {LiteraisSql.Texto(codigoIbge)}";
        }
    }
}
