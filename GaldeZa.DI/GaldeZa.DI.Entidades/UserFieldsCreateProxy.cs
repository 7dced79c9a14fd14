using Obberel.DI;

namespace GaldeZa.DI.Entidades
{
    /// <summary>Os campos de usuário da empresa do SAP Business One: um campo de usuário é a coluna U_ do campo na tabela do SAP.</summary>
    public class UserFieldsCreateProxy
    {
        private readonly SAPbobsCOM.Company _company;

        public UserFieldsCreateProxy(SAPbobsCOM.Company company)
        {
            _company = company;
        }

        public bool ExistUserField(string tabela, string campo) => Connection.Instance.ExistsColumn(_company.CompanyDB, tabela, "U_" + campo);
    }
}
