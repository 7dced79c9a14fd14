/*
 * Maps one movement row of the CiapBemMov table, tied to a CiapBem through CiapBemId, onto typed
 * properties over the TableAdapter base. Each column gets a name from FieldsName, a caption from
 * FieldsDescription and a private TableAdapterField. Each public property reads its field through
 * a typed getter (GetInt32, GetString, GetDateTime, GetDecimal) and writes the raw value back on
 * set. A new instance starts with all three dates at today's midnight. An OnBeforeAdd handler
 * removes any time of day from DataMov before the record is added.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.Ciap
{
    /// <summary>
    /// Field initializers run before the constructor body, so the setters called in the constructor
    /// already have their TableAdapterField objects to write into.
    /// </summary>
    public class CiapBemMov : TableAdapter
    {
        /// <summary>
        /// Supplies the table name passed to the base constructor. It is a static readonly string
        /// rather than a const, so it is read at run time.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "CiapBemMov";
        }

        /// <summary>
        /// Each string here is the first argument of the matching TableAdapterField. Changing one
        /// changes the column that the property reads and writes.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string CiapBemId = "CiapBemId";
            public static readonly string TipoMovId = "TipoMovId";
            public static readonly string DataMov = "DataMov";
            public static readonly string DocType = "DocType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string IndEmit = "IndEmit";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string DataEmissao = "DataEmissao";
            public static readonly string DataEntrada = "DataEntrada";
            public static readonly string ModeloFiscal = "ModeloFiscal";
            public static readonly string Serial = "Serial";
            public static readonly string ChaveNfe = "ChaveNfe";
            public static readonly string DocLineNum = "DocLineNum";
            public static readonly string DocItemCode = "DocItemCode";
            public static readonly string DocItemName = "DocItemName";
            public static readonly string DocCfop = "DocCfop";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string ValorICMSRecuperar = "ValorICMSRecuperar";
            public static readonly string ValorDifAliqICMS = "ValorDifAliqICMS";
            public static readonly string SaldoICMSAnterior = "SaldoICMSAnterior";
            public static readonly string ValorICMSSt = "ValorICMSSt";
            public static readonly string ValorICMSFrete = "ValorICMSFrete";
        }

        /// <summary>
        /// Passed as the second argument of each TableAdapterField. Some captions repeat the column
        /// name, such as ID and CiapBemId, while others are longer labels.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string CiapBemId = "CiapBemId";
            public static readonly string TipoMovId = "Tipo de Movimento";
            public static readonly string DataMov = "Data Movimento";
            public static readonly string DocType = "Tipo Documento";
            public static readonly string DocEntry = "Documento";
            public static readonly string IndEmit = "Indicador Emitente";
            public static readonly string CardCode = "Codigo PN";
            public static readonly string CardName = "Nome PN";
            public static readonly string DataEmissao = "Data Emissao";
            public static readonly string DataEntrada = "Data Entrada";
            public static readonly string ModeloFiscal = "Modelo Fiscal";
            public static readonly string Serial = "Numero Doc.Fiscal";
            public static readonly string ChaveNfe = "Chave Nfe";
            public static readonly string DocLineNum = "Linha Doc.Fiscal";
            public static readonly string DocItemCode = "Item Doc.Fiscal";
            public static readonly string DocItemName = "Descr.Item Doc.Fiscal";
            public static readonly string DocCfop = "Cfop Doc.Fiscal";
            public static readonly string ItemCode = "Item Patrimonio";
            public static readonly string ValorICMSRecuperar = "Valor ICMS Recuperar";
            public static readonly string ValorDifAliqICMS = "Valor Dif.Aliq ICMS";
            public static readonly string SaldoICMSAnterior = "Saldo do ICMS Anterior";  
            public static readonly string ValorICMSSt = "Valor ICMS-St";
            public static readonly string ValorICMSFrete = "Valor ICMS Frete"; 
        }

        /// <summary>
        /// m_ID is the only field built with an extra number, a 0 and two true flags. What those
        /// arguments mean is defined in TableAdapterField, so change them only together with that
        /// class.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_CiapBemId = new TableAdapterField(FieldsName.CiapBemId, FieldsDescription.CiapBemId, DbType.Int32);
        /// <summary>
        /// Fields built with a name, a caption and a single number, with no DbType, are the ones
        /// whose properties expose strings. The number differs by column, for example 3 here, 100
        /// for DocType and 44 for ChaveNfe.
        /// </summary>
        private TableAdapterField m_TipoMovId = new TableAdapterField(FieldsName.TipoMovId, FieldsDescription.TipoMovId, 3);
        private TableAdapterField m_DataMov = new TableAdapterField(FieldsName.DataMov, FieldsDescription.DataMov, DbType.DateTime);
        private TableAdapterField m_DocType = new TableAdapterField(FieldsName.DocType, FieldsDescription.DocType, 100);
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private TableAdapterField m_IndEmit = new TableAdapterField(FieldsName.IndEmit, FieldsDescription.IndEmit, 1);
        private TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 30);
        private TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 200);
        private TableAdapterField m_DataEmissao = new TableAdapterField(FieldsName.DataEmissao, FieldsDescription.DataEmissao, DbType.DateTime);
        private TableAdapterField m_DataEntrada = new TableAdapterField(FieldsName.DataEntrada, FieldsDescription.DataEntrada, DbType.DateTime);
        private TableAdapterField m_ModeloFiscal = new TableAdapterField(FieldsName.ModeloFiscal, FieldsDescription.ModeloFiscal, 3);
        /// <summary>
        /// Serial is declared as DbType.Int32, so its property returns an int and not a string.
        /// </summary>
        private TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);
        private TableAdapterField m_ChaveNfe = new TableAdapterField(FieldsName.ChaveNfe, FieldsDescription.ChaveNfe, 44);
        private TableAdapterField m_DocLineNum = new TableAdapterField(FieldsName.DocLineNum, FieldsDescription.DocLineNum, DbType.Int32);
        private TableAdapterField m_DocItemCode = new TableAdapterField(FieldsName.DocItemCode, FieldsDescription.DocItemCode, 40);
        private TableAdapterField m_DocItemName = new TableAdapterField(FieldsName.DocItemName, FieldsDescription.DocItemName, 500); 
        private TableAdapterField m_DocCfop = new TableAdapterField(FieldsName.DocCfop, FieldsDescription.DocCfop, 10);
        /// <summary>
        /// The five monetary fields all use DbType.Decimal with the same 19 and 2 arguments. Their
        /// properties read them through GetDecimal.
        /// </summary>
        private TableAdapterField m_ValorICMSRecuperar = new TableAdapterField(FieldsName.ValorICMSRecuperar, FieldsDescription.ValorICMSRecuperar, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorDifAliqICMS = new TableAdapterField(FieldsName.ValorDifAliqICMS, FieldsDescription.ValorDifAliqICMS, DbType.Decimal, 19, 2);
        private TableAdapterField m_SaldoICMSAnterior = new TableAdapterField(FieldsName.SaldoICMSAnterior, FieldsDescription.SaldoICMSAnterior, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorICMSSt = new TableAdapterField(FieldsName.ValorICMSSt, FieldsDescription.ValorICMSSt, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorICMSFrete = new TableAdapterField(FieldsName.ValorICMSFrete, FieldsDescription.ValorICMSFrete, DbType.Decimal, 19, 2);

        /// <summary>
        /// DateTime.Now.Date gives today at 00:00, so a record created at 15:42 starts with
        /// DataMov, DataEmissao and DataEntrada at midnight of that day. The handler is attached
        /// here so that every add made through this instance runs it.
        /// </summary>
        public CiapBemMov() : base(Definition.TableName, false)
        {
            DataMov = DateTime.Now.Date;
            DataEmissao = DateTime.Now.Date;
            DataEntrada = DateTime.Now.Date;
            OnBeforeAdd += CiapBemMov_OnBeforeAdd;
        }

        /// <summary>
        /// The DataMov getter already returns .Date, so assigning DataMov to itself writes the
        /// truncated value back into m_DataMov. A value set as 10:30 on some day is stored as
        /// midnight of that day before the add. DataEmissao and DataEntrada get no such step and
        /// keep any time they were given.
        /// </summary>
        void CiapBemMov_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            DataMov = DataMov.Date;
        }

        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public int CiapBemId
        {
            get { return m_CiapBemId.GetInt32(); }
            set { m_CiapBemId.Value = value; }
        }

        public string TipoMovId
        {
            get { return m_TipoMovId.GetString(); }
            set { m_TipoMovId.Value = value; }
        }

        /// <summary>
        /// Only the getter truncates. Until OnBeforeAdd runs, the field can hold a time of day that
        /// reads through this property never show.
        /// </summary>
        public DateTime DataMov
        {
            get { return m_DataMov.GetDateTime().Date; }
            set { m_DataMov.Value = value; }
        }

        public string DocType
        {
            get { return m_DocType.GetString(); }
            set { m_DocType.Value = value; }
        }

        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }

        public string IndEmit
        {
            get { return m_IndEmit.GetString(); }
            set { m_IndEmit.Value = value; }
        }

        public string CardCode
        {
            get { return m_CardCode.GetString(); }
            set { m_CardCode.Value = value; }
        }

        public string CardName
        {
            get { return m_CardName.GetString(); }
            set { m_CardName.Value = value; }
        }

        /// <summary>
        /// Returns the stored value as it is, time included, unlike DataMov.
        /// </summary>
        public DateTime DataEmissao
        {
            get { return m_DataEmissao.GetDateTime(); }
            set { m_DataEmissao.Value = value; }
        }

        /// <summary>
        /// Like DataEmissao, this is not truncated on read or on add.
        /// </summary>
        public DateTime DataEntrada
        {
            get { return m_DataEntrada.GetDateTime(); }
            set { m_DataEntrada.Value = value; }
        }

        public string ModeloFiscal
        {
            get { return m_ModeloFiscal.GetString(); }
            set { m_ModeloFiscal.Value = value; }
        }

        public int Serial
        {
            get { return m_Serial.GetInt32(); }
            set { m_Serial.Value = value; }
        }

        public int DocLineNum
        {
            get { return m_DocLineNum.GetInt32(); }
            set { m_DocLineNum.Value = value; }
        }

        public string DocItemCode
        {
            get { return m_DocItemCode.GetString(); }
            set { m_DocItemCode.Value = value; }
        }

        /// <summary>
        /// The five decimal properties pass values straight through. No rounding is done here to
        /// the two places declared on their fields.
        /// </summary>
        public decimal ValorICMSRecuperar
        {
            get { return m_ValorICMSRecuperar.GetDecimal(); }
            set { m_ValorICMSRecuperar.Value = value; }
        }

        public decimal ValorDifAliqICMS
        {
            get { return m_ValorDifAliqICMS.GetDecimal(); }
            set { m_ValorDifAliqICMS.Value = value; }
        }

        public decimal SaldoICMSAnterior
        {
            get { return m_SaldoICMSAnterior.GetDecimal(); }
            set { m_SaldoICMSAnterior.Value = value; }
        }

        public decimal ValorICMSSt
        {
            get { return m_ValorICMSSt.GetDecimal(); }
            set { m_ValorICMSSt.Value = value; }
        }
        public decimal ValorICMSFrete
        {
            get { return m_ValorICMSFrete.GetDecimal(); }
            set { m_ValorICMSFrete.Value = value; }
        }

        /// <summary>
        /// DocItemName and DocCfop back string columns of different widths: 500 and 10 are passed
        /// to their fields.
        /// </summary>
        public string DocItemName
        {
            get { return m_DocItemName.GetString(); }
            set { m_DocItemName.Value = value; }
        }

        public string DocCfop
        {
            get { return m_DocCfop.GetString(); }
            set { m_DocCfop.Value = value; }
        }

    }
}
