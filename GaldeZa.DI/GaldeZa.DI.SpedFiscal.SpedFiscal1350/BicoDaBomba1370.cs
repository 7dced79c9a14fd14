/*
 * Maps one row of the BicoDaBomba1370 table onto the TableAdapter base. Each column is held in a
 * TableAdapterField and exposed through a typed property. The names in FieldsName and the labels
 * in FieldsDescription feed the field constructors, so renaming a column means changing both the
 * struct entry and the field that uses it. Bomba1350 keeps a list of these objects. It copies its
 * own Id into Registro1350Id and calls Salvar on each one, and it loads them back by filtering on
 * that same column.
 */
using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal.SpedFiscal1350
{
    public class BicoDaBomba1370 : TableAdapter
    {
        /// <summary>
        /// Definition.TableName goes to the base constructor and names the table this adapter reads
        /// and writes.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "BicoDaBomba1370";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            /// <summary>
            /// Bomba1350 also uses this name as the filter key when it loads its BicoDaBomba1370
            /// rows, so renaming it changes that query too.
            /// </summary>
            public static readonly string Registro1350Id = "Registro1350Id";
            public static readonly string NumeroDoBico = "NumeroDoBico";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string ItemName = "ItemName";
            public static readonly string NumeroDoTanque = "NumeroDoTanque";
            public static readonly string Registro1300Id = "Registro1300Id";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string Registro1350Id = "Registro1350Id";
            public static readonly string NumeroDoBico = "Número Do Bico";
            public static readonly string ItemCode = "Item Code";
            public static readonly string ItemName = "Item Name";
            public static readonly string NumeroDoTanque = "Número Do Tanque";
            public static readonly string Registro1300Id = "Id do Registro 1300";
        }        
       
        readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);

        /// <summary>
        /// Holds the Id of the owning Bomba1350. That pump overwrites it whenever it is added or
        /// updated while this object is in its list, so a value set here by hand is replaced.
        /// </summary>
        readonly TableAdapterField m_Registro1350Id = new TableAdapterField(FieldsName.Registro1350Id, FieldsDescription.Registro1350Id, System.Data.DbType.Int32);

        readonly TableAdapterField m_NumeroDoBico = new TableAdapterField(FieldsName.NumeroDoBico, FieldsDescription.NumeroDoBico, 3);

        readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, FieldsDescription.ItemCode, 60);

        readonly TableAdapterField m_ItemName = new TableAdapterField(FieldsName.ItemName, FieldsDescription.ItemName, 200);

        readonly TableAdapterField m_NumeroDoTanque = new TableAdapterField(FieldsName.NumeroDoTanque, FieldsDescription.NumeroDoTanque, 3);

        readonly TableAdapterField m_Registro1300Id = new TableAdapterField(FieldsName.Registro1300Id, FieldsDescription.Registro1300Id, System.Data.DbType.Int32);

        public BicoDaBomba1370() : base(Definition.TableName)
        {
        }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int Registro1350Id
        {
            get { return m_Registro1350Id.GetInt32(); }
            set { m_Registro1350Id.Value = value; }
        }

        public string NumeroDoBico
        {
            get { return m_NumeroDoBico.GetString(); }
            set { m_NumeroDoBico.Value = value; }
        }

        public string ItemCode
        {
            get { return m_ItemCode.GetString(); }
            set { m_ItemCode.Value = value; }
        }

        public string ItemName
        {
            get { return m_ItemName.GetString(); }
            set { m_ItemName.Value = value; }
        }

        public string NumeroDoTanque
        {
            get { return m_NumeroDoTanque.GetString(); }
            set { m_NumeroDoTanque.Value = value; }
        }

        /// <summary>
        /// Picks the save mode from Id. A positive Id such as 42 marks the row Retrieved. An Id of
        /// 0 or below marks it Inserted.
        /// </summary>
        public void Salvar()
        {
            if (Id > 0) StateRecord = eState.Retrieved;

            else StateRecord = eState.Inserted;

            DBTaxOne.Save(this);

            // The reset to NoState runs only after Save returns. If Save throws, the state stays
            // at Retrieved or Inserted.
            StateRecord = eState.NoState;
        }
    }
}
