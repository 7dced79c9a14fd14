/*
 * Describes the Municipio temporary table: the Computador/Usuario pair followed by an integer ID
 * and eight text columns for state, name, flags, official codes and country name. Each property
 * passes straight through to its TableAdapterField, reading with GetInt32 or GetString and writing
 * to Value. The class holds no other state, so an instance is simply one row's worth of field
 * values under the column names kept in FieldsName.
 */
using System;
using System.Data;

using Obberel.DI;


namespace GaldeZa.DI.TabelasTemporarias
{
    public class Municipio : GaldeZaTabelaTemporaria
    {
        private readonly TableAdapterField m_Computador = new TableAdapterField(Municipio.FieldsName.Computador, StringMaxLength: 100);
        private readonly TableAdapterField m_Usuario = new TableAdapterField(Municipio.FieldsName.Usuario, DbType: DbType.Int32);

        private readonly TableAdapterField m_ID = new TableAdapterField(Municipio.FieldsName.ID, DbType: DbType.Int32);
        private readonly TableAdapterField m_State = new TableAdapterField(Municipio.FieldsName.State, StringMaxLength: 2);
        private readonly TableAdapterField m_Municipio = new TableAdapterField(Municipio.FieldsName.Municipio, StringMaxLength: 200);
        /// <summary>
        /// ZFM is declared with room for a single character, and State is declared with two, so
        /// longer values do not fit the declared column sizes.
        /// </summary>
        private readonly TableAdapterField m_ZFM = new TableAdapterField(Municipio.FieldsName.ZFM, StringMaxLength: 1);
        private readonly TableAdapterField m_CodigoIBGE = new TableAdapterField(Municipio.FieldsName.CodigoIBGE, StringMaxLength: 20);
        /// <summary>
        /// CodigoReceita is limited to 8 characters, while CodigoIBGE and CodigoGIA each allow 20.
        /// </summary>
        private readonly TableAdapterField m_CodigoReceita = new TableAdapterField(Municipio.FieldsName.CodigoReceita, StringMaxLength: 8);
        private readonly TableAdapterField m_CodigoGIA = new TableAdapterField(Municipio.FieldsName.CodigoGIA, StringMaxLength: 20);
        private readonly TableAdapterField m_NomePais = new TableAdapterField(Municipio.FieldsName.NomePais, StringMaxLength: 200);

        /// <summary>
        /// The column names live here as static readonly strings, and the field declarations above
        /// read them. Renaming a column therefore means changing the string here, not the field or
        /// property name.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";


            public static readonly string ID = "ID";
            public static readonly string State = "State";
            public static readonly string Municipio = "Municipio";
            public static readonly string ZFM = "ZFM";
            public static readonly string CodigoIBGE = "CodigoIBGE";
            public static readonly string CodigoReceita = "CodigoReceita";
            public static readonly string CodigoGIA = "CodigoGIA";
            public static readonly string NomePais = "NomePais";
        }

        public Municipio() : base("Municipio")
        {
        }

        public Int32 ID
        {
            get { return this.m_ID.GetInt32(); }
            set { this.m_ID.Value = value; }
        }

        public String State
        {
            get { return this.m_State.GetString(); }
            set { this.m_State.Value = value; }
        }

        /// <summary>
        /// C# does not allow a member to share the name of its enclosing type, so the property for
        /// the Municipio column carries a trailing underscore. FieldsName.Municipio keeps the plain
        /// column name.
        /// </summary>
        public String Municipio_
        {
            get { return this.m_Municipio.GetString(); }
            set { this.m_Municipio.Value = value; }
        }

        public String ZFM
        {
            get { return this.m_ZFM.GetString(); }
            set { this.m_ZFM.Value = value; }
        }

        public String CodigoIBGE
        {
            get { return this.m_CodigoIBGE.GetString(); }
            set { this.m_CodigoIBGE.Value = value; }
        }

        public String CodigoReceita
        {
            get { return this.m_CodigoReceita.GetString(); }
            set { this.m_CodigoReceita.Value = value; }
        }

        public String CodigoGIA
        {
            get { return this.m_CodigoGIA.GetString(); }
            set { this.m_CodigoGIA.Value = value; }
        }

        public String Computador
        {
            get { return m_Computador.GetString(); }
            set { m_Computador.Value = value; }
        }

        public String Usuario
        {
            get { return m_Usuario.GetString(); }
            set { m_Usuario.Value = value; }
        }

        public String NomePais
        {
            get { return this.m_NomePais.GetString(); }
            set { this.m_NomePais.Value = value; }
        }
    }
}
