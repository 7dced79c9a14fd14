/*
 * Inserts a marked block into a company's TransNotice procedure, whose name comes from
 * AlterProcedure.SpNames, so that each notification's parameters are forwarded to the
 * TransNoticeNfse procedure. Update picks HANA or SQL Server text from the shared connection. Both
 * builders qualify the call with the add-on database name unless it is the company's own database.
 * Create runs Update only when Exists returns false, and TransService calls Create for each
 * company in turn.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.Nfse.TransNotice
{
    public class TransNoticeUpdate
    {
        private readonly AlterProcedure _altProc = new AlterProcedure();
        private static readonly string PROC_NAME = AlterProcedure.SpNames.TransNotice;

        /// <summary>
        /// These two lines bound the inserted block. Both builders pass them to UpdateProc, and
        /// Exists is given the start one.
        /// </summary>
        const string START_TEXT = "--Start TaxOneInvoice";
        const string END_TEXT = "--End TaxOneInvoice";
        
        public bool Exists(string pCompanyDb)
        {
            return _altProc.Exists(PROC_NAME, pCompanyDb, START_TEXT);
        }
        
        public void Update(string pCompanyDb)
        {
            if (Obberel.DI.Connection.Instance.IsHana)
            {
                UpdateHana(pCompanyDb);
                return;
            }

            UpdateSql(pCompanyDb);
        }
        
        public void UpdateHana(string pCompanyDb)
        {
            
            var proc = new StringBuilder();
            var dbName = new DBTaxOne().DataBaseName;
            // The comparison ignores case, so a DBTaxOne name of ABC and a company database of abc
            // count as the same database, and the call below is left unqualified.
            var isTaxOneDatabase = dbName.Equals(pCompanyDb, StringComparison.CurrentCultureIgnoreCase);

            proc.AppendLine();
            // The current schema is read into db_invname, and the call then passes that variable
            // as its first argument.
            proc.AppendLine("SELECT CURRENT_SCHEMA INTO db_invname FROM DUMMY;");
            
            if (isTaxOneDatabase)
            {
                proc.AppendFormat("Call \"TransNoticeNfse\" \n");
            }
            else
            {
                proc.AppendFormat("Call \"{0}\".\"TransNoticeNfse\" \n", dbName);
            }
            
            proc.AppendLine("\t(:db_invname, :object_type, :transaction_type, :num_of_cols_in_key");
            proc.AppendLine("\t,:list_of_key_cols_tab_del, :list_of_cols_val_tab_del);");
            proc.AppendLine();
            
            // The db_invname declaration is added to the procedure before the block that assigns
            // it is written in.
            _altProc.AddVariablesToHanaProcedure(PROC_NAME, pCompanyDb, new []{"db_invname nvarchar(128)"});
            _altProc.UpdateProc(PROC_NAME, pCompanyDb, START_TEXT, END_TEXT, proc);
        }

        public void UpdateSql(string pCompanyDb)
        {
            var proc = new StringBuilder();
            var dbName = new DBTaxOne().DataBaseName;
            var isTaxOneDatabase = dbName.Equals(pCompanyDb, StringComparison.CurrentCultureIgnoreCase);

            proc.AppendLine();
            proc.AppendLine("declare @dbNameTaxInv nvarchar(128)");
            // db_Name() returns the database the procedure runs in, and that value goes to
            // TransNoticeNfse as the first argument.
            proc.AppendLine("SET @dbNameTaxInv = db_Name()");

            if (isTaxOneDatabase)
            {
                proc.AppendFormat("EXECUTE [TransNoticeNfse] \n");
            }
            else
            {
                // The database..name form finds the procedure in the default schema of the add-on
                // database.
                proc.AppendFormat("EXECUTE [{0}]..[TransNoticeNfse] \n", dbName);
            }

            proc.AppendLine("\t@dbNameTaxInv, @object_type, @transaction_type, @num_of_cols_in_key");
            proc.AppendLine("\t,@list_of_key_cols_tab_del, @list_of_cols_val_tab_del");
            proc.AppendLine();
            
            _altProc.UpdateProc(PROC_NAME, pCompanyDb, START_TEXT, END_TEXT,  proc);
        }

        internal void Create(string companyDb)
        {
            // This guard keeps repeated calls for the same company from writing the block a second
            // time.
            if (!Exists(companyDb))
            {
                Update(companyDb);
            }
        }
    }
    
    public static class TransService
    {
        public static void CreateIfNotExists(List<string> pCompanies)
        {
            foreach (var company in pCompanies)
            {
                CreateIfNotExists(company);
            }
        }

        public static void CreateIfNotExists(string companyDb)
        {
            CreateNotification(companyDb);
        }

        private static void CreateNotification(string companyDb)
        {
            // A new TransNoticeUpdate is created for each company. It holds no per-company state,
            // only the name constants and an AlterProcedure.
            var transNoticeUpdate = new TransNoticeUpdate();
            transNoticeUpdate.Create(companyDb);
        }
    }
}
