namespace GaldeZa.Dominio.Sbo.Empresas
{
    /// <summary>
    /// Empresa (banco de dados da companhia) do SAP Business One em que as consultas são feitas.
    /// </summary>
    public interface IEmpresaDoSap
    {
        string CompanyDb { get; set; }
    }

    /// <summary>
    /// Empresa do SAP Business One à qual o produto está conectado.
    /// </summary>
    public interface IEmpresaDoSapConectada : IEmpresaDoSap
    {
    }

    public class EmpresaDoSap : IEmpresaDoSap
    {
        public string CompanyDb { get; set; }
    }

    public class EmpresaDoSapConectada : EmpresaDoSap, IEmpresaDoSapConectada
    {
        public EmpresaDoSapConectada()
        {
        }

        public EmpresaDoSapConectada(string companyDb)
        {
            CompanyDb = companyDb;
        }
    }
}
