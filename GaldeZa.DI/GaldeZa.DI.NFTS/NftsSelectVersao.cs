/*
 * Maps one row of the LayoutVersaoNfts table onto three Int32 columns, Id, Versao and Layout. Each
 * column is held in a TableAdapterField and exposed through a typed property. The constructor
 * passes the table name to the TableAdapter base and hooks the add events, so every add is
 * followed by a call to the base Update. The copy constructor runs that setup first and then
 * copies field values from another instance.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.NFTS
{
    public class NftsSelectVersao : TableAdapter
    {
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_Versao = new TableAdapterField(FieldsName.Versao, FieldsDescription.Versao, DbType.Int32);

        private TableAdapterField m_Layout = new TableAdapterField(FieldsName.Layout, FieldsDescription.Versao, DbType.Int32);

        public struct Definition
        {
            public static readonly string TableName = "LayoutVersaoNfts";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Versao = "Versao";
            public static readonly string Layout = "Layout";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string Versao = "Versao";
            public static readonly string Layout = "Layout";
        }

        public NftsSelectVersao()
            : base(Definition.TableName, false)
        {
            this.OnBeforeAdd += new TableAdapterEventHandler(Lote_OnBeforeAdd);
            this.OnAfterAdd += new TableAdapterEventHandler(Lote_OnAfterAdd);
        }

        private void Lote_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
        }

        private void Lote_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // Runs the base Update right after each add, so the caller does not have to call it
            // for every row it adds.
            Update();
        }

        /// <summary>
        /// Chaining to this() sets the table name and subscribes the add handlers before CopyBy
        /// copies the other instance's values into this one's fields.
        /// </summary>
        public NftsSelectVersao(NftsSelectVersao pLayoutVersaoNfts)
            : this()
        {
            CopyBy(pLayoutVersaoNfts);
        }

        public int Id
        {
            // Reads through the field's GetInt32; the setter stores the int as the field's Value.
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int Versao
        {
            get { return m_Versao.GetInt32(); }
            set { m_Versao.Value = value; }
        }

        public int Layout
        {
            get { return m_Layout.GetInt32(); }
            set { m_Layout.Value = value; }
        }


    }
}
