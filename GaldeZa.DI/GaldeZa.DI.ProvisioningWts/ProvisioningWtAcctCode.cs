/*
 * Describes one account line of a ProvisioningWt: an account code and name tied to its header
 * through ProvisioningWtId and stored in its own table. It has no validation or event handlers of
 * its own; ProvisioningWt loads these lines after a select, checks them in Validar and passes them
 * to SaveLines.
 */
#region

using System.Data;
using Obberel.DI;

#endregion

namespace GaldeZa.DI.ProvisioningWts {
    public class ProvisioningWtAcctCode : TableAdapter {
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Links the line to ProvisioningWt.Id. The header overwrites it with its own Id before
        /// every save and removal, so a value a caller sets here does not survive.
        /// </summary>
        private readonly TableAdapterField m_ProvisioningWtId = new TableAdapterField(FieldsName.ProvisioningWtId, FieldsDescription.ProvisioningWtId, DbType.Int32);
        private readonly TableAdapterField m_AcctCode = new TableAdapterField(FieldsName.AcctCode, FieldsDescription.AcctCode, 40);
        private readonly TableAdapterField m_AcctName = new TableAdapterField(FieldsName.AcctName, FieldsDescription.AcctName, 200);

        public struct Definition {
            public static readonly string TableName = "ProvisioningWtAcctCode";
        }

        public struct FieldsName {
            public static readonly string Id = "Id";
            public static readonly string ProvisioningWtId = "ProvisioningWtId";
            public static readonly string AcctCode = "AcctCode";
            public static readonly string AcctName = "AcctName";
        }

        public struct FieldsDescription {
            public static readonly string Id = "Nº";
            public static readonly string ProvisioningWtId = "Id do Provisionamento";
            public static readonly string AcctCode = "Código da Conta";
            public static readonly string AcctName = "Nome da Conta";
        }

        public ProvisioningWtAcctCode() : base(Definition.TableName, false) {
        }

        public ProvisioningWtAcctCode(ProvisioningWtAcctCode pProvisioningAcctCode) : this() {
            CopyBy(pProvisioningAcctCode);
        }

        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }

        public int ProvisioningWtId { get => m_ProvisioningWtId.GetInt32(); set => m_ProvisioningWtId.Value = value; }

        /// <summary>
        /// Lines with an empty code do not count toward the header's required account line; code
        /// and name together decide duplicates.
        /// </summary>
        public string AcctCode { get => m_AcctCode.GetString(); set => m_AcctCode.Value = value; }

        public string AcctName { get => m_AcctName.GetString(); set => m_AcctName.Value = value; }
    }
}
