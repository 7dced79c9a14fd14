/*
 * Creates, checks, updates and removes user-defined objects in an SAP Business One company through
 * the DI API's UserObjectsMD object. Exists reads the OUDO table directly with SQL through
 * Connection.Instance, and AddIfNotExists, DeleteUdo and UpdateFormSrf call it first so that they
 * only act when the code's presence is as expected. AddUdo works on the injected Company, or, when
 * an Entidade was supplied, on a second Company that GetDiCompany connects. That second connection
 * is disconnected and released in finally. Every UserObjectsMD obtained is released through
 * CompanyExtentions.ReleaseCom whether the call succeeds or throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI.B1.Version;
using Obberel.DI;
using SAPbobsCOM;
using A = GaldeZa.DI.SboUserTables;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sbo;

namespace GaldeZa.DI.SboUserTables
{
    public class UdoService
    {
        /// <summary>
        /// _company is used for the Exists query, DeleteUdo, UpdateFormSrf and GetUserObjects, even
        /// when _entidade is set; only AddUdo switches connections.
        /// </summary>
        private readonly Company _company;
        private readonly Entidade _entidade;

        public UdoService(Company company, Entidade entidade = null)
        {
            _company = company;
            _entidade = entidade;
        }

        /// <summary>
        /// A null code becomes empty, and single quotes are doubled so the value stays inside the
        /// SQL literal, e.g. A'B becomes A''B. SQL Server addresses the table as "db"..OUDO, while
        /// HANA needs "db".OUDO.
        /// </summary>
        public bool Exists(string codeForUdo)
        {
            var code = (codeForUdo ?? string.Empty).Replace("'", "''");

            var sql = "Select Count('A') AS Count From \"" + _company.CompanyDB + "\"..OUDO Where \"Code\" = '" + code + "'";

            if (Connection.Instance.IsHana)
            {
                sql = "Select Count('A') AS Count From \"" + _company.CompanyDB + "\".OUDO Where \"Code\" = '" + code +
                      "'";
            }

            return Connection.Instance.SqlExecuteScalar<int>(sql) > 0;
        }

        /// <summary>
        /// The parameter is a Udo despite its name. The existence check runs against _company's
        /// database, while AddUdo may write to the Entidade's database.
        /// </summary>
        public void AddIfNotExists(Udo userField)
        {
            if (!Exists(userField.Code))
                AddUdo(userField);
        } 

        public void AddUdo(Udo udo)
        {
            // When _entidade is null the injected company is used and is never disconnected below;
            // otherwise a new connection is opened just for this call.
            var diCompany = _entidade == null ? _company : GetDiCompany(_entidade);

            UserObjectsMD oUserObjectMd = null;

            try
            {
                oUserObjectMd = (UserObjectsMD)diCompany.GetBusinessObject(BoObjectTypes.oUserObjectsMD);

                oUserObjectMd.Code = udo.Code;
                oUserObjectMd.Name = udo.Name;
                oUserObjectMd.TableName = udo.TableName;
                oUserObjectMd.CanCancel = udo.Cancel;
                oUserObjectMd.CanClose = udo.Close;
                oUserObjectMd.CanCreateDefaultForm = udo.CreateDefaultForm;
                oUserObjectMd.EnableEnhancedForm = udo.EnableEnhancedform;
                oUserObjectMd.CanDelete = udo.Delete;
                oUserObjectMd.CanYearTransfer = udo.YearTransfer;
                oUserObjectMd.ManageSeries = udo.ManageSeries;
                oUserObjectMd.ObjectType = udo.ObjectType;
                
                // CanFind and CanCreateDefaultForm are assigned before the helper calls, which
                // read udo.Find and udo.CreateDefaultForm to decide whether to fill column lists.
                oUserObjectMd.CanFind = udo.Find;
                CreateDefaultFormIfNeeded(oUserObjectMd, udo);
                CreateFindFormIfNeeded(oUserObjectMd, udo);

                // FormSRF is left untouched unless udo.FromSrf has content.
                if (!string.IsNullOrEmpty(udo.FromSrf))
                    oUserObjectMd.FormSRF = udo.FromSrf;

                // Add returns 0 on success; any other value leads to ThrowLastError with a context
                // string naming the code and table.
                if (oUserObjectMd.Add() == 0)
                    return;

                diCompany.ThrowLastError("Criação de UDO [" + udo.Code + ":" + udo.TableName + "]");
            }
            finally
            {
                CompanyExtentions.ReleaseCom(oUserObjectMd);
                // ReferenceEquals keeps the shared company connected and releases only the
                // connection that GetDiCompany opened.
                if (!ReferenceEquals(diCompany, _company))
                {
                    diCompany.Disconnect();
                    CompanyExtentions.ReleaseCom(diCompany);
                }
            }
        }

        /// <summary>
        /// Server, DB user and DB password come from the current Obberel connection parameters,
        /// while the company database, user name and password come from the Entidade. LicenseServer
        /// is set only when SboVersion.EqualOrMoreThenSap92Pl05 returns false. Connect returns 0 on
        /// success; otherwise the exception carries the DI error code and description.
        /// </summary>
        private Company GetDiCompany(Entidade pCompany)
        {
            var company = new SAPbobsCOM.Company();
            try
            {
                company.Server = Obberel.DI.Connection.Instance.ConnectionParameter.Server;
                company.CompanyDB = pCompany.CompanyDb;
                company.UserName = pCompany.UserName;
                company.Password = pCompany.Password;
                company.DbPassword = Obberel.DI.Connection.Instance.ConnectionParameter.DBPassword;
                company.DbUserName = Obberel.DI.Connection.Instance.ConnectionParameter.DBUser;
                if (!SboVersion.EqualOrMoreThenSap92Pl05())
                {
                    company.LicenseServer = GetLicenseServer();
                }

                company.UseTrusted = false;
                company.DbServerType = GetDbServerType();
                company.language = BoSuppLangs.ln_Portuguese_Br;
                company.XmlExportType = BoXmlExportTypes.xet_ExportImportMode;
                company.XMLAsString = true;
                var iRetCode = company.Connect();

                if (iRetCode == 0) 
                {
                    return company;
                }

                throw new Exception("Não foi possível conectar a empresa [" + pCompany.CompanyDb + "] :  " + string.Format("[{0}]-[{1}]", company.GetLastErrorCode(), company.GetLastErrorDescription()));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes the first record returned by GetAll and throws if there are none, so any
        /// GetDiCompany call that needs a license server fails without one.
        /// </summary>
        private static string GetLicenseServer()
        {
            var licenseServer = new Obberel.DI.B1.LicenseServer().GetAll().FirstOrDefault();

            if (licenseServer == null)
                throw new Exception("Servidor de licença não foi encontrado no SAP");

            return licenseServer.LSRV;
        }

        /// <summary>
        /// HANA is taken from the connection parameter. For SQL Server, the first two characters of
        /// SERVERPROPERTY('productversion') choose the enum, e.g. "15.0.2000.5" gives "15" and
        /// dst_MSSQL2019. Any other prefix, such as "9.", falls to dst_MSSQL2005.
        /// </summary>
        private static BoDataServerTypes GetDbServerType()
        {
            if (Obberel.DI.Connection.Instance.ConnectionParameter.DbServerType == Obberel.DI.DbServerType.dst_HANADB)
                return BoDataServerTypes.dst_HANADB;

            var sqlVersion = Obberel.DI.Connection.Instance.SqlExecuteScalar<string>("SELECT SERVERPROPERTY('productversion')").Substring(0, 2);

            switch (sqlVersion)
            {
                case "15": return BoDataServerTypes.dst_MSSQL2019;
                case "14": return BoDataServerTypes.dst_MSSQL2017;
                case "13": return BoDataServerTypes.dst_MSSQL2016;
                case "12": return BoDataServerTypes.dst_MSSQL2014;
                case "11": return BoDataServerTypes.dst_MSSQL2012;
                case "10": return BoDataServerTypes.dst_MSSQL2008;
                default: return BoDataServerTypes.dst_MSSQL2005;
            }

        }

        private static void CreateFindFormIfNeeded(UserObjectsMD oUserObjectMd, Udo udo)
        {
            if (udo.Find != BoYesNoEnum.tYES)
                return;

            var count = 1;

            if (udo.ObjectType != BoUDOObjType.boud_Document)
            {
                oUserObjectMd.FindColumns.ColumnAlias = "Code";
                oUserObjectMd.FindColumns.ColumnDescription = "Código";
                oUserObjectMd.FindColumns.Add();

                oUserObjectMd.FindColumns.ColumnAlias = "Name";
                oUserObjectMd.FindColumns.ColumnDescription = "Descrição";

                count = 2;
            }
            else
            {
                oUserObjectMd.FindColumns.ColumnAlias = "DocEntry";
                oUserObjectMd.FindColumns.ColumnDescription = "Código";
            }

            // With no Fields, only the key column or columns are registered.
            if (udo.Fields == null)
                return;

            for (var i = 0; i < udo.Fields.Count; i++)
            {
                var parameter = udo.Fields[i];
                oUserObjectMd.FindColumns.Add();
                oUserObjectMd.FindColumns.SetCurrentLine(i + count);
                oUserObjectMd.FindColumns.ColumnAlias = parameter.FieldName.UserField();
                oUserObjectMd.FindColumns.ColumnDescription = parameter.FieldDescription;
            }
        }

        /// <summary>
        /// Uses the same line layout as the find columns, with j as the first field index. Each
        /// field column also gets SonNumber 0.
        /// </summary>
        private void CreateDefaultFormIfNeeded(UserObjectsMD userObjectMd, Udo udo)
        {
            if (udo.CreateDefaultForm != BoYesNoEnum.tYES)
                return;

            var j = 1;

            if (udo.ObjectType != BoUDOObjType.boud_Document)
            {
                userObjectMd.FormColumns.FormColumnAlias = "Code";
                userObjectMd.FormColumns.FormColumnDescription = "Código";
                userObjectMd.FormColumns.Add();

                userObjectMd.FormColumns.FormColumnAlias = "Name";
                userObjectMd.FormColumns.FormColumnDescription = "Descrição";
                j = 2;
            }
            else
            {
                userObjectMd.FormColumns.FormColumnAlias = "DocEntry";
                userObjectMd.FormColumns.FormColumnDescription = "Código";
            }

            if (udo.Fields == null)
                return;

            for (var i = 0; i < udo.Fields.Count; i++)
            {
                var parameter = udo.Fields[i];
                userObjectMd.FormColumns.Add();
                userObjectMd.FormColumns.SetCurrentLine(i + j);
                userObjectMd.FormColumns.FormColumnAlias = parameter.FieldName.UserField();
                userObjectMd.FormColumns.FormColumnDescription = parameter.FieldDescription;
                userObjectMd.FormColumns.SonNumber = 0;
            }
        }

        /// <summary>
        /// Returns without error when the code is absent from OUDO or GetByKey fails. A Remove
        /// result of 0 means success; anything else goes to ThrowLastError on _company.
        /// </summary>
        public void DeleteUdo(string codeForUdo)
        {
            if (!Exists(codeForUdo))
                return;

            var oUserObjMd = GetUserObjects();
            try
            {
                if (!oUserObjMd.GetByKey(codeForUdo))
                    return;

                if (oUserObjMd.Remove() == 0)
                    return;

                var message = string.Format("Remoção do UDO [{0}]", codeForUdo);

                _company.ThrowLastError(message);
            }
            finally
            {
                CompanyExtentions.ReleaseCom(oUserObjMd);
            }

        }

        /// <summary>
        ///     Atualiza o FormSRF de determinado UDO
        /// </summary>
        public void UpdateFormSrf(string codeForUdo, string xmlFormSrf)
        {
            // Returns quietly when the UDO does not exist or GetByKey fails.
            if (!Exists(codeForUdo))
                return;

            var oUserObjMd = GetUserObjects();
            try
            {
                if (!oUserObjMd.GetByKey(codeForUdo))
                    return;

                // The stored and new XML are compared after removing only the two-character
                // sequence newline-then-carriage-return; if they are equal, Update is skipped. For
                // example, "<a>\n\r</a>" counts as equal to "<a></a>".
                if (oUserObjMd.FormSRF.Replace("\n\r", "") == xmlFormSrf.Replace("\n\r", ""))
                    return;

                oUserObjMd.FormSRF = xmlFormSrf;

                if (oUserObjMd.Update() == 0)
                    return;

                var message = string.Format("Atualização do FormSRF do UDO [{0}]", codeForUdo);

                _company.ThrowLastError(message);
            }
            finally
            {
                CompanyExtentions.ReleaseCom(oUserObjMd);
            }

        }

        /// <summary>
        /// Always comes from _company, so DeleteUdo and UpdateFormSrf never use the Entidade
        /// connection.
        /// </summary>
        private UserObjectsMD GetUserObjects()
        {
            return (UserObjectsMD)_company.GetBusinessObject(BoObjectTypes.oUserObjectsMD);
        }
    }
}
