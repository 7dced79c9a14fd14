/*
 * Maps one row of the BlocoK291ProdConjItensProduzidos table onto typed properties: a produced
 * item, its code, name and decimal quantity, linked to a K290 row through BlocoK290Id. This class
 * attaches no events. Rows are saved and removed from the parent's handlers, which set BlocoK290Id
 * before saving. ObterColunasParaExcel lists the columns that go into the spreadsheet layout.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    public class BlocoK291ProdConjItensProduzidos : TableAdapter
    {
        #region Nome/Descricao dos Campos
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoK290Id = "BlocoK290Id";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string ItemName = "ItemName";
            public static readonly string Quantidade = "Quantidade";
        }
        /// <summary>
        /// Labels differ from the column names except for Id and Quantidade.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoK290Id = "Id. Bloco K290";
            public static readonly string ItemCode = "Cod. Item";
            public static readonly string ItemName = "Desc. Item";
            public static readonly string Quantidade = "Quantidade";
        }
        #endregion

        public struct Definition
        {
            public static readonly string TableName = "BlocoK291ProdConjItensProduzidos";
        }

        #region Campos

        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_BlocoK290Id = new TableAdapterField(FieldsName.BlocoK290Id, FieldsDescription.BlocoK290Id, DbType.Int32);
        /// <summary>
        /// The two text fields use the numeric overload, 200 for the name and 60 for the code, in
        /// place of a DbType.
        /// </summary>
        private readonly TableAdapterField m_ItemName = new TableAdapterField(FieldsName.ItemName, FieldsDescription.ItemName, 200);
        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, FieldsDescription.ItemCode, 60);
        private readonly TableAdapterField m_Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, DbType.Decimal);
        #endregion

        #region Construtor
        /// <summary>
        /// No handlers are attached here, because this row has no child lists of its own to keep in
        /// step.
        /// </summary>
        public BlocoK291ProdConjItensProduzidos() : base(Definition.TableName, false)
        {

        }

        #endregion


        #region Propriedades

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        /// <summary>
        /// Foreign key to the parent K290 row. The parent's Salvar overwrites it with the parent's
        /// Id before saving, so a value set here is replaced whenever the row is saved through the
        /// parent.
        /// </summary>
        public int BlocoK290Id
        {
            get { return m_BlocoK290Id.GetInt32(); }
            set { m_BlocoK290Id.Value = value; }
        }

        public string ItemName
        {
            get { return m_ItemName.GetString(); }
            set { m_ItemName.Value = value; }
        }

        public string ItemCode
        {
            get { return m_ItemCode.GetString(); }
            set { m_ItemCode.Value = value; }
        }

        /// <summary>
        /// The quantity is held as a decimal field and read back with GetDecimal.
        /// </summary>
        public Decimal Quantidade
        {
            get { return m_Quantidade.GetDecimal(); }
            set { m_Quantidade.Value = value; }
        }




        #endregion

        /// <summary>
        /// Returns a new three-column map: the parent key, the item code and the quantity. Id and
        /// ItemName are not listed.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            Dictionary<string, string> campos = new Dictionary<string, string>
            {
                { FieldsName.BlocoK290Id, FieldsDescription.BlocoK290Id },
                { FieldsName.ItemCode, FieldsDescription.ItemCode },
                { FieldsName.Quantidade, FieldsDescription.Quantidade },

            };
            return campos;
        }
    }

}
