/*
 * Maps the header columns of an SAP document table onto typed properties. The table name is "O"
 * followed by the suffix DocumentObjectType returns for the object type. Each property reads and
 * writes its own TableAdapterField, so every get and set goes through that field's conversion
 * helpers rather than a private variable. Column names and descriptions come from the two nested
 * structs, which must stay in step with the field declarations below.
 */
using System;
using System.Data;
using System.Text;
using Obberel.DI;
using Obberel.DI.B1.Documents;

namespace GaldeZa.DI.Apuracao
{
    public class DocumentoSAPApuracao : TableAdapter
    {

        /// <summary>
        /// Column names as the table uses them; each field below takes its name from here, so
        /// renaming a column means changing only this entry.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DocDate = "DocDate";
            public static readonly string ObjType = "ObjType";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string SeqCode = "SeqCode";
            public static readonly string Serial = "Serial";
            public static readonly string SeriesStr = "SeriesStr";
            public static readonly string SubStr = "SubStr";
            public static readonly string BPLId = "BPLId";
        }

        /// <summary>
        /// Descriptions handed to each TableAdapterField alongside the matching column name from
        /// FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string DocEntry = "Número";

            public static readonly string DocDate = "Data do Documento";

            public static readonly string ObjType = "Tipo de Documento";

            public static readonly string CardCode = "Cód. Parceiro";

            public static readonly string CardName = "Nome parceiro";

            public static readonly string SeqCode = "Sequência";
            public static readonly string Serial = "Serial do documento";

            public static readonly string SeriesStr = "Série";

            public static readonly string SubStr = "Sub Série";

            public static readonly string BPLId = "ID Filial SAP";
        }


        /// <summary>
        /// DocEntry is the only field here built with the longer constructor (11, null, true,
        /// false); the others pass just a type or a length.
        /// </summary>
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32, 11, null, true, false);
        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }

        private readonly TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, DbType.DateTime);
        public DateTime DocDate
        {
            get { return m_DocDate.GetDateTime(); }
            set { m_DocDate.Value = value; }
        }

        private readonly TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        /// <summary>
        /// Stored as an Int32 column: the getter maps the number to eDocumentObjectType and the
        /// setter maps it back, so the field holds the number, not the enum.
        /// </summary>
        public eDocumentObjectType ObjType
        {
            get { return DocumentObjectType.ToDocumentObjectTypeEnum(m_ObjType.GetInt32()); }
            set { m_ObjType.Value = DocumentObjectType.ToInt32(value); }
        }

        /// <summary>
        /// String fields pass a length instead of a DbType: 15 here, 200 for CardName, and 10 each
        /// for SeriesStr and SubStr.
        /// </summary>
        private readonly TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 15);
        public string CardCode
        {
            get { return m_CardCode.GetString(); }
            set { m_CardCode.Value = value; }
        }

        private readonly TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 200);
        public string CardName
        {
            get { return m_CardName.GetString(); }
            set { m_CardName.Value = value; }
        }

        private readonly TableAdapterField m_SeqCode = new TableAdapterField(FieldsName.SeqCode, FieldsDescription.SeqCode, DbType.Int32);
        public int SeqCode
        {
            get => m_SeqCode.GetInt32();
            set => m_SeqCode.Value = value;
        }

        private readonly TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);
        public int Serial
        {
            get => m_Serial.GetInt32();
            set => m_Serial.Value = value;
        }

        private readonly TableAdapterField m_SeriesStr = new TableAdapterField(FieldsName.SeriesStr, FieldsDescription.SeriesStr, 10);
        public string SeriesStr
        {
            get { return m_SeriesStr.GetString(); }
            set { m_SeriesStr.Value = value; }
        }

        private readonly TableAdapterField m_SubStr = new TableAdapterField(FieldsName.SubStr, FieldsDescription.SubStr, 10);
        public string SubStr
        {
            get { return m_SubStr.GetString(); }
            set { m_SubStr.Value = value; }
        }

        private readonly TableAdapterField m_BPLId = new TableAdapterField(FieldsName.BPLId, FieldsDescription.BPLId, DbType.Int32);
        public int BPLId
        {
            get { return m_BPLId.GetInt32(); }
            set { m_BPLId.Value = value; }
        }

        /// <summary>
        /// Opens the table for the given company database and object type; with the drafts type,
        /// for example, the table is "O" plus the drafts suffix.
        /// </summary>
        public DocumentoSAPApuracao(string pCompanyDb, eDocumentObjectType pDocumentObjectType) : base(pCompanyDb, "O" + DocumentObjectType.GetTableNameSufix(pDocumentObjectType))
        {
        }



        /// <summary>
        /// Takes no company database and always targets the drafts table; the extra false argument
        /// is passed to the base constructor unchanged.
        /// </summary>
        public DocumentoSAPApuracao()
            : base("O" + DocumentObjectType.GetTableNameSufix(eDocumentObjectType.oDrafts), false)
        {
        }

        /// <summary>
        /// The copy's company database comes from pDoc.DBName and its table from pDoc.ObjType. A
        /// source whose ObjType value differs from the table it was opened on therefore yields a
        /// copy bound to the ObjType table.
        /// </summary>
        public DocumentoSAPApuracao(DocumentoSAPApuracao pDoc) :
            this(pDoc.DBName, pDoc.ObjType)
        {
            // Runs after the chained constructor has chosen the table, so the copied values land
            // in an instance that is already bound to its database and table.
            CopyBy(pDoc);
        }
    }
}
