/*
 * Maps one row of the PisCofinsM605 table, a child line of a PisCofinsM600 record, onto typed
 * properties. Each property reads its TableAdapterField through a typed getter and writes through
 * Value. This class attaches no event handlers. The parent PisCofinsM600 sets PisCofinsM600Id on
 * each line before saving it, loads lines by that column, and marks them removed when the parent
 * is removed.
 */
using Obberel.DI;
using System;
using System.Text;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM605 : TableAdapter
    {
        #region [ Campos ]

        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, size: 11, defaultValue: 0, primaryKey: true, autoIncrement: true);
        /// <summary>
        /// Link to the parent record. For lines in the parent's M605List, PisCofinsM600 overwrites
        /// this with its own Id after each add or update, so a value set here by hand does not
        /// survive a parent save.
        /// </summary>
        private TableAdapterField m_PisCofinsM600Id = new TableAdapterField(FieldsName.PisCofinsM600Id, FieldsDescription.PisCofinsM600Id, System.Data.DbType.Int32);
        private TableAdapterField m_NumeroCampo = new TableAdapterField(FieldsName.NumeroCampo, FieldsDescription.NumeroCampo, System.Data.DbType.Int32);
        /// <summary>
        /// Declared with size 6 and no DbType, and exposed as a string, so a code keeps any leading
        /// zeros.
        /// </summary>
        private TableAdapterField m_CodigoReceita = new TableAdapterField(FieldsName.CodigoReceita, FieldsDescription.CodigoReceita, size: 6);
        private TableAdapterField m_ValorDebito = new TableAdapterField(FieldsName.ValorDebito, FieldsDescription.ValorDebito, System.Data.DbType.Decimal);

        #endregion [ Campos ]

        #region [ Struct - Definition ]

        public struct Definition
        {
            public static readonly string TableName = "PisCofinsM605";
        }

        #endregion [ Struct - Definition ]

        #region [ Struct - FieldsName ]

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string PisCofinsM600Id = "PisCofinsM600Id";
            public static readonly string NumeroCampo = "NumeroCampo";
            public static readonly string CodigoReceita = "CodigoReceita";
            public static readonly string ValorDebito = "ValorDebito";
        }

        #endregion [ Struct - FieldsName ]

        #region [ Struct - FieldsDescription ]

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string PisCofinsM600Id = "PisCofinsM600Id";
            public static readonly string NumeroCampo = "Número Campo";
            public static readonly string CodigoReceita = "Código da receita referente à contribuição a recolher";
            public static readonly string ValorDebito = "Valor do Débito correspondente";
        }

        #endregion [ Struct - FieldsDescription ]

        /// <summary>
        /// Ties the record to its table name only; it attaches no handlers and sets no defaults, so
        /// the fields start with whatever the TableAdapterField constructor gives them.
        /// </summary>
        public PisCofinsM605() : base(Definition.TableName)
        {
        }

        /// <summary>
        /// Runs this() first, so the table name is in place before CopyBy fills the fields from the
        /// given line.
        /// </summary>
        public PisCofinsM605(PisCofinsM605 pPisCofinsM605) : this()
        {
            this.CopyBy(pPisCofinsM605);
        }

        #region [ Properties ]

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { this.m_Id.Value = value; }
        }

        public int PisCofinsM600Id
        {
            get { return m_PisCofinsM600Id.GetInt32(); }
            set { this.m_PisCofinsM600Id.Value = value; }
        }

        public int NumeroCampo
        {
            get { return m_NumeroCampo.GetInt32(); }
            set { this.m_NumeroCampo.Value = value; }
        }

        public string CodigoReceita
        {
            get { return m_CodigoReceita.GetString(); }
            set { this.m_CodigoReceita.Value = value; }
        }

        public decimal ValorDebito
        {
            get { return m_ValorDebito.GetDecimal(); }
            set { this.m_ValorDebito.Value = value; }
        }

        #endregion [ Properties ]
    }
}
