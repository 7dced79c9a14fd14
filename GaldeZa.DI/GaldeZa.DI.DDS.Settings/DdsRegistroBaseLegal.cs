/*
 * Maps the DdsRegistroBaseLegal table, whose rows describe the legal bases that RegistroB looks up
 * by Codigo and writes as B lines. Each column is a TableAdapterField; each public property reads
 * its field through a typed getter and writes by setting Value. When the table is created, a
 * handler inserts fourteen rows with codes 1 to 14, so a fresh table can already answer those
 * lookups. The lengths of Tipo, Artigo, Inciso, Paragrafo, Alinea, Abreviatura and Descricao match
 * RegistroB's fields for the same data.
 */
using System;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.DDS.Settings
{
    public class DdsRegistroBaseLegal : TableAdapter
    {
        /// <summary>
        /// Id is the only field declared as Int32, with length 11 and two flags set to true; the
        /// other numeric columns use Int16 with no length given.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// RegistroB compares Codigo with each movement's CodigoAuxiliar converted to short. If two
        /// rows shared a code, RegistroB would use the first one GetAll returns.
        /// </summary>
        private TableAdapterField m_Codigo = new TableAdapterField(FieldsName.Codigo, FieldsDescription.Codigo, System.Data.DbType.Int16);
        /// <summary>
        /// Tipo holds one character; the seeded rows use O or C.
        /// </summary>
        private TableAdapterField m_Tipo = new TableAdapterField(FieldsName.Tipo, FieldsDescription.Tipo, 1);
        /// <summary>
        /// Numero and Ano are Int16, so values above 32767 do not fit, while the seeded 3882 and
        /// 116 do.
        /// </summary>
        private TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, FieldsDescription.Numero, System.Data.DbType.Int16);
        private TableAdapterField m_Ano = new TableAdapterField(FieldsName.Ano, FieldsDescription.Ano, System.Data.DbType.Int16);
        private TableAdapterField m_Artigo = new TableAdapterField(FieldsName.Artigo, FieldsDescription.Artigo, 4);
        private TableAdapterField m_Inciso = new TableAdapterField(FieldsName.Inciso, FieldsDescription.Inciso, 6);
        private TableAdapterField m_Paragrafo = new TableAdapterField(FieldsName.Paragrafo, FieldsDescription.Paragrafo, 3);
        private TableAdapterField m_Alinea = new TableAdapterField(FieldsName.Alinea, FieldsDescription.Alinea, 1);
        private TableAdapterField m_Abreviatura = new TableAdapterField(FieldsName.Abreviatura, FieldsDescription.Abreviatura, 35);
        /// <summary>
        /// Descricao passes through RegistroB's character stripping before output, so commas,
        /// quotes, hash signs and semicolons stored here do not reach the file.
        /// </summary>
        private TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 255);
 
 
        /// <summary>
        /// Every instance subscribes the seeding handler to OnAfterCreate, including instances
        /// built by the copy constructor.
        /// </summary>
        public DdsRegistroBaseLegal()
            : base(Definition.TableName, false)
        {
            this.OnAfterCreate += new TableAdapterEventHandler(DdsRegistroBaseLegal_OnAfterCreate);
        }

        /// <summary>
        /// Runs after the table is created and inserts fourteen rows with codes 1 to 14. Each row
        /// is built with CreateObject, filled field by field and stored with Add, and every row has
        /// empty Alinea and Abreviatura.
        /// </summary>
        private void DdsRegistroBaseLegal_OnAfterCreate(object sender, TableAdapterEventArgs e)
        {
            var t1 = DBTaxOne.CreateObject<DdsRegistroBaseLegal>();
            // Rows 1, 2, 12 and 13 share Numero, Ano and Artigo 83 and differ only in Inciso: I,
            // II, III and IV.
            t1.Codigo = 1;
            t1.Tipo = "O";
            t1.Numero = 3882;
            t1.Ano = 1989;
            t1.Artigo = "83";
            t1.Inciso = "I";
            t1.Paragrafo = string.Empty;
            t1.Alinea = string.Empty;
            t1.Descricao = "LO 3882/89 art.83 I";
            t1.Abreviatura = string.Empty;
            t1.Add();

            var t2 = DBTaxOne.CreateObject<DdsRegistroBaseLegal>();
            t2.Codigo = 2;
            t2.Tipo = "O";
            t2.Numero = 3882;
            t2.Ano = 1989;
            t2.Artigo = "83";
            t2.Inciso = "II";
            t2.Paragrafo = string.Empty;
            t2.Alinea = string.Empty;
            t2.Descricao = "LO 3882/89 art.83 II";
            t2.Abreviatura = string.Empty;
            t2.Add();

            var t3 = DBTaxOne.CreateObject<DdsRegistroBaseLegal>();
            t3.Codigo = 3;
            t3.Tipo = "O";
            t3.Numero = 3882;
            t3.Ano = 1989;
            t3.Artigo = "3";
            t3.Inciso = "I";
            t3.Paragrafo = string.Empty;
            t3.Alinea = string.Empty;
            t3.Descricao = "LO 3882/89 art.3 I";
            t3.Abreviatura = string.Empty;
            t3.Add();

            var t4 = DBTaxOne.CreateObject<DdsRegistroBaseLegal>();
            t4.Codigo = 4;
            t4.Tipo = "O";
            t4.Numero = 3882;
            t4.Ano = 1989;
            t4.Artigo = "3";
            t4.Inciso = "II";
            t4.Paragrafo = string.Empty;
            t4.Alinea = string.Empty;
            t4.Descricao = "LO 3882/89 art.3 II";
            t4.Abreviatura = string.Empty;
            t4.Add();

            var t5 = DBTaxOne.CreateObject<DdsRegistroBaseLegal>();
            t5.Codigo = 5;
            t5.Tipo = "O";
            t5.Numero = 3882;
            t5.Ano = 1989;
            t5.Artigo = "3";
            t5.Inciso = "III";
            t5.Paragrafo = string.Empty;
            t5.Alinea = string.Empty;
            t5.Descricao = "LO 3882/89 art.3 III";
            t5.Abreviatura = string.Empty;
            t5.Add();

            var t6 = DBTaxOne.CreateObject<DdsRegistroBaseLegal>();
            t6.Codigo = 6;
            t6.Tipo = "O";
            t6.Numero = 3882;
            t6.Ano = 1989;
            t6.Artigo = "3";
            t6.Inciso = "IV";
            t6.Paragrafo = string.Empty;
            t6.Alinea = string.Empty;
            t6.Descricao = "LO 3882/89 art.3 IV";
            t6.Abreviatura = string.Empty;
            t6.Add();

            var t7 = DBTaxOne.CreateObject<DdsRegistroBaseLegal>();
            t7.Codigo = 7;
            t7.Tipo = "O";
            t7.Numero = 3882;
            t7.Ano = 1989;
            t7.Artigo = "60";
            t7.Inciso = "I";
            t7.Paragrafo = string.Empty;
            t7.Alinea = string.Empty;
            t7.Descricao = "LO 3882/89 art.60";
            t7.Abreviatura = string.Empty;
            t7.Add();

            var t8 = DBTaxOne.CreateObject<DdsRegistroBaseLegal>();
            t8.Codigo = 8;
            t8.Tipo = "O";
            t8.Numero = 3882;
            t8.Ano = 1989;
            t8.Artigo = "60";
            t8.Inciso = string.Empty;
            t8.Paragrafo = string.Empty;
            t8.Alinea = string.Empty;
            t8.Descricao = "LO 3882/89 art.60";
            t8.Abreviatura = string.Empty;
            t8.Add();

            // Row 9 is the only one of Tipo C, with Numero 116 and empty Artigo, Inciso and
            // Paragrafo. Only its code, Tipo, Numero, Ano and Descricao hold data.
            var t9 = DBTaxOne.CreateObject<DdsRegistroBaseLegal>();
            t9.Codigo = 9;
            t9.Tipo = "C";
            t9.Numero = 116;
            t9.Ano = 2003;
            t9.Artigo = string.Empty;
            t9.Inciso = string.Empty;
            t9.Paragrafo = string.Empty;
            t9.Alinea = string.Empty;
            t9.Descricao = "LC 116/03";
            t9.Abreviatura = string.Empty;
            t9.Add();

            // Rows 10 and 11 fill Paragrafo, with 7 and 8, instead of Inciso, both under Artigo
            // 66.
            var t10 = DBTaxOne.CreateObject<DdsRegistroBaseLegal>();
            t10.Codigo = 10;
            t10.Tipo = "O";
            t10.Numero = 3882;
            t10.Ano = 1989;
            t10.Artigo = "66";
            t10.Inciso = string.Empty;
            t10.Paragrafo = "7";
            t10.Alinea = string.Empty;
            t10.Descricao = "LO 3882/89 art.66 §7";
            t10.Abreviatura = string.Empty;
            t10.Add();

            var t11 = DBTaxOne.CreateObject<DdsRegistroBaseLegal>();
            t11.Codigo = 11;
            t11.Tipo = "O";
            t11.Numero = 3882;
            t11.Ano = 1989;
            t11.Artigo = "66";
            t11.Inciso = string.Empty;
            t11.Paragrafo = "8";
            t11.Alinea = string.Empty;
            t11.Descricao = "LO 3882/89 art.66 §8";
            t11.Abreviatura = string.Empty;
            t11.Add();

            var t12 = DBTaxOne.CreateObject<DdsRegistroBaseLegal>();
            t12.Codigo = 12;
            t12.Tipo = "O";
            t12.Numero = 3882;
            t12.Ano = 1989;
            t12.Artigo = "83";
            t12.Inciso = "III";
            t12.Paragrafo = string.Empty;
            t12.Alinea = string.Empty;
            t12.Descricao = "LO 3882/89 art.83 III";
            t12.Abreviatura = string.Empty;
            t12.Add();

            var t13 = DBTaxOne.CreateObject<DdsRegistroBaseLegal>();
            t13.Codigo = 13;
            t13.Tipo = "O";
            t13.Numero = 3882;
            t13.Ano = 1989;
            t13.Artigo = "83";
            t13.Inciso = "IV";
            t13.Paragrafo = string.Empty;
            t13.Alinea = string.Empty;
            t13.Descricao = "LO 3882/89 art.83 IV";
            t13.Abreviatura = string.Empty;
            t13.Add();

            // Row 14, Artigo 61, has no Inciso or Paragrafo.
            var t14 = DBTaxOne.CreateObject<DdsRegistroBaseLegal>();
            t14.Codigo = 14;
            t14.Tipo = "O";
            t14.Numero = 3882;
            t14.Ano = 1989;
            t14.Artigo = "61";
            t14.Inciso = string.Empty;
            t14.Paragrafo = string.Empty;
            t14.Alinea = string.Empty;
            t14.Descricao = "LO 3882/89 art.61";
            t14.Abreviatura = string.Empty;
            t14.Add();
        }
        /// <summary>
        /// Builds a new adapter through the default constructor, so the seeding handler is
        /// attached, and then calls CopyBy with the given row.
        /// </summary>
        public DdsRegistroBaseLegal(DdsRegistroBaseLegal pDDSRegistroBaseLegal)
            : this()
        {
            CopyBy<DdsRegistroBaseLegal>(pDDSRegistroBaseLegal);
        }

        /// <summary>
        /// Reads the Id field as Int32; the setter stores the value as given.
        /// </summary>
        public Int32 Id
        {
            get
            {
                return this.m_Id.GetInt32();
            }
            set
            {
                this.m_Id.Value = value;
            }
        }
        /// <summary>
        /// Codigo is read with GetInt16, matching the Int16 type of its field.
        /// </summary>
        public Int16 Codigo
        {
            get
            {
                return this.m_Codigo.GetInt16();
            }
            set
            {
                this.m_Codigo.Value = value;
            }
        }
        /// <summary>
        /// Tipo and the other text properties read their values through GetString.
        /// </summary>
        public String Tipo
        {
            get
            {
                return this.m_Tipo.GetString();
            }
            set
            {
                this.m_Tipo.Value = value;
            }
        }
        /// <summary>
        /// Numero is read as Int16; RegistroB turns it into text and pads it to five characters.
        /// </summary>
        public Int16 Numero
        {
            get
            {
                return this.m_Numero.GetInt16();
            }
            set
            {
                this.m_Numero.Value = value;
            }
        }
        /// <summary>
        /// Ano is read as Int16 and written into RegistroB's four-position numeric field.
        /// </summary>
        public Int16 Ano
        {
            get
            {
                return this.m_Ano.GetInt16();
            }
            set
            {
                this.m_Ano.Value = value;
            }
        }
        public String Artigo
        {
            get
            {
                return this.m_Artigo.GetString();
            }
            set
            {
                this.m_Artigo.Value = value;
            }
        }
        public String Inciso
        {
            get
            {
                return this.m_Inciso.GetString();
            }
            set
            {
                this.m_Inciso.Value = value;
            }
        }
        /// <summary>
        /// Paragrafo holds up to three characters and is empty in every seed row except 10 and 11.
        /// </summary>
        public String Paragrafo
        {
            get
            {
                return this.m_Paragrafo.GetString();
            }
            set
            {
                this.m_Paragrafo.Value = value;
            }
        }
        public String Alinea
        {
            get
            {
                return this.m_Alinea.GetString();
            }
            set
            {
                this.m_Alinea.Value = value;
            }
        }
        /// <summary>
        /// Abreviatura is empty in every seed row, so B lines built from those rows carry an empty
        /// abbreviation.
        /// </summary>
        public String Abreviatura
        {
            get
            {
                return this.m_Abreviatura.GetString();
            }
            set
            {
                this.m_Abreviatura.Value = value;
            }
        }
        public String Descricao
        {
            get
            {
                return this.m_Descricao.GetString();
            }
            set
            {
                this.m_Descricao.Value = value;
            }
        }
        /// <summary>
        /// TableName is passed to the base constructor as the table to map.
        /// </summary>
        public struct Definition
        {
           
            public static readonly string TableName = "DdsRegistroBaseLegal";
        }
        /// <summary>
        /// These names are given to each TableAdapterField as its column name; renaming one changes
        /// which column that field maps to.
        /// </summary>
        public struct FieldsName
        {
            
            public static readonly string Id = "Id";
            public static readonly string Codigo = "Codigo";
            public static readonly string Tipo = "Tipo";
            public static readonly string Numero = "Numero";
            public static readonly string Ano = "Ano";
            public static readonly string Artigo = "Artigo";
            public static readonly string Inciso = "Inciso";
            public static readonly string Paragrafo = "Paragrafo";
            public static readonly string Alinea = "Alinea";
            public static readonly string Abreviatura = "Abreviatura";
            public static readonly string Descricao = "Descricao";
        }
        /// <summary>
        /// These captions go with the same fields; only Id differs from its name and is shown as
        /// Nº.
        /// </summary>
        public struct FieldsDescription
        {
            
            public static readonly string Id = "Nº";
            public static readonly string Codigo = "Codigo";
            public static readonly string Tipo = "Tipo";
            public static readonly string Numero = "Numero";
            public static readonly string Ano = "Ano";
            public static readonly string Artigo = "Artigo";
            public static readonly string Inciso = "Inciso";
            public static readonly string Paragrafo = "Paragrafo";
            public static readonly string Alinea = "Alinea";
            public static readonly string Abreviatura = "Abreviatura";
            public static readonly string Descricao = "Descricao";
        }
        
    }
}
