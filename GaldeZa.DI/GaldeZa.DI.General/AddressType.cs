/*
 * Maps the AddressType table, whose rows hold an integer ID and a Name, and seeds it with
 * street-type names. The constructor wires two handlers on the TableAdapter base. The
 * OnAfterCreate handler adds 46 names without checking for existing rows. The OnBeforeLoadValues
 * handler adds only "Comunidade", and only when no stored row already has that exact name.
 * GetByKey sets ID and defers to the base lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Obberel.DI;
using Obberel.DI.B1.Documents;

namespace GaldeZa.DI.General
{
    /// <summary>
    /// Each instance is both one row and the way into the table, so the seeding handlers build
    /// separate instances through DBGaldeZa.CreateObject rather than changing this one.
    /// </summary>
    public class AddressType : TableAdapter
    {

        #region Construtor

        /// <summary>
        /// Hands the table name to the base and registers both seeding handlers on this instance's
        /// events.
        /// </summary>
        public AddressType() : base("AddressType")
        {
            this.OnAfterCreate += new TableAdapterEventHandler(AddressType_OnAfterCreate);
            this.InicialValue = true;
            OnBeforeLoadValues += AddressType_OnBeforeLoadValues;
        }

        /// <summary>
        /// Tops up a single name. It builds a one-item list, reads the stored rows once, and adds
        /// each listed item whose Name has no exact match. String == is ordinal and case-sensitive,
        /// so a stored "comunidade" or "Comunidade " would not stop "Comunidade" being added.
        /// Adding names to lst extends the top-up without changing the check.
        /// </summary>
        private void AddressType_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            List<AddressType> lst = new List<AddressType>();

            AddressType itm;
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Comunidade";
            lst.Add(itm);
            // ToList makes a copy before the loop, so rows added inside the loop are not in it.
            // Two equal names placed in lst would therefore both be added.
            List<AddressType> all = DBGaldeZa.GetAll<AddressType>().ToList();
            foreach (var myItem in lst)
            {
                if (!all.Any(c => c.Name == myItem.Name))
                    myItem.Add();
            }
        }

        /// <summary>
        /// Inserts the full seed set of 46 names: "Outros" first, then Aeroporto through Vila in
        /// alphabetical order, then "Comunidade". Unlike the OnBeforeLoadValues handler it reads no
        /// existing rows, so every name is added each time this handler runs.
        /// </summary>
        private void AddressType_OnAfterCreate(object Sender, TableAdapterEventArgs e)
        {

            List<AddressType> lst = new List<AddressType>();

            AddressType itm;
            // Each name needs its own instance. Reusing one would put the same object in the list
            // repeatedly, and only the last Name assigned would be stored.
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Outros";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Aeroporto";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Alameda";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Área";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Avenida";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Campo";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Chácara";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Colônia";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Condomínio";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Conjunto";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Distrito";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Esplanada";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Estação";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Estrada";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Favela";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Fazenda";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Feira";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Jardim";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Ladeira";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Lago";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Lagoa";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Largo";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Loteamento";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Morro";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Núcleo";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Parque";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Passarela";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Pátio";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Praça";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Quadra";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Recanto";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Residencial";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Rodovia";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Rua";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Setor";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Sítio";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Travessa";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Trecho";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Trevo";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Vale";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Vereda";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Via";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Viaduto";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Viela";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            itm.Name = "Vila";
            lst.Add(itm);
            itm = DBGaldeZa.CreateObject<AddressType>();
            // "Comunidade" is also the one name the OnBeforeLoadValues handler tops up, so both
            // handlers leave this name present.
            itm.Name = "Comunidade";
            lst.Add(itm);
            // Adds in list order. An exception from one Add ends the loop, and the names after it
            // are not added.
            foreach (var myItem in lst)
            {
                myItem.Add();
            }
        }

        #endregion Construtor

        #region Declarações

        /// <summary>
        /// Integer ID column that GetByKey fills before calling the base lookup.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, null, DbType.Int32, 11, null, true, true);
        /// <summary>
        /// Name is the value the seeding check compares, so spelling and accents decide duplicates:
        /// "Área" and "Area" count as different names.
        /// </summary>
        private TableAdapterField m_Name = new TableAdapterField(FieldsName.Name, null, 20);

        #endregion Declarações

        #region "Properties"

        /// <summary>
        /// Column names shared by the field declarations, so each property and its column use one
        /// string.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string Name = "Name";
        }

        /// <summary>
        /// The value lives in the TableAdapterField. The property is only a typed view over it.
        /// </summary>
        public int ID { get => m_ID.GetInt32(); set => m_ID.Value = value;}
        public string Name { get => m_Name.GetString(); set => m_Name.Value = value; }

        #endregion

        #region Metodos

        /// <summary>
        /// Writes pID into ID, then calls the parameterless GetByKey and returns its bool
        /// unchanged. The key travels through the instance, so ID still holds pID afterwards unless
        /// that call changes it.
        /// </summary>
        public bool GetByKey(int pID)
        {
            ID = pID;
            return GetByKey();
        }

        #endregion Metodos
    }
}
