/*
 * Defines support types for report layouts. ReportLayoutVariable maps rows of the
 * ReportLayoutVariable table, checks parameter and query names after add or update, and turns its
 * EnvValue choice into a runtime value such as the machine name or company database. Manager and
 * SourceField turn enum values into display labels. ReportLayoutPrivilege supplies its three
 * access levels as initial domain values.
 */
using Obberel.DI;
using Obberel.DI.B1;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace GaldeZa.DI.ReportLayouts
{
    /// <summary>
    /// One row per report parameter, linked to its layout by ReportLayout; each property reads and
    /// writes the matching TableAdapterField.
    /// </summary>
    public class ReportLayoutVariable : TableAdapter
    {
        #region "Private Properties definition"
        /// <summary>
        /// Identificador único
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField("ID", null, DbType.Int32, 0, null, true, true);
        /// <summary>
        /// Código do Layout de impressão
        /// </summary>
        private TableAdapterField m_ReportLayout = new TableAdapterField("ReportLayout", null, DbType.Int32);
        private TableAdapterField m_ADOQueryName = new TableAdapterField("ADOQueryName", null, 100);
        private TableAdapterField m_ParamName = new TableAdapterField("ParamName", null, 100);
        private TableAdapterField m_ParamValue = new TableAdapterField("ParamValue", null, 100);
        /// <summary>
        /// Stored as an integer and exposed as eReportLayoutVariable through EnvValue; it selects
        /// where GetValue takes the parameter's value from.
        /// </summary>
        private TableAdapterField m_EnvValue = new TableAdapterField("EnvValue", null, DbType.Int32);
        #endregion
        #region "Properties definition"
        /// <summary>
        /// Identificador único
        /// </summary>
        public Int32 ID
        {
            get { return this.m_ID.GetInt32(); }
            set { this.m_ID.Value = value; }
        }
        /// <summary>
        /// Código do Layout de impressão
        /// </summary>
        public Int32 ReportLayout
        {
            get { return this.m_ReportLayout.GetInt32(); }
            set { this.m_ReportLayout.Value = value; }
        }
        public String ADOQueryName
        {
            get { return this.m_ADOQueryName.GetString(); }
            set { this.m_ADOQueryName.Value = value; }
        }
        public String ParamName
        {
            get { return this.m_ParamName.GetString(); }
            set { this.m_ParamName.Value = value; }
        }
        public String ParamValue
        {
            get { return this.m_ParamValue.GetString(); }
            set { this.m_ParamValue.Value = value; }
        }
        public eReportLayoutVariable EnvValue
        {
            get { return (eReportLayoutVariable)(this.m_EnvValue.GetInt32()); }
            set { this.m_EnvValue.Value = (int)value; }
        }
        #endregion
        public ReportLayoutVariable()
            : base("ReportLayoutVariable", false)
        {
            // Both handlers run after the row is added or updated and throw when ParamName or
            // ADOQueryName is blank.
            this.OnAfterAdd += ReportLayoutVariable_OnAfterAdd;
            this.OnAfterUpdate += ReportLayoutVariable_OnAfterUpdate;
        }
        /// <summary>
        /// Checks the parameter name first and then the query object name, so only the first blank
        /// field is reported.
        /// </summary>
        private void ReportLayoutVariable_OnAfterUpdate(object Sender, TableAdapterEventArgs e)
        {
            if (String.IsNullOrEmpty(this.ParamName))
            {
                throw new Exception("O nome do parametro não pode ser em branco.");
            }
            if (String.IsNullOrEmpty(this.ADOQueryName))
            {
                throw new Exception("O nome do objeto da query não pode ser em branco.");
            }
        }
        /// <summary>
        /// Applies the same two checks as the update handler, in the same order.
        /// </summary>
        private void ReportLayoutVariable_OnAfterAdd(object Sender, TableAdapterEventArgs e)
        {
            if (String.IsNullOrEmpty(this.ParamName))
            {
                throw new Exception("O nome do parametro não pode ser em branco.");
            }
            if (String.IsNullOrEmpty(this.ADOQueryName))
            {
                throw new Exception("O nome do objeto da query não pode ser em branco.");
            }
        }
        /// <summary>
        /// Sets the key property and then loads the row through the base GetByKey, returning
        /// whether it was found.
        /// </summary>
        public bool GetByKey(int ID)
        {
            this.ID = ID;
            return this.GetByKey();
        }
        /// <summary>
        /// Identifica o nome do campo manipulado
        /// </summary>
        public struct FieldsName
        {
            public const string ID = "ID";
            public const string ReportLayout = "ReportLayout";
            public const string ADOQueryName = "ADOQueryName";
            public const string ParamName = "ParamName";
            public const string ParamValue = "ParamValue";
            public const string EnvValue = "EnvValue";
        }
        /// <summary>
        /// Gives the display label for each variable kind; a value not listed in the switch returns
        /// null.
        /// </summary>
        public static string GetName(eReportLayoutVariable ReportLayoutVariable)
        {
            string Result = null;
            switch (ReportLayoutVariable)
            {
                case eReportLayoutVariable.Computer:
                    Result = "Nome do Computador";
                    break;
                case eReportLayoutVariable.CompanyDb:
                    Result = "Banco de Dados da Empresa";
                    break;
                case eReportLayoutVariable.UserName:
                    Result = "Nome do Usuário";
                    break;
                case eReportLayoutVariable.UserID:
                    Result = "Código do Usuário";
                    break;
                case eReportLayoutVariable.ReportDBName:
                    Result = "Nome do Banco de dados do Relatório";
                    break;
                case eReportLayoutVariable.Value:
                    Result = "Valor";
                    break;
                default:
                    break;
            }
            return Result;
        }
        /// <summary>
        /// Resolves the value a parameter will receive. Computer, CompanyDb and UserName come from
        /// the environment or the shared connection, Value returns the stored ParamValue, and any
        /// unlisted kind gives null.
        /// </summary>
        public string GetValue(eReportLayoutVariable reportLayoutVariable)
        {
            string Result = null;
            switch (reportLayoutVariable)
            {
                case eReportLayoutVariable.Computer:
                    Result = Environment.MachineName;
                    break;
                case eReportLayoutVariable.CompanyDb:
                    Result = Connection.Instance.ConnectionParameter.CompanyDb;
                    break;
                case eReportLayoutVariable.UserName:
                    Result = Connection.Instance.ConnectionParameter.UserName;
                    break;
                case eReportLayoutVariable.UserID:
                    // Looks up the current user by user name in the company database and returns
                    // its InternalK as text; if the lookup fails, the result stays null.
                    Connection connection = Connection.Instance;
                    Obberel.DI.B1.Users.User User = new Obberel.DI.B1.Users.User(connection.ConnectionParameter.CompanyDb);
                    if (User.GetByKey(connection.ConnectionParameter.UserName))
                    {
                        Result = Convert.ToString(User.InternalK);
                    }
                    break;
                case eReportLayoutVariable.ReportDBName:
                    // DBName comes from the base TableAdapter, not from the shared connection.
                    Result = this.DBName;
                    break;
                case eReportLayoutVariable.Value:
                    Result = this.ParamValue;
                    break;
                default:
                    break;
            }
            return Result;
        }
        /// <summary>
        /// Resolves the row's own EnvValue, so a Value row returns its ParamValue and other kinds
        /// ignore it.
        /// </summary>
        public string GetValue()
        {
            return this.GetValue(this.EnvValue);
        }
        /// <summary>
        /// Returns every row whose ReportLayout equals the given id, each filled into a new
        /// ReportLayoutVariable.
        /// </summary>
        public List<ReportLayoutVariable> GetByReport(Int32 pReportID)
        {
            TableQuery Query = new TableQuery(this, false);
            Query.Where.Add(new QueryParam(this.m_ReportLayout, pReportID));
            return GetCollection(Query);
        }
        private List<ReportLayoutVariable> GetCollection(TableQuery pQuery)
        {
            return base.FillCollection<ReportLayoutVariable>(this.GetData(pQuery).Rows);
        }
    }
    public static class Manager
    {
        /// <summary>
        /// Extension giving a display name for each report engine; any other value reads "Não
        /// Selecionado".
        /// </summary>
        public static string ToName(this eManager Manager)
        {
            string Result;
            switch (Manager)
            {
                case eManager.eCrystalReport:
                    Result = "Crystal Reports 2008";
                    break;
                case eManager.eFastReport:
                    Result = "FastReports Studio 4";
                    break;
                case eManager.eFastReportNet:
                    Result = "FastReports .Net";
                    break;
                default:
                    Result = "Não Selecionado";
                    break;
            }
            return Result;
        }
    }
    /// <summary>
    /// Access-level domain for layouts whose ID is the ReportLayoutPrivilegeEnum value.
    /// </summary>
    public class ReportLayoutPrivilege : TableAdapterDomain<ReportLayoutPrivilegeEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "ReportLayoutPrivilege";
        }
        public ReportLayoutPrivilege()
            : base(Definition.TableName)
        {
            this.OnBeforeLoadValues += ReportLayoutPrivilege_OnBeforeLoadValues;
        }
        /// <summary>
        /// Sets the three levels and their descriptions just before the domain loads its values, so
        /// NoAccess, ReadOnly and ReadAndWrite are always among them.
        /// </summary>
        private void ReportLayoutPrivilege_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            base.InicialValues = new List<TableAdapter> { 
                        new ReportLayoutPrivilege{ID = ReportLayoutPrivilegeEnum.NoAccess, Description = "Sem Acesso"},
                        new ReportLayoutPrivilege{ID = ReportLayoutPrivilegeEnum.ReadOnly, Description = "Somente Leitura"},
                        new ReportLayoutPrivilege{ID = ReportLayoutPrivilegeEnum.ReadAndWrite, Description = "Somente Leitura e Escrita"}
                    };
        }
    }
    public class SourceField
    {
        /// <summary>
        /// Every value other than ScreenField gets the table-field label.
        /// </summary>
        public static String GetName(eSourceField SourceField)
        {
            String Result;
            if (SourceField == eSourceField.ScreenField)
            {
                Result = "Campo do formulário";
            }
            else
            {
                Result = "Campo da Tabela do formulário";
            }
            return Result;
        }
    }
}
