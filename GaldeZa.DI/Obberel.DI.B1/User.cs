/*
 * Maps two company-database tables of SAP Business One: the user table and the table of branches
 * each user may access. Each class names its columns as constants in FieldsName and builds one
 * TableAdapterField per column from them. Its constructors name the table and can point it at a
 * given company database. Its properties read the values back from those fields. Only
 * User.UserCode can be set from outside, and it is the key field of User.
 */
using System.Data;

namespace Obberel.DI.B1.Users
{
    /// <summary>Usuário do SAP Business One (tabela OUSR do banco da empresa), lido pelo código do usuário.</summary>
    public class User : BusinessObject
    {
        /// <summary>
        /// Column names as they appear in the table; the field objects below are built from them.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string UserCode = "USER_CODE";
            public static readonly string InternalK = "INTERNAL_K";
            public static readonly string UserId = "USERID";
            public static readonly string UserName = "U_NAME";
            public static readonly string SuperUser = "SUPERUSER";
        }

        /// <summary>
        /// UserCode is the only key field, so a User row is identified by its code; the text field
        /// holds at most 25 characters.
        /// </summary>
        private readonly TableAdapterField m_UserCode = new TableAdapterField(FieldsName.UserCode, "Código", 25) { Key = true };
        private readonly TableAdapterField m_InternalK = new TableAdapterField(FieldsName.InternalK, "Código interno", DbType.Int32);
        private readonly TableAdapterField m_UserId = new TableAdapterField(FieldsName.UserId, "Id", DbType.Int32);
        private readonly TableAdapterField m_UserName = new TableAdapterField(FieldsName.UserName, "Nome", 155);
        private readonly TableAdapterField m_SuperUser = new TableAdapterField(FieldsName.SuperUser, "Superusuário", 1);

        public User() : base("OUSR", false) { }

        /// <summary>
        /// DBName stores the company database for this object; when none is given, DataObject falls
        /// back to the connection's Database.
        /// </summary>
        public User(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public string UserCode
        {
            get { return m_UserCode.GetString(); }
            // Setting the code fills the key field's value. The other properties of User are
            // read-only and come from the loaded fields.
            set { m_UserCode.Value = value; }
        }

        public int InternalK => m_InternalK.GetInt32();

        public int USERID => m_UserId.GetInt32();

        public string UserName => m_UserName.GetString();

        /// <summary>
        /// The one-character SUPERUSER column is turned into an eYesNo value by YesNoClass.ToYesNo.
        /// </summary>
        public eYesNo SUPERUSER => YesNoClass.ToYesNo(m_SuperUser.GetString());
    }

    /// <summary>Filial a que um usuário do SAP Business One tem acesso (tabela USR6 do banco da empresa).</summary>
    public class UserBranchAssignment : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string UserCode = "UserCode";
            public static readonly string BPLId = "BPLId";
        }

        private readonly TableAdapterField m_UserCode = new TableAdapterField(FieldsName.UserCode, "Usuário", 25) { Key = true };
        /// <summary>
        /// Both fields are keys, so a row is the user and branch pair, and one user can have
        /// several rows, one per branch.
        /// </summary>
        private readonly TableAdapterField m_BPLId = new TableAdapterField(FieldsName.BPLId, "Filial", DbType.Int32) { Key = true };

        public UserBranchAssignment() : base("USR6", false) { }

        public UserBranchAssignment(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public string UserCode => m_UserCode.GetString();
        public int BPLId => m_BPLId.GetInt32();
    }
}
