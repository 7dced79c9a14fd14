/*
 * Holds one row of the PisCofinsF100LcmSetting table as typed properties over the TableAdapter
 * base. Each column is described in three places that must stay in step: its name in FieldsName,
 * its label in FieldsDescription, and a TableAdapterField built from both. A public property then
 * reads that field through a typed getter such as GetInt32 or GetString, and writes by assigning
 * the field's Value. A new column needs an entry in each struct, a field and a property.
 */
using System;
using System.Data;
using Obberel.DI;
namespace GaldeZa.DI.PisCofins.Settings
{

    /// <summary>
    /// Contains no logic beyond typed accessors; every value lives in one of the TableAdapterField
    /// members below.
    /// </summary>
    public class PisCofinsF100LcmSetting : TableAdapter
    {
        /// <summary>
        /// Supplies the table name to the base constructor. It is a static readonly string inside a
        /// struct, so it is read as Definition.TableName without creating an instance.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsF100LcmSetting";
        }

        /// <summary>
        /// Holds the column names used as the first argument of each TableAdapterField. Member
        /// names mirror FieldsDescription one for one, so a rename must touch both. The entity
        /// column is spelled EntityId here, while the F130 and F500 tables use EntidadeId.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntityId = "EntityId";
            public static readonly string AcctCode = "AcctCode";
            public static readonly string AcctName = "AcctName";
            public static readonly string BaseCalcCredId = "BaseCalcCredId";
            public static readonly string ContribSocialApurId = "ContribSocialApurId";
            public static readonly string CstPis = "CstPis";
            public static readonly string AliqPis = "AliqPis";
            public static readonly string CstCofins = "CstCofins";
            public static readonly string AliqCofins = "AliqCofins";
            public static readonly string AgruparContaContabil = "AgruparContaContabil";
            public static readonly string AgruparContaContabilECodigoPN = "AgruparContaContabilECodigoPN";
            public static readonly string AgruparPorDataDoLCM = "AgruparPorDataDoLCM";
            public static readonly string OrigemCredito = "OrigemCredito";
            public static readonly string TransType = "TransType";
            public static readonly string TipoDeLancamento = "TipoDeLancamento";
        }

        /// <summary>
        /// Holds the Portuguese labels, passed as the second argument of each TableAdapterField
        /// alongside the matching FieldsName entry.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntityId = "Entidade";
            public static readonly string AcctCode = "Conta Contábil";
            public static readonly string AcctName = "Conta Contábil (Descrição)";
            public static readonly string BaseCalcCredId = "Base de Cálculo de Crédito";
            public static readonly string ContribSocialApurId = "Contribuição Social Apurada";
            public static readonly string CstPis = "Cst Pis";
            public static readonly string AliqPis = "Aliq. Pis";
            public static readonly string CstCofins = "Cst Cofins";
            public static readonly string AliqCofins = "Aliq. Cofins";
            public static readonly string AgruparContaContabil = "Agrupar por Conta Contábil";
            public static readonly string AgruparContaContabilECodigoPN = "Agrupar Conta Contabil e Parceiro";
            public static readonly string AgruparPorDataDoLCM = "Agrupar Por Data Do LCM";
            public static readonly string OrigemCredito = "Origem Crédito";
            public static readonly string TransType = "Tipo de Transacao";
            public static readonly string TipoDeLancamento = "Tipo de Lançamento";
        }
        
        /// <summary>
        /// Only the key column gets the long constructor with DbType.Int32, 11, 0 and two true
        /// flags; every other field in this class uses a shorter overload.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntityId = new TableAdapterField(FieldsName.EntityId, FieldsDescription.EntityId, DbType.Int32);
        /// <summary>
        /// Fields built with a plain number instead of a DbType are exactly the ones whose
        /// properties read through GetString. Here the number is 50; the others are AcctName 200,
        /// OrigemCredito 1, both CST fields 10, TransType 2 and TipoDeLancamento 3.
        /// </summary>
        private TableAdapterField m_AcctCode = new TableAdapterField(FieldsName.AcctCode, FieldsDescription.AcctCode, 50);
        private TableAdapterField m_AcctName = new TableAdapterField(FieldsName.AcctName, FieldsDescription.AcctName, 200);
        private TableAdapterField m_BaseCalcCredId = new TableAdapterField(FieldsName.BaseCalcCredId, FieldsDescription.BaseCalcCredId, DbType.Int32);
        private TableAdapterField m_ContribSocialApurId = new TableAdapterField(FieldsName.ContribSocialApurId, FieldsDescription.ContribSocialApurId, DbType.Int32);
        private TableAdapterField m_OrigemCredito = new TableAdapterField(FieldsName.OrigemCredito, FieldsDescription.OrigemCredito, 1);
        private TableAdapterField m_CstPis = new TableAdapterField(FieldsName.CstPis, FieldsDescription.CstPis, 10);
        /// <summary>
        /// Both rates are decimals read back with GetDecimal. Nothing in this class checks their
        /// range or relates AliqPis to AliqCofins.
        /// </summary>
        private TableAdapterField m_AliqPis = new TableAdapterField(FieldsName.AliqPis, FieldsDescription.AliqPis, DbType.Decimal);
        private TableAdapterField m_CstCofins = new TableAdapterField(FieldsName.CstCofins, FieldsDescription.CstCofins, 10);
        private TableAdapterField m_AliqCofins = new TableAdapterField(FieldsName.AliqCofins, FieldsDescription.AliqCofins, DbType.Decimal);
        /// <summary>
        /// These are three independent boolean grouping options. The class stores each as given and
        /// does not stop more than one from being true at the same time.
        /// </summary>
        private TableAdapterField m_AgruparContaContabil = new TableAdapterField(FieldsName.AgruparContaContabil, FieldsDescription.AgruparContaContabil, DbType.Boolean);
        private TableAdapterField m_AgruparContaContabilECodigoPN = new TableAdapterField(FieldsName.AgruparContaContabilECodigoPN, FieldsDescription.AgruparContaContabilECodigoPN, DbType.Boolean);
        private TableAdapterField m_AgruparPorDataDoLCM = new TableAdapterField(FieldsName.AgruparPorDataDoLCM, FieldsDescription.AgruparPorDataDoLCM, DbType.Boolean);
        private TableAdapterField m_TransType = new TableAdapterField(FieldsName.TransType, FieldsDescription.TransType, 2);
        private TableAdapterField m_TipoDeLancamento = new TableAdapterField(FieldsName.TipoDeLancamento, FieldsDescription.TipoDeLancamento, 3);

        /// <summary>
        /// Field initializers run before this base call, so every TableAdapterField already exists
        /// when the base constructor receives the table name and true.
        /// </summary>
        public PisCofinsF100LcmSetting() : base(Definition.TableName, true)
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the new instance has its own fields
        /// and table name before the source is handed to the base CopyBy.
        /// </summary>
        public PisCofinsF100LcmSetting(PisCofinsF100LcmSetting pPisCofinsF100LcmSetting)
            : this()
        {
            base.CopyBy(pPisCofinsF100LcmSetting);
        }
        
        /// <summary>
        /// Every property follows the same pattern: the getter converts the stored field through a
        /// typed reader, and the setter assigns the raw value to Value without any check.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EntityId
        {
            get { return m_EntityId.GetInt32(); }
            set { m_EntityId.Value = value; }
        }

        public string AcctCode
        {
            get { return m_AcctCode.GetString(); }
            set { m_AcctCode.Value = value; }
        }

        public string AcctName
        {
            get { return m_AcctName.GetString(); }
            set { m_AcctName.Value = value; }
        }

        public int BaseCalcCredId
        {
            get { return m_BaseCalcCredId.GetInt32(); }
            set { m_BaseCalcCredId.Value = value; }
        }

        public int ContribSocialApurId
        {
            get { return m_ContribSocialApurId.GetInt32(); }
            set { m_ContribSocialApurId.Value = value; }
        }

        public string OrigemCredito
        {
            get { return m_OrigemCredito.GetString(); }
            set { m_OrigemCredito.Value = value; }
        }

        public string CstPis
        {
            get { return m_CstPis.GetString(); }
            set { m_CstPis.Value = value; }
        }

        public decimal AliqPis
        {
            get { return m_AliqPis.GetDecimal(); }
            set { m_AliqPis.Value = value; }
        }

        public string CstCofins
        {
            get { return m_CstCofins.GetString(); }
            set { m_CstCofins.Value = value; }
        }

        public decimal AliqCofins
        {
            get { return m_AliqCofins.GetDecimal(); }
            set { m_AliqCofins.Value = value; }
        }

        public bool AgruparContaContabil
        {
            get { return m_AgruparContaContabil.GetBool(); }
            set { m_AgruparContaContabil.Value = value; }
        }

        public bool AgruparContaContabilECodigoPN
        {
            get { return m_AgruparContaContabilECodigoPN.GetBool(); }
            set { m_AgruparContaContabilECodigoPN.Value = value; }
        }

        public bool AgruparPorDataDoLCM
        {
            get { return m_AgruparPorDataDoLCM.GetBool(); }
            set { m_AgruparPorDataDoLCM.Value = value; }
        }

        public string TransType
        {
            get { return m_TransType.GetString(); }
            set { m_TransType.Value = value; }
        }

        /// <summary>
        /// The value is kept as a string; no set of allowed values is enforced in this class.
        /// </summary>
        public string TipoDeLancamento
        {
            get { return m_TipoDeLancamento.GetString(); }
            set { m_TipoDeLancamento.Value = value; }
        }

    }
}
