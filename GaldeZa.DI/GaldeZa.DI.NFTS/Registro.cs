/*
 * Maps a database table of document records to typed properties, one TableAdapterField per column.
 * Each property reads or writes its field through the matching typed getter or the field's Value,
 * so values only reach the database through the load and save calls of the TableAdapter base
 * class. Unlike LoteNfts, it hooks no add handlers, so no column is filled in automatically when a
 * record is added; EntidadeId, LoteId and the document values all come from the caller.
 */
using Obberel.DI;
using System;
using GaldeZa.DI.NFTS.ObjectTypes;

namespace GaldeZa.DI.NFTS
{
    public class RegistroNfts : TableAdapter
    {
        #region TableDefinition
        /// <summary>
        /// Table name handed to the TableAdapter base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "RegistroNfts";
        }
        /// <summary>
        /// Column names; each constant is the first argument of its TableAdapterField, so the
        /// column a property maps to is set here.
        /// </summary>
        public struct FieldsName
        {
            #region Fields Name
            public static readonly string Id = "Id";	
            public static readonly string Sel = "Sel";	
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string LoteId = "LoteId";	
            public static readonly string DateBegin = "DateBegin";	
            public static readonly string DateEnd = "DateEnd";
            public static readonly string DocDate = "DocDate";	
            public static readonly string CardCode = "CardCode";	
            public static readonly string DocEntry = "DocEntry";
            public static readonly string Serial = "Serial";
            public static readonly string CardName = "CardName";
            public static readonly string DocTotal = "DocTotal";
            #endregion
        }
        /// <summary>
        /// Label text for each column, passed as the second argument of the matching
        /// TableAdapterField.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";		
            public static readonly string Sel = "Sel";	
            public static readonly string EntidadeId = "Entidade";
            public static readonly string LoteId = "ID do Lote";		
            public static readonly string Number = "Número do Registro";
            public static readonly string DateBegin = "Data Inicio do Serviço";
            public static readonly string DateEnd = "Data Fim do Serviço";
            public static readonly string DocDate = "Data Documento";		
            public static readonly string CardCode = "Código Parceiro de Negócios";	
            public static readonly string DocEntry = "Número do Documento";
            public static readonly string Serial = "Serial da Nota";
            public static readonly string CardName = "Parceiro de Negócios";
            public static readonly string DocTotal = "Total Documento";
        }
        #endregion

        #region Fields
        //primary key e unique
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Boolean column, read through GetBoolean by the Sel property.
        /// </summary>
        private readonly TableAdapterField m_Sel = new TableAdapterField(FieldsName.Sel, FieldsDescription.Sel, System.Data.DbType.Boolean);
        private readonly TableAdapterField m_Entidade = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private readonly TableAdapterField m_LoteId = new TableAdapterField(FieldsName.LoteId, FieldsDescription.LoteId, System.Data.DbType.Int32);
        /// <summary>
        /// DateBegin, DateEnd and DocDate use DbType.DateTime, so they keep the time of day, unlike
        /// the Date columns of LoteNfts.
        /// </summary>
        private readonly TableAdapterField m_DateBegin = new TableAdapterField(FieldsName.DateBegin, FieldsDescription.DateBegin, System.Data.DbType.DateTime);
        private readonly TableAdapterField m_DateEnd = new TableAdapterField(FieldsName.DateEnd, FieldsDescription.DateEnd, System.Data.DbType.DateTime);
        private readonly TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, System.Data.DbType.DateTime);
        private readonly TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 30);
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, System.Data.DbType.Int32);
        public readonly TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 100);
        private readonly TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, 20);
        /// <summary>
        /// Stored as DbType.Decimal and read through GetDecimal, so the document total avoids the
        /// rounding a binary floating type would add.
        /// </summary>
        private readonly TableAdapterField m_DocTotal = new TableAdapterField(FieldsName.DocTotal, FieldsDescription.DocTotal, System.Data.DbType.Decimal);

        #endregion

        #region Contrutores
        /// <summary>
        /// Only passes the table name to the base class; no list or event handlers are set up, so a
        /// new instance starts with each field at whatever default TableAdapterField gives.
        /// </summary>
        public RegistroNfts() : base(Definition.TableName, false) { }

        #endregion

        #region Properties

        public int Id
        {
            get { return this.m_Id.GetInt32(); }
            set { this.m_Id.Value = value; }
        }

        public bool Sel
        {
            get { return this.m_Sel.GetBoolean(); }
            set { this.m_Sel.Value = value; }
        }

        /// <summary>
        /// Uses the same column name as LoteNfts.EntidadeId, the column that LoteNfts.GetByEntity
        /// filters on in its own table.
        /// </summary>
        public int EntidadeId
        {
            get { return this.m_Entidade.GetInt32(); }
            set { this.m_Entidade.Value = value; }
        }

        /// <summary>
        /// Stores a plain integer; nothing in this class loads or checks the matching LoteNfts
        /// record.
        /// </summary>
        public int LoteId
        {
            get { return m_LoteId.GetInt32(); }
            set { m_LoteId.Value = value; }
        }

        public DateTime DateBegin
        {
            get { return m_DateBegin.GetDateTime(); }
            set { m_DateBegin.Value = value; }
        }

        public DateTime DateEnd
        {
            get { return m_DateEnd.GetDateTime(); }
            set { m_DateEnd.Value = value; }
        }
        public DateTime DocDate
        {
            get { return m_DocDate.GetDateTime(); }
            set { m_DocDate.Value = value; }
        }

        public string CardCode
        {
            get { return m_CardCode.GetString(); }
            set { m_CardCode.Value = value; }
        }
        /// <summary>
        /// Reads and writes m_CardName, which is also reachable directly as a public field, so both
        /// routes change the same value.
        /// </summary>
        public string CardName
        {
            get { return m_CardName.GetString(); }
            set { m_CardName.Value = value; }
        }
        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }

        public int Serial
        {
            get { return m_Serial.GetInt32(); }
            set { m_Serial.Value = value; }
        }

        public decimal DocTotal
        {
            get { return m_DocTotal.GetDecimal(); }
            set { m_DocTotal.Value = value; }
        }
        #endregion

    }
}
