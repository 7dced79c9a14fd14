/*
 * Maps one row of the DCRENotaEntrada table: a document number, supplier code and name, date and
 * serial, one item with its quantity and unit price, and the ID of a DCREItemFilho. Unlike
 * DCREItemPai, it has no child lists or event handlers, so persisting it touches only this row.
 */
using Obberel.DI;
using System;

namespace GaldeZa.DI.DCR_e.Dominio
{
    public class DCRENotaEntrada : TableAdapter
    {
        /// <summary>
        /// Table name passed to the base constructor; FieldsName gives the column names and
        /// FieldsDescription their display labels.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DCRENotaEntrada";
        }
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string DocDate = "DocDate";
            public static readonly string Serial = "Serial";
            public static readonly string NomeItem = "NomeItem";
            /// <summary>
            /// DescricacaoItem is the column name as it stands; the property, the field and the
            /// label key all use this spelling, so it has to match the table's column.
            /// </summary>
            public static readonly string DescricacaoItem = "DescricacaoItem";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string PrecoUnit = "PrecoUnit";
            public static readonly string DCREItemFilhoID = "DCREItemFilhoID";
        }
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string DocEntry = "Nº";
            public static readonly string CardCode = "Cod. Fornecedor";
            public static readonly string CardName = "Nome Fornecedor";
            public static readonly string DocDate = "Data do Documento";
            public static readonly string Serial = "Serial";
            /// <summary>
            /// NomeItem is labelled as the item code, while DescricacaoItem carries the item text.
            /// </summary>
            public static readonly string NomeItem = "Cod. Item";
            public static readonly string DescricacaoItem = "Descrição Item";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string PrecoUnit = "Preço Unit.";
            public static readonly string DCREItemFilhoID = "Nº Item Filho";
        }

        /// <summary>
        /// ID is the only field declared with the extra arguments after its type; the Id property
        /// below reads and writes it.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, System.Data.DbType.Int32);
        /// <summary>
        /// Text columns are given by a size alone: 15 for the supplier code, 100 for its name, 20
        /// for the item code and 100 for the item text.
        /// </summary>
        private TableAdapterField _CardCode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 15);
        private TableAdapterField _CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 100);
        private TableAdapterField _DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, System.Data.DbType.DateTime);
        /// <summary>
        /// Serial is an Int32 column, so it holds a number rather than text.
        /// </summary>
        private TableAdapterField _Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, System.Data.DbType.Int32);
        private TableAdapterField _NomeItem = new TableAdapterField(FieldsName.NomeItem, FieldsDescription.NomeItem, 20);
        private TableAdapterField _DescricacaoItem = new TableAdapterField(FieldsName.DescricacaoItem, FieldsDescription.DescricacaoItem, 100);
        /// <summary>
        /// Quantidade and PrecoUnit are Decimal columns; this class stores both but computes no
        /// total from them.
        /// </summary>
        private TableAdapterField _Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, System.Data.DbType.Decimal);
        private TableAdapterField _PrecoUnit = new TableAdapterField(FieldsName.PrecoUnit, FieldsDescription.PrecoUnit, System.Data.DbType.Decimal);
        /// <summary>
        /// Int32 column holding the ID of a DCREItemFilho; nothing in this class sets it, so
        /// whoever builds the row must fill it before saving.
        /// </summary>
        private TableAdapterField _DCREItemFilhoID = new TableAdapterField(FieldsName.DCREItemFilhoID, FieldsDescription.DCREItemFilhoID, System.Data.DbType.Int32);

        /// <summary>
        /// Registers no handlers, unlike DCREItemPai, so adding, updating or removing this row
        /// affects no other table through this class.
        /// </summary>
        public DCRENotaEntrada() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Runs the parameterless constructor and then CopyBy with the source, so the copy starts
        /// as a fresh object first.
        /// </summary>
        public DCRENotaEntrada(DCRENotaEntrada dcreNotaEntrada) : this()
        {
            CopyBy(dcreNotaEntrada);
        }

        #region Properties

        /// <summary>
        /// Named Id but backed by the ID column declared above.
        /// </summary>
        public int Id
        {
            get { return _ID.GetInt32(); }
            set { _ID.Value = value; }
        }
        public int DocEntry
        {
            get { return _DocEntry.GetInt32(); }
            set { _DocEntry.Value = value; }
        }
        public string CardCode
        {
            get { return _CardCode.GetString(); }
            set { _CardCode.Value = value; }
        }
        public string CardName
        {
            get { return _CardName.GetString(); }
            set { _CardName.Value = value; }
        }
        public System.DateTime DocDate
        {
            get { return _DocDate.GetDateTime(); }
            set { _DocDate.Value = value; }
        }
        public int Serial
        {
            get { return _Serial.GetInt32(); }
            set { _Serial.Value = value; }
        }
        public string NomeItem
        {
            get { return _NomeItem.GetString(); }
            set { _NomeItem.Value = value; }
        }
        public string DescricacaoItem
        {
            get { return _DescricacaoItem.GetString(); }
            set { _DescricacaoItem.Value = value; }
        }
        public decimal Quantidade
        {
            get { return _Quantidade.GetDecimal(); }
            set { _Quantidade.Value = value; }
        }
        public decimal PrecoUnit
        {
            get { return _PrecoUnit.GetDecimal(); }
            set { _PrecoUnit.Value = value; }
        }
        public int DCREItemFilhoID
        {
            get { return _DCREItemFilhoID.GetInt32(); }
            set { _DCREItemFilhoID.Value = value; }
        }
        #endregion

    }
}
