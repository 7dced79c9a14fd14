/*
 * Maps one row of the BlocoK302InsumoConsumido table to typed properties. Each property reads or
 * writes a TableAdapterField, and the TableAdapter base does the storage under the table name
 * given in the constructor. The static structs hold column names and captions, and
 * ObterColunasParaExcel pairs a subset of them for spreadsheet output.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Text;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    /// <summary>
    /// BlocoK302
    /// </summary>
    public class BlocoK302InsumoConsumido : TableAdapter
    {
        /// <summary>
        /// Key column: Int32, size 11, default 0, primary key and auto-increment, the same settings
        /// the sibling adapters pass by named arguments.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(BlocoK301ItemProduzido.FieldsName.Id, BlocoK301ItemProduzido.FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_BlocoK300Id = new TableAdapterField(BlocoK301ItemProduzido.FieldsName.BlocoK300Id, BlocoK301ItemProduzido.FieldsDescription.BlocoK300Id, System.Data.DbType.Int32);
        private readonly TableAdapterField m_ItemName = new TableAdapterField(BlocoK301ItemProduzido.FieldsName.ItemName, BlocoK301ItemProduzido.FieldsDescription.ItemName, 200);
        private readonly TableAdapterField m_ItemCode = new TableAdapterField(BlocoK301ItemProduzido.FieldsName.ItemCode, BlocoK301ItemProduzido.FieldsDescription.ItemCode, 60);
        private readonly TableAdapterField m_Quantidade = new TableAdapterField(BlocoK301ItemProduzido.FieldsName.Quantidade, BlocoK301ItemProduzido.FieldsDescription.Quantidade, System.Data.DbType.Decimal);

        #region TableDef
        public struct Definition
        {
            public static readonly string TableName = "BlocoK302InsumoConsumido";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoK300Id = "BlocoK300Id";

            public static readonly string ItemCode = "ItemCode";
            public static readonly string ItemName = "ItemName";
            public static readonly string Quantidade = "Quantidade";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoK300Id = "BlocoK300Id";

            public static readonly string ItemCode = "Cod. Item";
            public static readonly string ItemName = "Desc. Item";
            public static readonly string Quantidade = "Quantidade";

        }
        #endregion

        public BlocoK302InsumoConsumido() : base(Definition.TableName, false)
        {
        }
        /// <summary>
        /// Each property is a thin wrapper: the getter converts the stored field value with the
        /// typed GetXxx call and the setter stores the raw value, so no validation happens here.
        /// </summary>
        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }
        public int BlocoK300Id
        {
            get => m_BlocoK300Id.GetInt32();
            set => m_BlocoK300Id.Value = value;
        }
        public string ItemName
        {
            get => m_ItemName.GetString();
            set => m_ItemName.Value = value;
        }
        public string ItemCode
        {
            get => m_ItemCode.GetString();
            set => m_ItemCode.Value = value;
        }
        public decimal Quantidade
        {
            get => m_Quantidade.GetDecimal();
            set => m_Quantidade.Value = value;
        }
        /// <summary>
        /// Builds a new dictionary on every call, mapping column name to caption. Only BlocoK300Id,
        /// ItemCode and Quantidade are included, so Id and ItemName are left out of the export.
        /// Keys must stay distinct, because the collection initializer calls Add and a repeated key
        /// throws ArgumentException.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            var retorno = new Dictionary<string, string>
            {
                { FieldsName.BlocoK300Id, FieldsDescription.BlocoK300Id },
                { FieldsName.ItemCode, FieldsDescription.ItemCode },
                { FieldsName.Quantidade, FieldsDescription.Quantidade }
            };
            return retorno;
        }
    }
}
