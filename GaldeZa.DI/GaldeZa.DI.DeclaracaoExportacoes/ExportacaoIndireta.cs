/*
 * Holds one ExportacaoIndireta row: the source document (DocEntry, DocNum, DocDate, ObjType,
 * Serial), the item and its quantity, a remaining balance, a legal deadline code with days and a
 * final date, plus company database, unit-of-measure data and a cancel flag. Each stored property
 * reads and writes a private TableAdapterField whose column name and label come from FieldsName
 * and FieldsDescription. Saldo is not changed in this class. DeclaracaoExportacaoItensChave looks
 * this row up by Id through DBTaxOne.GetByKey. It lowers Saldo when one of its items is added, and
 * raises Saldo or removes this row when one is removed.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.DeclaracaoExportacoes
{
    public class ExportacaoIndireta : TableAdapter
    {
        /// <summary>
        /// Table name passed to the base constructor together with false.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ExportacaoIndireta";
        }

        /// <summary>
        /// Column names used as the first argument of each TableAdapterField; changing one changes
        /// the field name the matching property uses.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DocNum = "DocNum";
            public static readonly string DocDate = "DocDate";
            public static readonly string ObjType = "ObjType";
            public static readonly string Serial = "Serial";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string Saldo = "Saldo";
            public static readonly string Chave = "Chave";
            public static readonly string CodigoPrazo = "CodigoPrazo";
            public static readonly string Dias = "Dias";
            public static readonly string CompanyDb = "CompanyDb";
            public static readonly string NumPerMsr = "NumPerMsr";
            public static readonly string UomCode = "UomCode";
            public static readonly string Cancelado = "Cancelado";
            public static readonly string Vencimento = "Vencimento";
        }

        /// <summary>
        /// Portuguese labels paired with the columns above as each field's second argument.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string DocEntry = "Nº Interno";
            public static readonly string DocNum = "Número";
            public static readonly string DocDate = "Data do Documento";
            public static readonly string ObjType = "Documento";
            public static readonly string Serial = "N° NF-e";
            public static readonly string ItemCode = "Código do Item";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string Saldo = "Saldo";
            public static readonly string Chave = "Chave Referência";
            public static readonly string CodigoPrazo = "Código Prazo Legal";
            public static readonly string Dias = "Dias";
            public static readonly string CompanyDb = "Banco de Dados";
            public static readonly string NumPerMsr = "Itens por Unidade";
            public static readonly string UomCode = "UM";
            public static readonly string Cancelado = "Cancelado";
            public static readonly string Vencimento = "Prazo final";
        }

        /// <summary>
        /// Id alone gets the extra 11, 0, true, true arguments; its value is the key that
        /// DeclaracaoExportacaoItensChave.DocId refers to.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private readonly TableAdapterField m_DocNum = new TableAdapterField(FieldsName.DocNum, FieldsDescription.DocNum, DbType.Int32);
        /// <summary>
        /// DocDate is declared DbType.DateTime while Vencimento below uses DbType.Date; both are
        /// read through GetDateTime.
        /// </summary>
        private readonly TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, DbType.DateTime);
        private readonly TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        private readonly TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);
        /// <summary>
        /// Text fields such as ItemCode, Chave, CompanyDb, UomCode and Cancelado pass a number in
        /// place of a DbType and are read back through GetString.
        /// </summary>
        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, FieldsDescription.ItemCode, 70);
        /// <summary>
        /// Quantidade and Saldo are both decimals. When an item is removed in
        /// DeclaracaoExportacaoItensChave, Saldo is credited only while Quantidade is above 0, and
        /// the whole row is removed otherwise.
        /// </summary>
        private readonly TableAdapterField m_Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, DbType.Decimal);
        private readonly TableAdapterField m_Saldo = new TableAdapterField(FieldsName.Saldo, FieldsDescription.Saldo, DbType.Decimal);
        private readonly TableAdapterField m_Chave = new TableAdapterField(FieldsName.Chave, FieldsDescription.Chave, 50);
        private readonly TableAdapterField m_CodigoPrazo = new TableAdapterField(FieldsName.CodigoPrazo, FieldsDescription.CodigoPrazo, DbType.Int32);
        private readonly TableAdapterField m_Dias = new TableAdapterField(FieldsName.Dias, FieldsDescription.Dias, DbType.Int32);
        private readonly TableAdapterField m_CompanyDb = new TableAdapterField(FieldsName.CompanyDb, FieldsDescription.CompanyDb, 128);
        /// <summary>
        /// NumPerMsr and UomCode carry unit-of-measure data;
        /// ParametrosDaExportacaoIndireta.ConsiderarUnidadeDeMedida is the setting whose label
        /// refers to purchase quantity times items per unit.
        /// </summary>
        private readonly TableAdapterField m_NumPerMsr = new TableAdapterField(FieldsName.NumPerMsr, FieldsDescription.NumPerMsr, DbType.Decimal);
        private readonly TableAdapterField m_UomCode = new TableAdapterField(FieldsName.UomCode, FieldsDescription.UomCode, 30);
        private readonly TableAdapterField m_Cancelado = new TableAdapterField(FieldsName.Cancelado, FieldsDescription.Cancelado, 2);
        private readonly TableAdapterField m_Vencimento = new TableAdapterField(FieldsName.Vencimento, FieldsDescription.Vencimento, DbType.Date);

        /// <summary>
        /// No handlers are attached here, unlike DeclaracaoExportacaoItensChave, so changing Saldo
        /// and calling Update triggers nothing defined in this class.
        /// </summary>
        public ExportacaoIndireta() : base (Definition.TableName, false)
        {
        }

        /// <summary>
        /// Creates an empty row through this() and then fills it with CopyBy from the given
        /// instance.
        /// </summary>
        public ExportacaoIndireta(ExportacaoIndireta exportacaoIndireta) : this()
        {
            CopyBy(exportacaoIndireta);
        }

        public int Id
        {
            get
            {
                return m_Id.GetInt32();
            }
            set
            {
                m_Id.Value = value;
            }
        }

        public int DocEntry
        {
            get
            {
                return m_DocEntry.GetInt32();
            }
            set
            {
                m_DocEntry.Value = value;
            }
        }

        public int DocNum
        {
            get
            {
                return m_DocNum.GetInt32();
            }
            set
            {
                m_DocNum.Value = value;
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

        public int ObjType
        {
            get
            {
                return m_ObjType.GetInt32();
            }
            set
            {
                m_ObjType.Value = value;
            }
        }

        public int Serial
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

        public string ItemCode
        {
            get
            {
                return m_ItemCode.GetString();
            }
            set
            {
                m_ItemCode.Value = value;
            }
        }

        /// <summary>
        /// Its value decides the removal path in DeclaracaoExportacaoItensChave: a positive
        /// quantity means the balance is restored, and 0 or less means this row is removed.
        /// </summary>
        public decimal Quantidade
        {
            get
            {
                return m_Quantidade.GetDecimal();
            }
            set
            {
                m_Quantidade.Value = value;
            }
        }

        /// <summary>
        /// Remaining balance. Example: Saldo 100; an item with Quantidade 30 is added (70), then
        /// removed while Quantidade is positive (back to 100).
        /// </summary>
        public decimal Saldo
        {
            get
            {
                return m_Saldo.GetDecimal();
            }
            set
            {
                m_Saldo.Value = value;
            }
        }

        public string Chave
        {
            get
            {
                return m_Chave.GetString();
            }
            set
            {
                m_Chave.Value = value;
            }
        }

        /// <summary>
        /// CodigoPrazo and Dias are separate integers, and this class does not derive Vencimento
        /// from them.
        /// </summary>
        public int CodigoPrazo
        {
            get
            {
                return m_CodigoPrazo.GetInt32();
            }
            set
            {
                m_CodigoPrazo.Value = value;
            }
        }

        public int Dias
        {
            get
            {
                return m_Dias.GetInt32();
            }
            set
            {
                m_Dias.Value = value;
            }
        }

        public string CompanyDb
        {
            get
            {
                return m_CompanyDb.GetString();
            }
            set
            {
                m_CompanyDb.Value = value;
            }
        }

        public decimal NumPerMsr
        {
            get
            {
                return m_NumPerMsr.GetDecimal();
            }
            set
            {
                m_NumPerMsr.Value = value;
            }
        }

        public string UomCode
        {
            get
            {
                return m_UomCode.GetString();
            }
            set
            {
                m_UomCode.Value = value;
            }
        }

        /// <summary>
        /// Cancelado is text read through GetString, not a boolean, so callers compare string
        /// values.
        /// </summary>
        public string Cancelado
        {
            get
            {
                return m_Cancelado.GetString();
            }
            set
            {
                m_Cancelado.Value = value;
            }
        }

        public DateTime Vencimento
        {
            get
            {
                return m_Vencimento.GetDateTime();
            }

            set
            {
                m_Vencimento.Value = value;
            }
        }

        /// <summary>
        /// QtDias is a plain auto-property with no TableAdapterField behind it, so it sits outside
        /// the FieldsName column set and keeps its value only on this object.
        /// </summary>
        public int QtDias { get; set; }
    }
}
