// Substituto da DI API do SAP Business One (SAPbobsCOM.Company). O SAP Business One é um programa
// hospedeiro que não roda aqui: Connect abre o schema da empresa (CompanyDB) no servidor do banco (Server,
// DbUserName, DbPassword) pelo provider do HANA (stubs/Sap.Data.Hana) e confere o usuário na OUSR; os objetos
// gravam nas tabelas da empresa. As falhas ficam em GetLastErrorCode/GetLastErrorDescription, como na DI API.
using System;
using System.Data;
using System.Data.Common;
using Sap.Data.Hana;

namespace SAPbobsCOM
{
    public class Company
    {
        internal const int ErroSemConexao = -1;
        internal const int ErroEmpresa = -2;
        internal const int ErroUsuario = -3;
        internal const int ErroNaGravacao = -4;

        private HanaConnection _conexao;
        private HanaTransaction _transacao;
        private string _novaChave = string.Empty;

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
        public bool InTransaction => _transacao != null;
        public bool Connected => _conexao != null;

        /// <summary>
        /// Password, LicenseServer, UseTrusted, DbServerType and language are never read here. The
        /// DI API logs the user on with Password through the license server; this stub only opens
        /// the HANA connection with the database credentials and checks that UserName has a row in
        /// OUSR.
        /// </summary>
        public int Connect()
        {
            Disconnect();
            var dados = new DbConnectionStringBuilder { ["Server"] = Server, ["UserName"] = DbUserName, ["Password"] = DbPassword, ["CURRENTSCHEMA"] = CompanyDB };
            var conexao = new HanaConnection(dados.ConnectionString);
            try
            {
                conexao.Open();
                _conexao = conexao;
                if (Convert.ToInt32(Escalar("SELECT COUNT(1) FROM SCHEMAS WHERE SCHEMA_NAME = ?", CompanyDB)) == 0)
                    return Desconectar(ErroEmpresa, $"A empresa [{CompanyDB}] não existe no servidor [{Server}].");
                if (Convert.ToInt32(Escalar("SELECT COUNT(1) FROM \"OUSR\" WHERE \"USER_CODE\" = ?", UserName)) == 0)
                    return Desconectar(ErroUsuario, $"O usuário [{UserName}] não existe na empresa [{CompanyDB}].");
                _ultimoErro = 0;
                _ultimaDescricao = string.Empty;
                return 0;
            }
            catch (DbException e)
            {
                return Desconectar(ErroSemConexao, $"A empresa [{CompanyDB}] do servidor [{Server}] não foi conectada: {e.Message}");
            }
        }

        private int Desconectar(int codigo, string descricao)
        {
            Disconnect();
            return Falhar(descricao, codigo);
        }

        public void Disconnect()
        {
            _transacao?.Dispose();
            _transacao = null;
            _conexao?.Dispose();
            _conexao = null;
        }

        public int GetLastErrorCode() => _ultimoErro;

        public string GetLastErrorDescription() => _ultimaDescricao;

        public string GetNewObjectKey() => _novaChave;

        public void StartTransaction()
        {
            if (_conexao == null) throw SemConexao();
            _transacao = (HanaTransaction)_conexao.BeginTransaction();
        }

        public void EndTransaction(BoWfTransOpt endType)
        {
            if (_transacao == null) throw SemConexao();
            if (endType == BoWfTransOpt.wf_Commit) _transacao.Commit();
            else _transacao.Rollback();
            _transacao.Dispose();
            _transacao = null;
        }

        /// <summary>Grava numa transação (a da empresa, se houver): a chave fica em GetNewObjectKey; a falha no erro da empresa.</summary>
        internal int Gravar(string objeto, Func<string> gravacao)
        {
            if (_conexao == null) return Falhar($"{objeto}: a empresa [{CompanyDB}] não está conectada.");
            var propria = _transacao == null;
            if (propria) StartTransaction();
            try
            {
                var chave = gravacao();
                if (propria) EndTransaction(BoWfTransOpt.wf_Commit);
                _novaChave = chave;
                _ultimoErro = 0;
                _ultimaDescricao = string.Empty;
                return 0;
            }
            catch (DbException e)
            {
                if (propria) EndTransaction(BoWfTransOpt.wf_RollBack);
                return Falhar($"{objeto}: {e.Message}", ErroNaGravacao);
            }
        }

        internal int Executar(string sql, params object[] valores)
        {
            using (var cmd = Comando(sql, valores)) return cmd.ExecuteNonQuery();
        }

        internal object Escalar(string sql, params object[] valores)
        {
            using (var cmd = Comando(sql, valores)) return cmd.ExecuteScalar();
        }

        internal DataTable Consultar(string sql, params object[] valores)
        {
            var tabela = new DataTable();
            using (var cmd = Comando(sql, valores))
            using (var leitor = cmd.ExecuteReader())
                tabela.Load(leitor);
            return tabela;
        }

        private HanaCommand Comando(string sql, object[] valores)
        {
            var cmd = new HanaCommand(sql, _conexao) { Transaction = _transacao };
            foreach (var valor in valores)
                cmd.Parameters.Add(new HanaParameter { Value = valor is DateTime d && d == DateTime.MinValue ? null : valor });
            return cmd;
        }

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
                    return new Documents(this, tipo);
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
                // Only the object types listed above are built in this stub; the DI API also
                // returns objects for other types such as oOrders and oQuotations, which throw
                // NotSupportedException here.
                default: throw new NotSupportedException($"Objeto {tipo} não existe no substituto SAPbobsCOM.");
            }
        }

        internal int Falhar(string descricao, int codigo = ErroSemConexao)
        {
            _ultimoErro = codigo;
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
