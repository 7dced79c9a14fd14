/*
 * Maps the batch master table (OIBT) and the batch transaction table (IBT1) to TableAdapter
 * subclasses whose column properties are read-only. BatchNumber identifies a batch by item, batch
 * number and warehouse. BatchNumberTrans ties a batch to a document line through base type, entry
 * and line number. BatchNumberTrans also carries two settable date properties that no column
 * backs, and B1Helper.GetBatchNumbers fills them from the matching BatchNumber row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Obberel.DI.B1.BatchNumbers
{
    /// <summary>Lote de um item no SAP Business One (tabela OIBT): datas de fabricação e de validade.</summary>
    public class BatchNumber : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string ItemCode = "ItemCode";
            public static readonly string BatchNum = "BatchNum";
            public static readonly string WhsCode = "WhsCode";
            public static readonly string PrdDate = "PrdDate";
            public static readonly string ExpDate = "ExpDate";
            public static readonly string Quantity = "Quantity";
        }

        /// <summary>
        /// Item, batch and warehouse together form the key. These are the same three values
        /// GetBatchNumbers uses to find the dates of a transaction row.
        /// </summary>
        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, "Item", 50) { Key = true };
        private readonly TableAdapterField m_BatchNum = new TableAdapterField(FieldsName.BatchNum, "Lote", 36) { Key = true };
        private readonly TableAdapterField m_WhsCode = new TableAdapterField(FieldsName.WhsCode, "Depósito", 8) { Key = true };
        private readonly TableAdapterField m_PrdDate = new TableAdapterField(FieldsName.PrdDate, "Fabricação", DbType.DateTime);
        private readonly TableAdapterField m_ExpDate = new TableAdapterField(FieldsName.ExpDate, "Validade", DbType.DateTime);
        private readonly TableAdapterField m_Quantity = new TableAdapterField(FieldsName.Quantity, "Quantidade", DbType.Decimal, 19, 6);

        /// <summary>
        /// Has no companyDb constructor, so DBName comes from the object initializer in GetAll.
        /// </summary>
        public BatchNumber() : base("OIBT", false) { }

        public string ItemCode => m_ItemCode.GetString();
        public string BatchNum => m_BatchNum.GetString();
        public string WhsCode => m_WhsCode.GetString();
        public DateTime PrdDate => m_PrdDate.GetDateTime();
        public DateTime ExpDate => m_ExpDate.GetDateTime();
        public decimal Quantity => m_Quantity.GetDecimal();
    }

    /// <summary>Lote movimentado por uma linha de documento (tabela IBT1), com as datas do lote quando pedidas.</summary>
    public class BatchNumberTrans : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string ItemCode = "ItemCode";
            public static readonly string BatchNum = "BatchNum";
            public static readonly string WhsCode = "WhsCode";
            public static readonly string BaseType = "BaseType";
            public static readonly string BaseEntry = "BaseEntry";
            public static readonly string BaseLinNum = "BaseLinNum";
            public static readonly string Quantity = "Quantity";
        }

        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, "Item", 50) { Key = true };
        private readonly TableAdapterField m_BatchNum = new TableAdapterField(FieldsName.BatchNum, "Lote", 36) { Key = true };
        private readonly TableAdapterField m_WhsCode = new TableAdapterField(FieldsName.WhsCode, "Depósito", 8) { Key = true };
        /// <summary>
        /// BaseType, BaseEntry and BaseLinNum are Key fields but have no properties. They are
        /// reached only as filter names through FieldsName.
        /// </summary>
        private readonly TableAdapterField m_BaseType = new TableAdapterField(FieldsName.BaseType, "Tipo do documento", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_BaseEntry = new TableAdapterField(FieldsName.BaseEntry, "Documento", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_BaseLinNum = new TableAdapterField(FieldsName.BaseLinNum, "Linha", DbType.Int32) { Key = true };
        private readonly TableAdapterField m_Quantity = new TableAdapterField(FieldsName.Quantity, "Quantidade", DbType.Decimal, 19, 6);

        public BatchNumberTrans() : base("IBT1", false) { }

        public string ItemCode => m_ItemCode.GetString();
        public string BatchNum => m_BatchNum.GetString();
        public string WhsCode => m_WhsCode.GetString();
        public decimal Quantity => m_Quantity.GetDecimal();

        /// <summary>
        /// Not declared as a TableAdapterField, so it holds default(DateTime) until GetBatchNumbers
        /// sets it from BatchNumber.PrdDate.
        /// </summary>
        public DateTime MnfDate { get; set; }

        /// <summary>
        /// Set from BatchNumber.ExpDate in the same loop as MnfDate.
        /// </summary>
        public DateTime ExpDate { get; set; }
    }
}
