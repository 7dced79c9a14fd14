/*
 * Table adapter for a tree of menu items stored in "MenuItem". Each item points to its parent
 * through Father, and items are ordered by VisOrder. Creating the table seeds 13 top-level items,
 * all flagged System. Later items added without an ID get a GUID and are placed after the existing
 * rows. Removal is refused while report layouts reference the item. GetByFather reads one level of
 * the tree, and GetUserMenus lists the non-system items.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.ReportLayouts
{
    public class MenuItem : TableAdapter
    {
        #region Fields
		public TableAdapterField m_ID = new TableAdapterField("ID", null, DbType.String, 40, null, true, false);
		public TableAdapterField m_Name = new TableAdapterField("Name", null, 100);
		/// <summary>
		/// Father is 40 long like ID, so it can hold a generated GUID string (36 characters). An
		/// empty Father marks a top-level item.
		/// </summary>
		public TableAdapterField m_Father = new TableAdapterField("Father", null, 40);
		public TableAdapterField m_System = new TableAdapterField("System", null, DbType.Boolean);
		public TableAdapterField m_VisOrder = new TableAdapterField("VisOrder", null, DbType.Int32);

		#endregion

		#region Constructors
		public MenuItem() : base("MenuItem",false)
		{
			this.OnAfterCreate +=new TableAdapterEventHandler(this.MenuItem_OnAfterCreate);
            OnBeforeRemove += new TableAdapterEventHandler(this.MenuItem_OnBeforeRemove);
            OnBeforeAdd+=new TableAdapterEventHandler(MenuItem_OnBeforeAdd);
		}

        /// <summary>
        /// Only items that arrive without an ID get a key and an order generated here. The seeded
        /// items keep their preset IDs and whatever VisOrder they were given.
        /// </summary>
        void MenuItem_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            if (String.IsNullOrEmpty(ID))
            {
                this.ID = Guid.NewGuid().ToString();
                // The current row count becomes the new position, so a table with 13 rows gives
                // the new item VisOrder 13, after the seeded ones.
                this.VisOrder = Connection.Instance.SqlExecuteScalar<int>("Select Count(ID) From " + base.FullTableName());
            }
        }

        private void MenuItem_OnBeforeRemove(object Sender, TableAdapterEventArgs e)
        {
            // The child lookup passes false, so both system and user children count.
            if (this.GetByFather(this.ID, false).Count > 0)
                this.AddLog("Este registro não pode ser excluído. Existem itens relacionados com o mesmo.");

            
            // Any report layout linked to this menu item stops the removal with an exception.
            if (DBGaldeZa.CreateObject<ReportLayoutMenu>().GetByMenuItem(this.ID).Count > 0)
                throw new Exception("Este registro não pode ser excluído. Existem relatórios relacionados com o mesmo.");
        }

        /// <summary>
        /// Seeds the fixed top-level menu entries when the table is created. Each entry has a
        /// preset ID and an empty Father.
        /// </summary>
        private void MenuItem_OnAfterCreate(object Sender, TableAdapterEventArgs e)
        {
            List<MenuItem> vLista = new List<MenuItem>();

            MenuItem vOjb = DBGaldeZa.CreateObject<MenuItem>();
            vOjb.ID = "3328";
            vOjb.Name = "Administração";
            vOjb.Father = String.Empty;
            vLista.Add(vOjb);

            MenuItem vOjb1 = DBGaldeZa.CreateObject<MenuItem>();
            vOjb1.ID = "1536";
            vOjb1.Father = String.Empty;
            vOjb1.Name = "Finanças";
            vLista.Add(vOjb1);

            MenuItem vOjb11 = DBGaldeZa.CreateObject<MenuItem>();
            vOjb11.ID = "2569";
            vOjb11.Name = "Oportunidade de Vendas";
            vOjb11.Father = String.Empty;
            vLista.Add(vOjb11);

            MenuItem vOjb2 = DBGaldeZa.CreateObject<MenuItem>();
            vOjb2.ID = "2048";
            vOjb2.Name = "Vendas - C/R";
            vOjb2.Father = String.Empty;
            vLista.Add(vOjb2);

            MenuItem vOjb3 = DBGaldeZa.CreateObject<MenuItem>();
            vOjb3.ID = "2304";
            vOjb3.Name = "Compras - C/P";
            vOjb3.Father = String.Empty;
            vLista.Add(vOjb3);

            MenuItem vOjb4 = DBGaldeZa.CreateObject<MenuItem>();
            vOjb4.ID = "43535";
            vOjb4.Name = "Parceiros de Negócios";
            vOjb4.Father = String.Empty;
            vLista.Add(vOjb4);

            MenuItem vOjb5 = DBGaldeZa.CreateObject<MenuItem>();
            vOjb5.ID = "43537";
            vOjb5.Name = "Banco";
            vOjb5.Father = String.Empty;
            vLista.Add(vOjb5);

            MenuItem vOjb7 = DBGaldeZa.CreateObject<MenuItem>();
            vOjb7.ID = "3072";
            vOjb7.Name = "Inventário";
            vOjb7.Father = String.Empty;
            vLista.Add(vOjb7);

            MenuItem vOjb8 = DBGaldeZa.CreateObject<MenuItem>();
            vOjb8.ID = "4353";
            vOjb8.Name = "Produção";
            vOjb8.Father = String.Empty;
            vLista.Add(vOjb8);

            MenuItem vOjb81 = DBGaldeZa.CreateObject<MenuItem>();
            vOjb81.ID = "43543";
            vOjb81.Name = "MRP";
            vOjb81.Father = String.Empty;
            vLista.Add(vOjb81);

            MenuItem vOjb9 = DBGaldeZa.CreateObject<MenuItem>();
            vOjb9.ID = "3584";
            vOjb9.Name = "Serviço";
            vOjb9.Father = String.Empty;
            vLista.Add(vOjb9);

            MenuItem vOjb91 = DBGaldeZa.CreateObject<MenuItem>();
            vOjb91.ID = "43544";
            vOjb91.Name = "Recuros Humanos";
            vOjb91.Father = String.Empty;
            vLista.Add(vOjb91);

            MenuItem vOjb10 = DBGaldeZa.CreateObject<MenuItem>();
            vOjb10.ID = "43545";
            vOjb10.Name = "Relatórios";
            vOjb10.Father = String.Empty;
            vLista.Add(vOjb10);

            // Every seeded entry is marked as a system item, which keeps them out of GetUserMenus.
            // SaveLines then stores the whole list.
            vLista.ForEach(c => { c.System = true; });
            this.SaveLines(vLista);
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
		public string Father
		{
			get { return this.m_Father.GetString(); }
			set { this.m_Father.Value = value;}
		}
		/// <summary>
		/// Seeded items have this set to true. Items created through OnBeforeAdd keep whatever
		/// value the caller set.
		/// </summary>
		public bool System
		{
			get { return this.m_System.GetBool(); }
			set { this.m_System.Value = value;}
		}
		public int VisOrder
		{
			get { return this.m_VisOrder.GetInt32(); }
			set { this.m_VisOrder.Value = value;}
		}
		#endregion

		#region Methods

        /// <summary>
        /// Sets ID on this instance before the base lookup, so the property holds the requested key
        /// even if no row is found.
        /// </summary>
        public bool GetByKey(string ID)
        {
            this.ID = ID;
            return base.GetByKey();
        }
        /// <summary>
        /// Returns only the direct children of pID. Passing String.Empty returns the top-level
        /// items. With pOnlySystem set, user-created items are filtered out.
        /// </summary>
        public List<MenuItem> GetByFather(string pID, bool pOnlySystem)
        {
            TableQuery vQuery = new TableQuery(this);
            vQuery.Where.Add(new QueryParam(m_Father, pID));

            if (pOnlySystem)
                vQuery.Where.Add(new QueryParam(m_System, true));

            // Sorting by VisOrder keeps siblings in their stored display sequence.
            vQuery.OrderBy.Add(new OrderBy(new QueryParam(m_VisOrder)));
            return this.GetCollection(vQuery);
        }
		
		private List<MenuItem> GetCollection(TableQuery pQuery)
		{
			return base.FillCollection<MenuItem>(this.GetData(pQuery).Rows);
		}

        /// <summary>
        /// Returns non-system items from every level of the tree, because no Father filter is
        /// applied, sorted by VisOrder.
        /// </summary>
        public List<MenuItem> GetUserMenus()
        {
            TableQuery vQuery = new TableQuery(this);
            vQuery.Where.Add(new QueryParam(m_System, false));

            vQuery.OrderBy.Add(new OrderBy(new QueryParam(m_VisOrder)));
            return this.GetCollection(vQuery);
        }
		#endregion

		#region TipDescription Structs

		public struct Description
		{
			public const string ID = "ID";
			public const string Name = "Name";
			public const string Father = "Father";
			public const string System = "System";
			public const string VisOrder = "VisOrder";

		}
		#endregion

		#region FieldsName Structs

		public struct FieldsName
		{
			public const string ID = "ID";
			public const string Name = "Name";
			public const string Father = "Father";
			public const string System = "System";
			public const string VisOrder = "VisOrder";
		}		
		#endregion
    }
}
