// Substituto da DI API do SAP Business One (SAPbobsCOM.Company). O SAP Business One é um programa
// hospedeiro que não roda aqui: esta empresa guarda o que o produto lhe passa, não se conecta a
// nada e diz isso em GetLastErrorCode/GetLastErrorDescription, como a DI API faz quando falha.
using System;

namespace SAPbobsCOM
{
    public class Company
    {
        internal const int ErroSemConexao = -1;

        private int _ultimoErro;
        private string _ultimaDescricao = string.Empty;

        public string Server { get; set; }
        public string CompanyDB { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string DbUserName { get; set; }
        public string DbPassword { get; set; }
        public string LicenseServer { get; set; }
        public bool UseTrusted { get; set; }
        public BoDataServerTypes DbServerType { get; set; }
        public BoSuppLangs language { get; set; }
        public BoXmlExportTypes XmlExportType { get; set; }
        public bool XMLAsString { get; set; }
        public bool InTransaction => false;

        public int Connect()
        {
            return Falhar($"A DI API do SAP Business One não está nesta máquina: a empresa [{CompanyDB}] do servidor [{Server}] não foi conectada (substituto SAPbobsCOM).");
        }

        public void Disconnect()
        {
        }

        public int GetLastErrorCode() => _ultimoErro;

        public string GetLastErrorDescription() => _ultimaDescricao;

        public string GetNewObjectKey() => string.Empty;

        public void StartTransaction() => throw SemConexao();

        public void EndTransaction(BoWfTransOpt endType) => throw SemConexao();

        public CompanyService GetCompanyService() => new CompanyService(this);

        public object GetBusinessObject(BoObjectTypes tipo)
        {
            switch (tipo)
            {
                case BoObjectTypes.oInvoices:
                case BoObjectTypes.oCreditNotes:
                case BoObjectTypes.oReturns:
                case BoObjectTypes.oPurchaseInvoices:
                case BoObjectTypes.oPurchaseCreditNotes:
                case BoObjectTypes.oPurchaseReturns:
                case BoObjectTypes.oDrafts:
                    return new Documents(this);
                case BoObjectTypes.oJournalEntries: return new JournalEntries(this);
                case BoObjectTypes.oItems: return new Items(this);
                case BoObjectTypes.oBusinessPartners: return new BusinessPartners(this);
                case BoObjectTypes.oAlternateCatNum: return new AlternateCatNum(this);
                case BoObjectTypes.oUserTables: return new UserTablesMD(this);
                case BoObjectTypes.oUserFields: return new UserFieldsMD(this);
                case BoObjectTypes.oUserObjectsMD: return new UserObjectsMD(this);
                case BoObjectTypes.oUserQueries: return new UserQueries(this);
                case BoObjectTypes.oQueryCategories: return new QueryCategories(this);
                case BoObjectTypes.oFormattedSearches: return new FormattedSearches(this);
                case BoObjectTypes.BoRecordset: return new Recordset(this);
                default: throw new NotSupportedException($"Objeto {tipo} não existe no substituto SAPbobsCOM.");
            }
        }

        internal int Falhar(string descricao)
        {
            _ultimoErro = ErroSemConexao;
            _ultimaDescricao = descricao;
            return _ultimoErro;
        }

        internal InvalidOperationException SemConexao()
        {
            Falhar($"A empresa [{CompanyDB}] não está conectada: a DI API do SAP Business One não está nesta máquina (substituto SAPbobsCOM).");
            return new InvalidOperationException(_ultimaDescricao);
        }
    }

    public class CompanyClass : Company
    {
    }
}
