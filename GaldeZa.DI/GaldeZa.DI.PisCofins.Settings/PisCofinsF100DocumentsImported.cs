/*
 * Maps one row of the PisCofinsF100DocumentsImported table onto the shared table-adapter base.
 * Each column lives in a TableAdapterField built from a column name, a description and a DbType.
 * Each typed property reads through the field's GetInt32 or GetDateTime and writes by assigning
 * its Value. The nested Definition, FieldsName and FieldsDescription structs supply the strings
 * that the field initializers and constructors pass in, so renaming a column means editing the
 * string there.
 */
namespace GaldeZa.DI.PisCofins.Settings {
    #region Estrutura

    public class PisCofinsF100DocumentsImported : Obberel.DI.TableAdapter
	{
		/// <summary>
		/// Id is the only field built with the longer constructor and its extra arguments 11, 0,
		/// true, true; every other field passes just name, description and type.
		/// </summary>
		private Obberel.DI.TableAdapterField m_Id = new Obberel.DI.TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
		private Obberel.DI.TableAdapterField m_EntityId = new Obberel.DI.TableAdapterField(FieldsName.EntityId, FieldsDescription.EntityId, System.Data.DbType.Int32);
		private Obberel.DI.TableAdapterField m_ObjType = new Obberel.DI.TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, System.Data.DbType.Int32);
		private Obberel.DI.TableAdapterField m_DocEntry = new Obberel.DI.TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, System.Data.DbType.Int32);
		private Obberel.DI.TableAdapterField m_Serial = new Obberel.DI.TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, System.Data.DbType.Int32);
		private Obberel.DI.TableAdapterField m_DocDate = new Obberel.DI.TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, System.Data.DbType.DateTime);
		private Obberel.DI.TableAdapterField m_PisCofinsF100Id = new Obberel.DI.TableAdapterField(FieldsName.PisCofinsF100Id, FieldsDescription.PisCofinsF100Id, System.Data.DbType.Int32);

			/// <summary>
			/// Hands the table name from Definition, together with false, to the base adapter,
			/// which ties the instance to that table.
			/// </summary>
			public PisCofinsF100DocumentsImported() : base(Definition.TableName, false) { }

			/// <summary>
			/// Chaining to this() binds the new instance to the table before CopyBy takes over the
			/// values from the given instance.
			/// </summary>
			public PisCofinsF100DocumentsImported(PisCofinsF100DocumentsImported pPisCofinsF100DocumentsImported) : this()
			{
				CopyBy(pPisCofinsF100DocumentsImported);
			}

			public int Id
			{
				get { return m_Id.GetInt32(); }
				set { m_Id.Value = value; }
			}

			public int EntityId
			{
				get { return m_EntityId.GetInt32(); }
				set { m_EntityId.Value = value; }
			}

			public int ObjType
			{
				get { return m_ObjType.GetInt32(); }
				set { m_ObjType.Value = value; }
			}

			public int DocEntry
			{
				get { return m_DocEntry.GetInt32(); }
				set { m_DocEntry.Value = value; }
			}

			public int Serial
			{
				get { return m_Serial.GetInt32(); }
				set { m_Serial.Value = value; }
			}

			/// <summary>
			/// DocDate is the only DateTime column, so its getter uses GetDateTime rather than
			/// GetInt32.
			/// </summary>
			public System.DateTime DocDate
			{
				get { return m_DocDate.GetDateTime(); }
				set { m_DocDate.Value = value; }
			}

			public int PisCofinsF100Id
			{
				get { return m_PisCofinsF100Id.GetInt32(); }
				set { m_PisCofinsF100Id.Value = value; }
			}

        public struct Definition
		{
			public static readonly string TableName = "PisCofinsF100DocumentsImported";
		}

		public struct FieldsName
		{
			public static readonly string Id = "Id";
			public static readonly string EntityId = "EntityId";
			public static readonly string ObjType = "ObjType";
			public static readonly string DocEntry = "DocEntry";
			public static readonly string Serial = "Serial";
			public static readonly string DocDate = "DocDate";
			public static readonly string PisCofinsF100Id = "PisCofinsF100Id";
		}
		
		/// <summary>
		/// Only Id and EntityId carry a description that differs from the column name; the rest
		/// repeat it.
		/// </summary>
		public struct FieldsDescription
		{
			public static readonly string Id = "Nº";
			public static readonly string EntityId = "Entidade";
			public static readonly string ObjType = "ObjType";
			public static readonly string DocEntry = "DocEntry";
			public static readonly string Serial = "Serial";
			public static readonly string DocDate = "DocDate";
			public static readonly string PisCofinsF100Id = "PisCofinsF100Id";
		}
    }

    #endregion
}
