/*
 * Maps one row of the GiaSettingPR table through the Obberel TableAdapter. Each column is a
 * TableAdapterField holding its name, label and DbType, and each public property reads the field
 * with a typed getter and writes its Value. The int columns TipoGiaId and TipoRegimeTributarioId
 * also have enum views that cast to and from the same stored number, so both views always agree. A
 * constructor either binds the adapter to the table name, copies another instance over a fresh
 * one, or keeps a given object.
 */
using System;
using System.Data;
using Obberel.DI;
using GaldeZa.DI.GIA.GiaPR.TabelasExternasGiaPR;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.Campos
{
    public class GiaSettingPR : TableAdapter
    {
        /// <summary>
        /// Holds the table name passed to the base adapter by the parameterless constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "GiaSettingPR";
        }

        /// <summary>
        /// Column names, passed as the first argument of each TableAdapterField below.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string TipoGiaId = "TipoGiaId";
            public static readonly string TipoRegimeTributarioId = "TipoRegimeTributarioId";
            public static readonly string NumeroFuncionarios = "NumeroFuncionarios";
            public static readonly string ValorFolhaPagamento = "ValorFolhaPagamento";
        }

        /// <summary>
        /// Human-readable labels for the same columns, passed as each field's description.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string TipoGiaId = "Tipo Gia";
            public static readonly string TipoRegimeTributarioId = "Tipo Regime Tributario";
            public static readonly string NumeroFuncionarios = "Numero Funcionarios";
            public static readonly string ValorFolhaPagamento = "Valor Folha Pagamento";
        }

        private object _p;

        /// <summary>
        /// The Id field is the only one built with extra arguments (11, 0, true, true); the other
        /// columns use just name, label and type.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private TableAdapterField m_TipoGiaId = new TableAdapterField(FieldsName.TipoGiaId, FieldsDescription.TipoGiaId, DbType.Int32);
        private TableAdapterField m_TipoRegimeTributarioId = new TableAdapterField(FieldsName.TipoRegimeTributarioId, FieldsDescription.TipoRegimeTributarioId, DbType.Int32);
        private TableAdapterField m_NumeroFuncionarios = new TableAdapterField(FieldsName.NumeroFuncionarios, FieldsDescription.NumeroFuncionarios, DbType.Int32);
        private TableAdapterField m_ValorFolhaPagamento = new TableAdapterField(FieldsName.ValorFolhaPagamento, FieldsDescription.ValorFolhaPagamento, DbType.Decimal);

        public GiaSettingPR() : base(Definition.TableName)
        {
        }

        /// <summary>
        /// Runs the parameterless constructor first so the adapter is bound to the table, then
        /// passes the source to CopyBy.
        /// </summary>
        public GiaSettingPR(GiaSettingPR pGiaSettingPR) : this()
        {
            CopyBy(pGiaSettingPR);
        }

        public GiaSettingPR(object p)
        {
            _p = p;
        }

        public int Id
        {
            // Reads through the field's GetInt32 conversion; setting assigns the raw int to Value.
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

        public int TipoGiaId
        {
            get { return m_TipoGiaId.GetInt32(); }
            set { m_TipoGiaId.Value = value; }
        }

        /// <summary>
        /// Enum view over TipoGiaId. Reading casts the stored int, so a number with no named member
        /// still comes back as that number. Writing converts the enum with To&lt;int&gt; and stores
        /// it in TipoGiaId.
        /// </summary>
        public TipoGiaEnumPR TipoGiaEnumPR
        {
            get { return (TipoGiaEnumPR)TipoGiaId; }
            set { TipoGiaId = value.To<int>(); }
        }

        public int TipoRegimeTributarioId
        {
            get { return m_TipoRegimeTributarioId.GetInt32(); }
            set { m_TipoRegimeTributarioId.Value = value; }
        }

        /// <summary>
        /// Same pattern as TipoGiaEnumPR, over TipoRegimeTributarioId.
        /// </summary>
        public TipoRegimeTributarioEnumPR TipoRegimeTributarioEnumPR
        {
            get { return (TipoRegimeTributarioEnumPR)TipoRegimeTributarioId; }
            set { TipoRegimeTributarioId = value.To<int>(); }
        }

        public int NumeroFuncionarios
        {
            get { return m_NumeroFuncionarios.GetInt32(); }
            set { m_NumeroFuncionarios.Value = value; }
        }

        /// <summary>
        /// Mapped as DbType.Decimal and read back with GetDecimal.
        /// </summary>
        public decimal ValorFolhaPagamento
        {
            get { return m_ValorFolhaPagamento.GetDecimal(); }
            set { m_ValorFolhaPagamento.Value = value; }
        }
    }
}
