/*
 * Maps the LcdprModeloListaItens table onto a TableAdapter with four columns: an integer Id, a
 * fiscal-model text, an integer item and an item name. Each column is exposed as a typed property
 * that reads and writes the value of its backing field. GetByModeloFiscal filters the table on the
 * fiscal-model column and turns the returned rows into a list of instances.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Text;


namespace GaldeZa.DI.Lcdpr
{
    public class LcdprModeloListaItens : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ModeloFiscal = "ModeloFiscal";
            public static readonly string Item = "Item";
            public static readonly string NomeItem = "NomeItem";
        }

        #region "Private Fields"
        /// <summary>
        /// Id is the only field given a DbType, a length of 11 and the two extra true flags. The
        /// text fields pass null as the description and only a size (100 or 200).
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, null, System.Data.DbType.Int32, 11, null, true, true);
        private readonly TableAdapterField m_ModeloFiscal = new TableAdapterField(FieldsName.ModeloFiscal, null, 100);
        private readonly TableAdapterField m_Item = new TableAdapterField(FieldsName.Item, null, System.Data.DbType.Int32);
        private readonly TableAdapterField m_NomeItem = new TableAdapterField(FieldsName.NomeItem, null, 200);
        #endregion
        #region CTORS
        /// <summary>
        /// The base constructor receives the physical table name, and the OnBeforeAdd handler is
        /// attached once per instance.
        /// </summary>
        public LcdprModeloListaItens()
          : base("LcdprModeloListaItens", false)
        {
            InicialValue = true;
            OnBeforeAdd += LcdprModeloListaItens_OnBeforeAdd;
        }

        private void LcdprModeloListaItens_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
        }
        #endregion

        #region Propriedades
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public string ModeloFiscal
        {
            get { return m_ModeloFiscal.GetString(); }
            set { m_ModeloFiscal.Value = value; }
        }

        public int Item
        {
            get { return m_Item.GetInt32(); }
            set { m_Item.Value = value; }
        }

        public string NomeItem
        {
            get { return m_NomeItem.GetString(); }
            set { m_NomeItem.Value = value; }
        }
        #endregion

        #region Métodos
        /// <summary>
        /// The query is bound to this adapter and has a single equality filter on ModeloFiscal. For
        /// example, passing "X" yields every row whose ModeloFiscal is "X", each filled into a new
        /// LcdprModeloListaItens.
        /// </summary>
        internal List<LcdprModeloListaItens> GetByModeloFiscal(string pModelo)
        {
            TableQuery queryModelo = new TableQuery(this, false);
            queryModelo.Where.Add(new QueryParam(m_ModeloFiscal, pModelo));
            return FillCollection<LcdprModeloListaItens>(GetData(queryModelo).Rows);
        }
        #endregion
    }
}
