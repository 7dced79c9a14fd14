/*
 * Defines the persisted settings record for one GIA SP declaration, bound to the "GiaSpSetting"
 * table through the TableAdapter base class. Each column is declared once as a TableAdapterField,
 * built from its FieldsName and FieldsDescription entries, and every public property reads or
 * writes that field's value. The two enum properties do not store anything of their own. They
 * convert to and from the integer RegimeTributarioId and TipoGiaId properties, so both views of a
 * column always stay in step.
 */
using Obberel.DI;

using System;
using System.Data;

using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaSP
{
    public class GiaSpSetting : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "GiaSpSetting";
        }

        public GiaSpSetting() : base(Definition.TableName)
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the table name and field definitions
        /// exist before the source record is handed to CopyBy.
        /// </summary>
        public GiaSpSetting(GiaSpSetting pGiaSpSetting) : this()
        {
            CopyBy<GiaSpSetting>(pGiaSpSetting);
        }

        /// <summary>
        /// Only Id passes the extra size and flag arguments to the field constructor. Every other
        /// column uses the short form with just a name, a label and a DbType.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        /// <summary>
        /// Declared as Int16 columns, but read back through GetInt32 and exposed as int properties
        /// below.
        /// </summary>
        private TableAdapterField m_RegimeTributarioId = new TableAdapterField(FieldsName.RegimeTributarioId, FieldsDescription.RegimeTributarioId, DbType.Int16);
        private TableAdapterField m_TipoGiaId = new TableAdapterField(FieldsName.TipoGiaId, FieldsDescription.TipoGiaId, DbType.Int16);
        private TableAdapterField m_DataReferenciaInicial = new TableAdapterField(FieldsName.DataReferenciaInicial, FieldsDescription.DataReferenciaInicial, DbType.DateTime);

        /// <summary>
        /// The column names given to the field definitions above. The setting class for GIA-ST
        /// follows the same pattern, and GiaSTServico uses its FieldsName entries to build query
        /// filters.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string RegimeTributarioId = "RegimeTributarioId";
            public static readonly string TipoGiaId = "TipoGiaId";
            public static readonly string DataReferenciaInicial = "DataReferenciaInicial";
        }

        /// <summary>
        /// Display labels for each column, kept in the same order as FieldsName. The label for
        /// DataReferenciaInicial simply repeats the column name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nome da Entidade";
            public static readonly string DataInicial = "Data de Início";
            public static readonly string DataFinal = "Data de Término";
            public static readonly string RegimeTributarioId = "Regime Tributário";
            public static readonly string TipoGiaId = "Tipo da Gia";
            public static readonly string DataReferenciaInicial = "DataReferenciaInicial";
        }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public DateTime DataInicial
        {
            get { return m_DataInicial.GetDateTime(); }
            set { m_DataInicial.Value = value; }
        }

        public DateTime DataFinal
        {
            get { return m_DataFinal.GetDateTime(); }
            set { m_DataFinal.Value = value; }
        }

        public DateTime DataReferenciaInicial
        {
            get { return m_DataReferenciaInicial.GetDateTime(); }
            set { m_DataReferenciaInicial.Value = value; }
        }

        public int RegimeTributarioId
        {
            get { return m_RegimeTributarioId.GetInt32(); }
            set { m_RegimeTributarioId.Value = value; }
        }

        /// <summary>
        /// The getter is a plain cast with no range check, so a stored number that the enum does
        /// not define comes back as an undefined enum value. The setter writes through
        /// RegimeTributarioId.
        /// </summary>
        public RegimeTributarioGiaSpEnum RegimeTributarioGiaEnum
        {
            get { return (RegimeTributarioGiaSpEnum)this.RegimeTributarioId; }
            set { this.RegimeTributarioId = value.To<int>(); }
        }

        public int TipoGiaId
        {
            get { return m_TipoGiaId.GetInt32(); }
            set { m_TipoGiaId.Value = value; }
        }

        /// <summary>
        /// Same pattern as RegimeTributarioGiaEnum: a cast of TipoGiaId on read, and a
        /// To&lt;int&gt;() conversion into TipoGiaId on write.
        /// </summary>
        public TipoGiaSpEnum TipoGiaEnum
        {
            get { return (TipoGiaSpEnum)this.TipoGiaId; }
            set { this.TipoGiaId = value.To<int>(); }
        }
    }
}
