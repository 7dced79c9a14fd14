/*
 * Maps one row of the IntegracaoPdvHist table onto a TableAdapter. Every column is a private
 * TableAdapterField built from a key in FieldsName, a label in FieldsDescription and a type or
 * size. Each public property reads its field through a typed getter and writes it by assigning
 * Value. The table name comes from Definition and is handed to the base constructor. StatusIdEnum
 * is a second view over the StatusId column, not a column of its own.
 */
using System;
using Obberel.DI;
using GaldeZa.Tipos;

namespace GaldeZa.DI.ImpressoraFiscal.IntegracaoWelmeLor
{
    public class IntegracaoPdvHist : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "IntegracaoPdvHist";
        }

        /// <summary>
        /// Only the key field is built with the extra numeric and boolean arguments. The string
        /// fields from Hist on pass a single number instead of a DbType: 4000 for Hist, 2000 for
        /// Url, and 200 for UserName and Machine.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int64, 11, 0, true, true);
        private readonly TableAdapterField m_InfDownloadEcfId = new TableAdapterField(FieldsName.InfDownloadEcfId, FieldsDescription.InfDownloadEcfId, System.Data.DbType.Int64);
        private readonly TableAdapterField m_StatusId = new TableAdapterField(FieldsName.StatusId, FieldsDescription.StatusId, System.Data.DbType.Int32);
        private readonly TableAdapterField m_DateAdd = new TableAdapterField(FieldsName.DateAdd, FieldsDescription.DateAdd, System.Data.DbType.DateTime);
        private readonly TableAdapterField m_Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, System.Data.DbType.Int32);
        private readonly TableAdapterField m_Hist = new TableAdapterField(FieldsName.Hist, FieldsDescription.Hist, 4000);
        private readonly TableAdapterField m_Url = new TableAdapterField(FieldsName.Url, FieldsDescription.Url, 2000);
        private readonly TableAdapterField m_UserName = new TableAdapterField(FieldsName.UserName, FieldsDescription.UserName, 200);
        private readonly TableAdapterField m_Machine = new TableAdapterField(FieldsName.Machine, FieldsDescription.Machine, 200);

        /// <summary>
        /// The base adapter is bound to its table through Definition.TableName. The OnBeforeAdd
        /// handler is attached here, so it is registered on every instance built through this
        /// constructor.
        /// </summary>
        public IntegracaoPdvHist() : base(Definition.TableName, false)
        {
            OnBeforeAdd += Process_OnBeforeAdd;
        }

        private void Process_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
        }

        /// <summary>
        /// These strings are the column keys the fields are built with, so renaming one changes
        /// which database column that field addresses.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string InfDownloadEcfId = "InfDownloadEcfId";
            public static readonly string StatusId = "StatusId";
            public static readonly string DateAdd = "DateAdd";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string Hist = "Hist";
            public static readonly string Url = "Url";
            public static readonly string UserName = "UserName";
            public static readonly string Machine = "Machine";
        }

        /// <summary>
        /// Display labels in Portuguese, one per column, passed to each field as its description.
        /// They are kept apart from the column keys above.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string InfDownloadEcfId = "Movimento";
            public static readonly string StatusId = "Status";
            public static readonly string DateAdd = "Data";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string Hist = "Histórico";
            public static readonly string Url = "Url";
            public static readonly string UserName = "Usuário";
            public static readonly string Machine = "Máquina";
        }

        public long Id
        {
            get { return m_Id.GetInt64(); }
            set { m_Id.Value = value; }
        }

        public long InfDownloadEcfId
        {
            get { return m_InfDownloadEcfId.GetInt64(); }
            set { m_InfDownloadEcfId.Value = value; }
        }

        public int StatusId
        {
            get { return m_StatusId.GetInt32(); }
            set { m_StatusId.Value = value; }
        }

        /// <summary>
        /// Casting an int to an enum does not check that the value is defined. A stored StatusId
        /// with no matching IntegracaoPdvStatusEnum member comes back as an unnamed enum value
        /// instead of failing. Setting this property writes the number through StatusId.
        /// </summary>
        public IntegracaoPdvStatusEnum StatusIdEnum
        {
            get { return (IntegracaoPdvStatusEnum)StatusId; }
            set { StatusId = value.To<int>(); }
        }

        public DateTime DateAdd
        {
            get { return m_DateAdd.GetDateTime(); }
            set { m_DateAdd.Value = value; }
        }

        public int Quantidade
        {
            get { return m_Quantidade.GetInt32(); }
            set { m_Quantidade.Value = value; }
        }

        public string Hist
        {
            get { return m_Hist.GetString(); }
            set { m_Hist.Value = value; }
        }

        public string Url
        {
            get { return m_Url.GetString(); }
            set { m_Url.Value = value; }
        }

        public string UserName
        {
            get { return m_UserName.GetString(); }
            set { m_UserName.Value = value; }
        }

        public string Machine
        {
            get { return m_Machine.GetString(); }
            set { m_Machine.Value = value; }
        }
    }
}
