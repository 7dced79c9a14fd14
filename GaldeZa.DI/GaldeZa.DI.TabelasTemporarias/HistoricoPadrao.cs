/*
 * Defines the temporary table "HistoricoPadrao" as a TableAdapter with five columns. Each column
 * is a TableAdapterField built from a FieldsName entry, a FieldsDescription entry and either a
 * size or a DbType. Public properties read a column through GetString or GetInt32 and write it by
 * assigning the field's Value, so callers work with typed values rather than the fields. The copy
 * constructor chains to the default one, so the table name and fields are set up before CopyBy
 * runs.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.TabelasTemporarias
{
    public class HistoricoPadrao : TableAdapter
    {
        /// <summary>
        /// String columns take a number where typed columns take a DbType: 100 for Computador and
        /// CodigoHistorico, and 200 for DescricaoHistorico.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 100);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, DbType.Int32);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
        private TableAdapterField m_CodigoHistorico = new TableAdapterField(FieldsName.CodigoHistorico, FieldsDescription.CodigoHistorico, 100);
        private TableAdapterField m_DescricaoHistorico = new TableAdapterField(FieldsName.DescricaoHistorico, FieldsDescription.DescricaoHistorico, 200);

        public HistoricoPadrao() :
            base("HistoricoPadrao", false)
        {
        }

        public HistoricoPadrao(HistoricoPadrao padrao) :
            this()
        {
            // Runs only after this() has completed, so CopyBy acts on an instance whose base
            // constructor and field initializers have already run.
            CopyBy(padrao);
        }

        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string CodigoHistorico = "CodigoHistorico";
            public static readonly string DescricaoHistorico = "DescricaoHistorico";
        }

        /// <summary>
        /// Holds the same text as FieldsName for every column and supplies each field's second
        /// constructor argument.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string CodigoHistorico = "CodigoHistorico";
            public static readonly string DescricaoHistorico = "DescricaoHistorico";
        }

        /// <summary>
        /// Each property converts on read and stores the raw value on write, so the setter does no
        /// conversion or length check of its own.
        /// </summary>
        public string Computador
        {
            get { return m_Computador.GetString(); }
            set { m_Computador.Value = value; }
        }

        public int Usuario
        {
            get { return m_Usuario.GetInt32(); }
            set { m_Usuario.Value = value; }
        }

        public int Entidade
        {
            get { return m_Entidade.GetInt32(); }
            set { m_Entidade.Value = value; }
        }

        public string CodigoHistorico
        {
            get { return m_CodigoHistorico.GetString(); }
            set { m_CodigoHistorico.Value = value; }
        }

        public string DescricaoHistorico
        {
            get { return m_DescricaoHistorico.GetString(); }
            set { m_DescricaoHistorico.Value = value; }
        }
    }
}
