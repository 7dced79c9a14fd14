/*
 * Maps one row of the ProvisioningWtDocument table, the table GetData starts from, onto a
 * TableAdapter, with each column held in its own TableAdapterField and read or written through a
 * typed property. Column names and captions live in the nested FieldsName and FieldsDescription
 * structs, and the table name lives in Definition. A new instance stamps itself with the current
 * machine name, connection user and local time. The copy constructor sets those stamps first and
 * then calls CopyBy with the source.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.ProvisioningWts
{
    /// <summary>
    /// TransId with TransLineId points at one journal line and DocEntry at the OPCH or ODRF
    /// document; GetData joins the row on exactly these values.
    /// </summary>
    public class ProvisioningWtDocument : TableAdapter
    {
        public struct Definition
        {
            /// <summary>
            /// Passed to the base constructor; GetData's queries name the same table in their FROM
            /// clauses.
            /// </summary>
            public static readonly string TableName = @"ProvisioningWtDocument";
        }

        /// <summary>
        /// Column names; they must match the table's columns and the names GetData's SQL uses.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = @"Id";
            public static readonly string TaxTypeId = @"TaxTypeId";
            public static readonly string EntityId = @"EntityId";
            public static readonly string DocEntry = @"DocEntry";
            public static readonly string TransId = @"TransId";
            public static readonly string MachineName = @"MachineName";
            public static readonly string UserName = @"UserName";
            public static readonly string DateAdd = @"DateAdd";
            public static readonly string Canceled = @"Canceled";
            public static readonly string TransLineId = @"TransLineId";
            public static readonly string IsDraft = @"IsDraft";
        }

        public struct FieldsDescription
        {
            /// <summary>
            /// Only Id has a caption that differs from its column name.
            /// </summary>
            public static readonly string Id = @"Nº";
            public static readonly string TaxTypeId = @"TaxTypeId";
            public static readonly string EntityId = @"EntityId";
            public static readonly string DocEntry = @"DocEntry";
            public static readonly string TransId = @"TransId";
            public static readonly string MachineName = @"MachineName";
            public static readonly string UserName = @"UserName";
            public static readonly string DateAdd = @"DateAdd";
            public static readonly string Canceled = @"Canceled";
            public static readonly string TransLineId = @"TransLineId";
            public static readonly string IsDraft = @"IsDraft";
        }

        /// <summary>
        /// Id is the only field built with arguments beyond name, caption and type.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_TaxTypeId = new TableAdapterField(FieldsName.TaxTypeId, FieldsDescription.TaxTypeId, DbType.Int32);
        private TableAdapterField m_EntityId = new TableAdapterField(FieldsName.EntityId, FieldsDescription.EntityId, DbType.Int32);
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private TableAdapterField m_TransId = new TableAdapterField(FieldsName.TransId, FieldsDescription.TransId, DbType.Int32);
        /// <summary>
        /// String fields are declared by maximum length: 200 for MachineName, 30 for UserName and 2
        /// for Canceled.
        /// </summary>
        private TableAdapterField m_MachineName = new TableAdapterField(FieldsName.MachineName, FieldsDescription.MachineName, 200);
        private TableAdapterField m_UserName = new TableAdapterField(FieldsName.UserName, FieldsDescription.UserName, 30);
        private TableAdapterField m_DateAdd = new TableAdapterField(FieldsName.DateAdd, FieldsDescription.DateAdd, DbType.DateTime);
        /// <summary>
        /// For a draft row with no ODRF row, GetData reports this value as CANCELED.
        /// </summary>
        private TableAdapterField m_Canceled = new TableAdapterField(FieldsName.Canceled, FieldsDescription.Canceled, 2);
        private TableAdapterField m_TransLineId = new TableAdapterField(FieldsName.TransLineId, FieldsDescription.TransLineId, DbType.Int32);
        /// <summary>
        /// Stored as Boolean, but the query reads it through IFNULL/ISNULL(IsDraft, 0), so a null
        /// counts as not draft and lands in the first branch.
        /// </summary>
        private TableAdapterField m_IsDraft = new TableAdapterField(FieldsName.IsDraft, FieldsDescription.IsDraft, DbType.Boolean);

        public ProvisioningWtDocument() : base(Definition.TableName, false)
        {
            // Stamped at construction, so a row keeps the creating machine, user and local time
            // unless they are changed before saving. DateAdd is also GetData's fallback date for
            // drafts.
            MachineName = Environment.MachineName;
            UserName = Connection.Instance.ConnectionParameter.UserName;
            DateAdd = DateTime.Now;
        }

        /// <summary>
        /// this() runs first, so the stamps are set and CopyBy then applies the source's values
        /// over them.
        /// </summary>
        public ProvisioningWtDocument(ProvisioningWtDocument pProvisioningWtDocument) : this()
        {
            CopyBy(pProvisioningWtDocument);
        }

        #region Propriedades

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int TaxTypeId
        {
            get { return m_TaxTypeId.GetInt32(); }
            set { m_TaxTypeId.Value = value; }
        }

        public int EntityId
        {
            get { return m_EntityId.GetInt32(); }
            set { m_EntityId.Value = value; }
        }

        /// <summary>
        /// Matched to OPCH.DocEntry for non-draft rows and to ODRF.DocEntry for drafts.
        /// </summary>
        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }

        public int TransId
        {
            get { return m_TransId.GetInt32(); }
            set { m_TransId.Value = value; }
        }

        public string MachineName
        {
            get { return m_MachineName.GetString(); }
            set { m_MachineName.Value = value; }
        }

        public string UserName
        {
            get { return m_UserName.GetString(); }
            set { m_UserName.Value = value; }
        }

        public DateTime DateAdd
        {
            get { return m_DateAdd.GetDateTime(); }
            set { m_DateAdd.Value = value; }
        }

        public string Canceled
        {
            get { return m_Canceled.GetString(); }
            set { m_Canceled.Value = value; }
        }

        /// <summary>
        /// Matched to JDT1.Line_ID, while TransId is matched to JDT1.TransId, in GetData's joins.
        /// </summary>
        public int TransLineId
        {
            get { return m_TransLineId.GetInt32(); }
            set { m_TransLineId.Value = value; }
        }

        public bool IsDraft
        {
            get { return m_IsDraft.GetBool(); }
            set { m_IsDraft.Value = value; }
        }

        #endregion
    }
}
