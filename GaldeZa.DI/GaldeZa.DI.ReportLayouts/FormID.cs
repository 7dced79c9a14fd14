/*
 * Table adapter for the "FormID" table, with a string ID and a Name. Creating the table seeds one
 * fixed row. Removing a row is refused while any ReportLayoutFormID record still points at its ID.
 * GetByKey loads one row by ID, and GetAll returns every row as FormID objects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.ReportLayouts
{
    public class FormID : TableAdapter
    {
        #region Fields
		private TableAdapterField m_ID = new TableAdapterField("ID", null, DbType.String, 10, null, true, false);
		private TableAdapterField m_Name = new TableAdapterField("Name",null, 100);

		#endregion

		#region Constructors
		public FormID() : base("FormID",false)
		{
			this.OnAfterCreate +=new TableAdapterEventHandler(this.FormID_OnAfterCreate);
            this.OnBeforeRemove += new TableAdapterEventHandler(this.FormID_OnBeforeRemove);
		}

        private void FormID_OnBeforeRemove(object Sender, TableAdapterEventArgs e)
        {
            // The exception reaches whoever started the removal whenever at least one report
            // layout link uses this form's ID.
            if (DBGaldeZa.CreateObject<ReportLayoutFormID>().GetByFormID(ID).Count > 0)
                throw new Exception("Este registro não pode ser excluído. Existem relatórios relacionados com o mesmo.");
        }


        /// <summary>
        /// Runs after the table is created and adds the predefined form rows.
        /// </summary>
        private void FormID_OnAfterCreate(object Sender, TableAdapterEventArgs e)
        {
            // The seed row is filled on a fresh adapter, so this instance's own ID and Name are
            // left untouched.
            FormID vOjb = DBGaldeZa.CreateObject<FormID>();
            List<FormID> vLista = new List<FormID>();



            vOjb.ID = "134";
            vOjb.Name = "Cadastro de Parceiro de Negócios";
            vLista.Add(vOjb);



            foreach (FormID vForm in vLista)
                vOjb.Add();
        }
		#endregion

		#region Properties
		public string ID
		{
			get { return this.m_ID.GetString(); }
			set { this.m_ID.Value = value;}
		}
		public string Name
		{
			get { return this.m_Name.GetString(); }
			set { this.m_Name.Value = value;}
		}

		#endregion

		#region Methods

        /// <summary>
        /// Writes the ID into this instance before the base lookup, so the property keeps the
        /// requested ID even when the lookup returns false.
        /// </summary>
        public bool GetByKey(string ID)
        {
            this.ID = ID;
            return base.GetByKey();
        }
		public List<FormID> GetAll()
		{
			// A TableQuery with no Where entries selects every row of the table.
			return this.GetCollection(new TableQuery(this));
		}
		
		private List<FormID> GetCollection(TableQuery pQuery)
		{
            // Converts each returned DataRow into a FormID through the base adapter's
            // FillCollection.
            return base.FillCollection<FormID>(this.GetData(pQuery).Rows);
		}


		#endregion

		#region TipDescription Structs

		public struct Description
		{
			public const string ID = "ID";
			public const string Name = "Name";

		}
		#endregion

		#region FieldsName Structs

		public struct FieldsName
		{
			public const string ID = "ID";
			public const string Name = "Name";
		}		
		#endregion
    }
}
