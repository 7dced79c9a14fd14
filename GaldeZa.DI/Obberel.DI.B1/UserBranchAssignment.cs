using System.Data;

namespace Obberel.DI.B1.Users
{
    /// <summary>As filiais a que o usuário do SAP Business One tem acesso (tabela USR6 do banco da empresa): o código do usuário e a filial.</summary>
    public class UserBranchAssignment : BusinessObject
    {
        public struct FieldsName
        {
            public static readonly string UserCode = "UserCode";
            public static readonly string BPLId = "BPLId";
        }

        private readonly TableAdapterField m_UserCode = new TableAdapterField(FieldsName.UserCode, "Código do usuário", 25) { Key = true };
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
