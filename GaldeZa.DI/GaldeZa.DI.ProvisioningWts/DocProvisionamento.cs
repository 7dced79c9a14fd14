/*
 * Maps a B1 Document onto one row of the DocProvisionamento table and can copy the row's values
 * back onto that Document. Each column is a TableAdapterField built from a FieldsName column name
 * and a FieldsDescription label, and each public property reads or writes its field through the
 * matching typed getter. The constructor taking a Document fills every field from it and keeps the
 * reference in Document. AlterarNoDocumento later pushes the adapter's current values onto that
 * same reference, so a caller can load a document, edit the adapter's properties and then write
 * the edits back.
 */
using System;
using Obberel.DI;
using Obberel.DI.B1.Documents;

namespace GaldeZa.DI.ProvisioningWts
{
    public class DocProvisionamento : TableAdapter
    {
        #region FIELDS NAMES

        /// <summary>
        /// Holds the table name passed to the base TableAdapter constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DocProvisionamento";
        }

        /// <summary>
        /// Column names used when the TableAdapterField instances below are built, so each property
        /// maps to the column of the same name.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string DocDate = "DocDate";
            public static readonly string DocDueDate = "DocDueDate";
            public static readonly string TaxDate = "TaxDate";
            public static readonly string Project = "Project";
            public static readonly string GroupNum = "GroupNum";
            public static readonly string PeyMethod = "PeyMethod";
            public static readonly string Comments = "Comments";
            public static readonly string DocTotal = "DocTotal";
            public static readonly string SeqCode = "SeqCode";
            public static readonly string Serial = "Serial";
            public static readonly string SeriesStr = "SeriesStr";
            public static readonly string Model = "Model";
            public static readonly string JrnlMemo = "JrnlMemo";
            public static readonly string TipoCompensacao = "TipoCompensacao";
            public static readonly string NumeroCompensacao = "NumeroCompensacao";
            /// <summary>
            /// The adapter stores AgruparPorCentroDeCustoLCM under this column name, not under a
            /// column named AgruparPorCentroDeCustoLCM.
            /// </summary>
            public static readonly string ConsiderarCentroDeCustoLCM = "ConsiderarCentroDeCustoLCM";

        }

        #endregion

        #region FIELDS DESCRIPTION

        /// <summary>
        /// Labels paired with each column name in the field constructors; apart from
        /// AgruparPorCentroDeCustoLCM, each entry has the same name as its FieldsName counterpart.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string CardCode = "Código";
            public static readonly string CardName = "Nome";
            public static readonly string DocDate = "Data do Lançamento";
            public static readonly string DocDueDate = "Data de Vencimento";
            public static readonly string TaxDate = "Data do Documento";
            public static readonly string Project = "Projeto";
            public static readonly string GroupNum = "Condições de Pgto";
            public static readonly string PeyMethod = "Forma de Pagamento";
            public static readonly string Comments = "Observações";
            public static readonly string DocTotal = "Total do Documento";
            public static readonly string SeqCode = "Sequência do Documento";
            public static readonly string Serial = "Serial do Documento";
            public static readonly string SeriesStr = "Serie";
            public static readonly string Model = "Modelo";
            public static readonly string JrnlMemo = "Observação do Diário";
            public static readonly string TipoCompensacao = "Tipo Compensação";
            public static readonly string NumeroCompensacao = "Numero Compensação";
            /// <summary>
            /// Paired with FieldsName.ConsiderarCentroDeCustoLCM in the
            /// m_AgruparPorCentroDeCustoLCM field, so the label and the column name do not share an
            /// identifier.
            /// </summary>
            public static readonly string AgruparPorCentroDeCustoLCM = "Considerar Centro de Custo do LCM";
        }

        #endregion

        /// <summary>
        /// Document this row was built from, and the target of AlterarNoDocumento; the
        /// parameterless constructor leaves it null until a caller assigns it.
        /// </summary>
        public Document Document { get; set; }

        /// <summary>
        /// Fields behind string properties pass a number as the third argument, such as 200 here,
        /// while fields behind typed properties pass a System.Data.DbType instead.
        /// </summary>
        private readonly TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 200);
        private readonly TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 200);

        private readonly TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, System.Data.DbType.Int32);
        private readonly TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, System.Data.DbType.DateTime);

        private readonly TableAdapterField m_DocDueDate = new TableAdapterField(FieldsName.DocDueDate, FieldsDescription.DocDueDate, System.Data.DbType.DateTime);
        private readonly TableAdapterField m_TaxDate = new TableAdapterField(FieldsName.TaxDate, FieldsDescription.TaxDate, System.Data.DbType.DateTime);

        private readonly TableAdapterField m_DocTotal = new TableAdapterField(FieldsName.DocTotal, FieldsDescription.DocTotal, System.Data.DbType.Decimal);
        private readonly TableAdapterField m_Project = new TableAdapterField(FieldsName.Project, FieldsDescription.Project, 200);

        private readonly TableAdapterField m_GroupNum = new TableAdapterField(FieldsName.GroupNum, FieldsDescription.GroupNum, System.Data.DbType.Int32);
        private readonly TableAdapterField m_PeyMethod = new TableAdapterField(FieldsName.PeyMethod, FieldsDescription.PeyMethod, 200);

        private readonly TableAdapterField m_Comments = new TableAdapterField(FieldsName.Comments, FieldsDescription.Comments, 200);
        private readonly TableAdapterField m_SeqCode = new TableAdapterField(FieldsName.SeqCode, FieldsDescription.SeqCode, System.Data.DbType.Int32);

        /// <summary>
        /// Unlike most string columns, which pass 200, SeriesStr passes 10.
        /// </summary>
        private readonly TableAdapterField m_SeriesStr = new TableAdapterField(FieldsName.SeriesStr, FieldsDescription.SeriesStr, 10);
        private readonly TableAdapterField m_Model = new TableAdapterField(FieldsName.Model, FieldsDescription.Model, System.Data.DbType.Int32);

        private readonly TableAdapterField m_JrnlMemo = new TableAdapterField(FieldsName.JrnlMemo, FieldsDescription.JrnlMemo, 200);

        /// <summary>
        /// TipoCompensacao passes 2 and NumeroCompensacao passes 60, unlike the 200 used by most
        /// other string columns.
        /// </summary>
        private readonly TableAdapterField m_TipoCompensacao = new TableAdapterField(FieldsName.TipoCompensacao, FieldsDescription.TipoCompensacao, 2);

        private readonly TableAdapterField m_NumeroCompensacao = new TableAdapterField(FieldsName.NumeroCompensacao, FieldsDescription.NumeroCompensacao, 60);

        /// <summary>
        /// Boolean column read back through GetBool by the AgruparPorCentroDeCustoLCM property.
        /// </summary>
        private readonly TableAdapterField m_AgruparPorCentroDeCustoLCM = new TableAdapterField(FieldsName.ConsiderarCentroDeCustoLCM, FieldsDescription.AgruparPorCentroDeCustoLCM, System.Data.DbType.Boolean);

        /// <summary>
        /// Binds the adapter to the DocProvisionamento table; the document-based constructor chains
        /// here before it assigns any field.
        /// </summary>
        public DocProvisionamento() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Copies the document's header values into the fields, so the row starts as a snapshot of
        /// the document. NumeroCompensacao and AgruparPorCentroDeCustoLCM are not assigned here and
        /// keep whatever their fields hold after construction.
        /// </summary>
        public DocProvisionamento(Document document) : this()
        {
            CardCode = document.CardCode;
            CardName = document.CardName;
            Comments = document.Comments;
            DocDate = document.DocDate;
            // The due date comes from the database server's current date, not from
            // document.DocDueDate, so AlterarNoDocumento later writes that server date back unless
            // DocDueDate is changed first.
            DocDueDate = DataBaseAdapter.GetServerDate();
            DocTotal = document.DocTotal;
            GroupNum = document.GroupNum;
            JrnlMemo = document.JrnlMemo;
            Model = document.Model;
            PeyMethod = document.PeyMethod;
            Project = document.Project;
            Serial = document.Serial;
            SeqCode = document.SeqCode;
            SeriesStr = document.SeriesStr;
            TaxDate = document.TaxDate;
            // Starts the compensation type as an empty string, since the document supplies no
            // value for it.
            TipoCompensacao = string.Empty;

            // Assigned last, after all fields are filled, and kept so AlterarNoDocumento can write
            // edits back to this same object.
            Document = document;
        }

        /// <summary>
        /// Has no body, so calling Create on this adapter does no work of its own.
        /// </summary>
        public override void Create()
        {
        }

        #region GETS AND SETS

        /// <summary>
        /// Each property below wraps one TableAdapterField: the setter stores the value as given
        /// and the getter converts it back with the typed accessor that matches the column's type.
        /// </summary>
        public string CardCode
        {
            get
            {
                return m_CardCode.GetString();
            }
            set
            {
                m_CardCode.Value = value;
            }
        }

        public string CardName
        {
            get
            {
                return m_CardName.GetString();
            }
            set
            {
                m_CardName.Value = value;
            }
        }

        public Int32 Serial
        {
            get
            {
                return m_Serial.GetInt32();
            }
            set
            {
                m_Serial.Value = value;
            }
        }

        public DateTime DocDate
        {
            get
            {
                return m_DocDate.GetDateTime();
            }
            set
            {
                m_DocDate.Value = value;
            }
        }

        public DateTime DocDueDate
        {
            get
            {
                return m_DocDueDate.GetDateTime();
            }
            set
            {
                m_DocDueDate.Value = value;
            }
        }

        public DateTime TaxDate
        {
            get
            {
                return m_TaxDate.GetDateTime();
            }
            set
            {
                m_TaxDate.Value = value;
            }
        }

        public Decimal DocTotal
        {
            get
            {
                return m_DocTotal.GetDecimal();
            }
            set
            {
                m_DocTotal.Value = value;
            }
        }

        public string Project
        {
            get
            {
                return m_Project.GetString();
            }
            set
            {
                m_Project.Value = value;
            }
        }

        public Int32 GroupNum
        {
            get
            {
                return m_GroupNum.GetInt32();
            }
            set
            {
                m_GroupNum.Value = value;
            }
        }

        public string PeyMethod
        {
            get
            {
                return m_PeyMethod.GetString();
            }
            set
            {
                m_PeyMethod.Value = value;
            }
        }

        public string Comments
        {
            get
            {
                return m_Comments.GetString();
            }
            set
            {
                m_Comments.Value = value;
            }
        }

        public Int32 SeqCode
        {
            get
            {
                return m_SeqCode.GetInt32();
            }
            set
            {
                m_SeqCode.Value = value;
            }
        }

        public string SeriesStr
        {
            get
            {
                return m_SeriesStr.GetString();
            }
            set
            {
                m_SeriesStr.Value = value;
            }
        }

        /// <summary>
        /// The column is declared Int32; the getter casts the stored integer back to
        /// eDocumentModelID, and the setter stores the enum value itself.
        /// </summary>
        public eDocumentModelID Model
        {
            get
            {
                return (eDocumentModelID)m_Model.GetInt32();
            }
            set
            {
                m_Model.Value = value;
            }
        }

        public string JrnlMemo
        {
            get
            {
                return m_JrnlMemo.GetString();
            }
            set
            {
                m_JrnlMemo.Value = value;
            }
        }

        public string TipoCompensacao
        {
            get
            {
                return m_TipoCompensacao.GetString();
            }
            set
            {
                m_TipoCompensacao.Value = value;
            }
        }

        public string NumeroCompensacao
        {
            get
            {
                return m_NumeroCompensacao.GetString();
            }
            set
            {
                m_NumeroCompensacao.Value = value;
            }
        }

        public Boolean AgruparPorCentroDeCustoLCM
        {
            get
            {
                return m_AgruparPorCentroDeCustoLCM.GetBool();
            }
            set
            {
                m_AgruparPorCentroDeCustoLCM.Value = value;
            }
        }

        #endregion

        /// <summary>
        /// Writes fifteen adapter properties back onto Document, which must be non-null, for
        /// example when the adapter came from the parameterless constructor and Document was never
        /// assigned. TipoCompensacao, NumeroCompensacao and AgruparPorCentroDeCustoLCM are not
        /// copied, so they stay only in the table row.
        /// </summary>
        public void AlterarNoDocumento()
        {
            Document.CardCode = CardCode;
            Document.CardName = CardName;
            Document.Comments = Comments;
            Document.DocDate = DocDate;
            Document.DocDueDate = DocDueDate;
            Document.DocTotal = DocTotal;
            Document.GroupNum = GroupNum;
            Document.JrnlMemo = JrnlMemo;
            Document.Model = Model;
            Document.PeyMethod = PeyMethod;
            Document.Project = Project;
            Document.Serial = Serial;
            Document.SeqCode = SeqCode;
            // The adapter's SeriesStr feeds the document's SerieStr property, which is spelled
            // differently.
            Document.SerieStr = SeriesStr;
            Document.TaxDate = TaxDate;
            Document.Project = Project;
        }
    }
}
