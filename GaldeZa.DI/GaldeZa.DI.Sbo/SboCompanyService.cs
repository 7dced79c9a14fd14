/*
 * Keeps one shared dictionary from company database name to a connected SAP Business One DI API
 * Company. AddCompany connects a database once: GetDiCompany takes server and database credentials
 * from Connection.Instance and user credentials from the Entidade, connects, records the session
 * in EntidadeUsuarioConectado and joins any open transaction. StartTransaction and EndTransaction
 * act on every stored company and set the InTransaction flag, so a company added while the flag is
 * set starts its own transaction as it connects. DisconectAllCompany disconnects and empties the
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SAPbobsCOM;
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Version;
using Obberel.DI.Util.DBAdapter;
using GaldeZa.DI.Entidades;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.Sbo
{
    public class SboCompanyService : Dictionary<string, Company>
    {
        private static readonly ILog Log = LogFactory.GetLog(typeof(SboCompanyService).ToString());

        /// <summary>
        /// The constructor is private, so the instance is obtained through
        /// Singleton&lt;SboCompanyService&gt;.Instance.
        /// </summary>
        private SboCompanyService()
        {
        }

        public static SboCompanyService Instance => Singleton<SboCompanyService>.Instance;

        public void AddCompany(Entidade pEntidade)
        {
            Log.DebugFormat("Adicionando a base de dados [{0}] a lista de empresas", pEntidade.CompanyDb);
            // A database that is already present is neither reconnected nor replaced. If the
            // connection fails, the exception propagates and nothing is added.
            if (!Instance.ContainsKey(pEntidade.CompanyDb))
            {
                Add(pEntidade.CompanyDb, GetDiCompany(pEntidade));
            }
        }

        private Company GetDiCompany(Entidade pCompany)
        {
            Log.DebugFormat("Iniciando Conexão com : [{0}]", pCompany.CompanyDb);
            Company company = new CompanyClass();
            try
            {
                company.Server = Connection.Instance.ConnectionParameter.Server;
                company.CompanyDB = pCompany.CompanyDb;
                company.UserName = pCompany.UserName;
                company.Password = pCompany.Password;
                company.DbPassword = Connection.Instance.ConnectionParameter.DBPassword;
                company.DbUserName = Connection.Instance.ConnectionParameter.DBUser;
                // The license server is looked up and assigned only when EqualOrMoreThenSap92Pl05
                // returns false.
                if (!SboVersion.EqualOrMoreThenSap92Pl05())
                {
                    company.LicenseServer = GetLicenseServer();
                }

                company.UseTrusted = false;
                company.DbServerType = GetDbServerType();
                company.language = BoSuppLangs.ln_Portuguese_Br;
                company.XmlExportType = BoXmlExportTypes.xet_ExportImportMode;
                company.XMLAsString = true;

                // Connect returns 0 on success. Any other result is turned into an exception that
                // carries the DI error code and description.
                if (company.Connect() != 0)
                {
                    throw new Exception(
                        "Não foi possível conectar a empresa [" + pCompany.CompanyDb + "] :  " +
                        $"[{company.GetLastErrorCode()}]-[{company.GetLastErrorDescription()}]");
                }

                // This must come after Connect, because the registration runs its queries through
                // this company.
                SetEntityUserConected(pCompany, company);
                
                // A company that connects while the service-wide flag is set starts its own
                // transaction, so it joins the others.
                if (InTransaction)
                    StartTransaction(company);

                Log.DebugFormat("Conectado na base : [{0}]", pCompany.CompanyDb);
            }
            catch (Exception ex)
            {
                Log.Fatal(ex.Message, ex);
                // The error is logged as fatal and rethrown. The Company is not returned, so
                // AddCompany never stores it.
                throw;
            }

            return company;
        }

        internal void SetEntityUserConected(Entidade entidade, Company pSboCompany)
        {
            // Cloud entities keep the table in their own company database, and the others use the
            // DBTaxOne database.
            var dbTaxOneName = entidade.IsCloud ? entidade.CompanyDb : new DBTaxOne().DataBaseName;
            // If the table is missing, the registration is skipped without an error.
            if (!ExistTable(dbTaxOneName, "EntidadeUsuarioConectado"))
            {
                return;
            }
            // @@SPID is the SQL session id of this connection. Any older row with the same id is
            // deleted first, so each session has at most one row. For example, with session 57 the
            // rows where ProcessId=57 are removed and one new row is inserted.
            var processId = pSboCompany.SqlExecuteScalar<int>("Select @@SPID");
            // The name goes inside brackets, so ']' is doubled: "a]b" becomes "a]]b".
            var dbName = EscapeIdentifier(dbTaxOneName);

            pSboCompany.DoQuery($"Delete From [{dbName}]..EntidadeUsuarioConectado Where ProcessId={processId}");

            var sqlInsert = "Insert Into [" + dbName + "]..EntidadeUsuarioConectado (EntidadeId, CompanyDb, Host, UserName, ProcessId) " +
                            $"values ('{entidade.ID}','{EscapeLiteral(pSboCompany.CompanyDB)}','{EscapeLiteral(Environment.MachineName)}','{EscapeLiteral(pSboCompany.UserName)}',{processId})";
            pSboCompany.DoQuery(sqlInsert);
        }

        private static string EscapeLiteral(string value)
        {
            // Doubles single quotes for use inside a quoted SQL literal: "a'b" becomes "a''b".
            // Null stays null and is written as empty text.
            return value?.Replace("'", "''");
        }

        private static string EscapeIdentifier(string value)
        {
            return value?.Replace("]", "]]");
        }

        private bool ExistTable(string dbName, string tabelName)
        {
            return Connection.Instance.ExistsTable(dbName, tabelName);
        }

        private static BoDataServerTypes GetDbServerType()
        {
            if (Connection.Instance.ConnectionParameter.DbServerType == DbServerType.HANA)
            {
                return BoDataServerTypes.dst_HANADB;
            }

            // Only the first two characters of the product version are used. "15.0.2000.5" gives
            // "15" and so MSSQL2019, while "9.00.5000" gives "9." and falls to the default
            // MSSQL2005.
            var versao = Connection.Instance.SqlExecuteScalar<string>("SELECT SERVERPROPERTY('productversion')").Substring(0, 2);

            switch (versao)
            {
                case "16": return BoDataServerTypes.dst_MSSQL2022;
                case "15": return BoDataServerTypes.dst_MSSQL2019;
                case "14": return BoDataServerTypes.dst_MSSQL2017;
                case "13": return BoDataServerTypes.dst_MSSQL2016;
                case "12": return BoDataServerTypes.dst_MSSQL2014;
                case "11": return BoDataServerTypes.dst_MSSQL2012;
                case "10": return BoDataServerTypes.dst_MSSQL2008;
                default: return BoDataServerTypes.dst_MSSQL2005;
            }
        }
        
        private static string GetLicenseServer()
        {
            // The first license server returned is used, and an exception is thrown when there is
            // none.
            var server = new LicenseServer().GetAll().FirstOrDefault();
            if (server == null)
            {
                throw new Exception("Servidor de licença não foi encontrado no SAP");
            }

            return server.LSRV;
        }

        public bool DisconectAllCompany()
        {
            foreach (var company in Values)
            {
                // Every company is disconnected before any entry is removed.
                company.Disconnect();
            }

            // ToList takes a snapshot of the keys, because removing entries while enumerating Keys
            // directly would throw.
            foreach (var key in Keys.ToList())
            {
                Remove(key);
            }

            // Forces a full collection and waits for pending finalizers before returning. The
            // method always returns true.
            GC.Collect();
            GC.WaitForFullGCComplete();
            GC.WaitForPendingFinalizers();

            return true;
        }

        /// <summary>
        /// The flag is set first so that companies added later also start transactions. A company
        /// that already has an open transaction has it committed before a new one starts.
        /// </summary>
        public void StartTransaction()
        {
            InTransaction = true;
            foreach (var comp in Values)
            {
                if (comp.InTransaction)
                {
                    comp.EndTransaction(BoWfTransOpt.wf_Commit);
                }

                StartTransaction(comp);
            }
        }

        private static void StartTransaction(Company pSboCompany)
        {
            pSboCompany.StartTransaction();
        }

        /// <summary>
        /// The flag is cleared, and each company with an open transaction ends it with the given
        /// option, for example wf_Commit or wf_RollBack.
        /// </summary>
        public void EndTransaction(BoWfTransOpt pTrans)
        {
            InTransaction = false;
            foreach (var comp in Values)
            {
                if (comp.InTransaction)
                {
                    comp.EndTransaction(pTrans);
                }
            }
        }

        /// <summary>
        /// Service-wide flag, separate from each Company's own InTransaction.
        /// </summary>
        public bool InTransaction { get; private set; }
    }
}
