/*
 * Maps a row of the "GiaSettingMS" table, which holds per-entity GIA-MS settings: the period
 * dates, tax regime, GIA type, delivery form and the employment figures. Each column is a
 * TableAdapterField built from a name in FieldsName and a label in FieldsDescription. The typed
 * properties read through GetInt32, GetDateTime or GetDecimal and write by assigning Value. Three
 * enum properties are views over int id properties, so an enum and its id always share one stored
 * value. The copy constructor builds an empty adapter and fills it with CopyBy.
 */
using System;
using System.Data;
using GaldeZa.DI.GIA.GiaMS.TabelasExternasGiaMs;
using Obberel.DI;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaMS
{
    public class GiaSettingMS : TableAdapter
    {

        #region Definições
        /// <summary>
        /// TableName is the value handed to the base constructor as the table this adapter maps.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "GiaSettingMS";
        }

        /// <summary>
        /// FieldsName and FieldsDescription each have one member per field, paired by member name.
        /// Every TableAdapterField below takes one entry from each.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string TipoRegimeTributarioId = "TipoRegimeTributarioId";
            public static readonly string TipoGiaId = "TipoGiaId";
            public static readonly string QuantidadeFuncionarios = "QuantidadeFuncionarios";
            public static readonly string FolhaPagamento = "FolhaPagamento";
            public static readonly string EncargosTrabalhistas = "EncargosTrabalhistas";
            public static readonly string FormaEntregaId = "FormaEntregaId";
        }

        /// <summary>
        /// For QuantidadeFuncionarios, FolhaPagamento and EncargosTrabalhistas, the label is the
        /// same text as the column name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string TipoRegimeTributarioId = "Tipo do Regime Tributário";
            public static readonly string TipoGiaId = "Tipo da Gia";
            public static readonly string QuantidadeFuncionarios = "QuantidadeFuncionarios";
            public static readonly string FolhaPagamento = "FolhaPagamento";
            public static readonly string EncargosTrabalhistas = "EncargosTrabalhistas";
            public static readonly string FormaEntregaId = "Forma de Entrega";

        }

        #endregion

        /// <summary>
        /// Id is the only field built with the extra arguments 11, 0, true, true. The other fields
        /// pass only name, label and DbType.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private TableAdapterField m_TipoRegimeTributarioId = new TableAdapterField(FieldsName.TipoRegimeTributarioId, FieldsDescription.TipoRegimeTributarioId, DbType.Int32);
        private TableAdapterField m_TipoGiaId = new TableAdapterField(FieldsName.TipoGiaId, FieldsDescription.TipoGiaId, DbType.Int32);
        private TableAdapterField m_QuantidadeFuncionarios = new TableAdapterField(FieldsName.QuantidadeFuncionarios, FieldsDescription.QuantidadeFuncionarios, DbType.Int32);
        /// <summary>
        /// FolhaPagamento and EncargosTrabalhistas are the two DbType.Decimal columns and are read
        /// back with GetDecimal.
        /// </summary>
        private TableAdapterField m_FolhaPagamento = new TableAdapterField(FieldsName.FolhaPagamento, FieldsDescription.FolhaPagamento, DbType.Decimal);
        private TableAdapterField m_EncargosTrabalhistas = new TableAdapterField(FieldsName.EncargosTrabalhistas, FieldsDescription.EncargosTrabalhistas, DbType.Decimal);
        private TableAdapterField m_FormaEntregaId = new TableAdapterField(FieldsName.FormaEntregaId, FieldsDescription.FormaEntregaId, DbType.Int32);

        /// <summary>
        /// The table name and false are passed to the base. Both constructors start here, so the
        /// field set is always the one declared above.
        /// </summary>
        public GiaSettingMS() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// this() runs first, so CopyBy copies into an instance whose fields already exist.
        /// </summary>
        public GiaSettingMS(GiaSettingMS pGiaMsSetting) : this()
        {
            CopyBy(pGiaMsSetting);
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

        /// <summary>
        /// Nothing in this class makes DataInicial come before DataFinal; the two dates are stored
        /// independently.
        /// </summary>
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

        public int TipoRegimeTributarioId
        {
            get { return m_TipoRegimeTributarioId.GetInt32(); }
            set { m_TipoRegimeTributarioId.Value = value; }
        }

        /// <summary>
        /// The getter is a plain C# enum cast, so an id with no matching member yields an unnamed
        /// enum value instead of an error. The setter writes through TipoRegimeTributarioId, so
        /// both properties stay in step.
        /// </summary>
        public TipoRegimeTributarioGiaEnum TipoRegimeTributarioGiaEnum
        {
            get { return (TipoRegimeTributarioGiaEnum) TipoRegimeTributarioId; }
            set { TipoRegimeTributarioId = value.To<int>(); }
        }

        public int TipoGiaId
        {
            get { return m_TipoGiaId.GetInt32(); }
            set { m_TipoGiaId.Value = value; }
        }

        /// <summary>
        /// TipoGiaEnum uses the same cast-on-read, To&lt;int&gt;-on-write scheme over TipoGiaId.
        /// </summary>
        public TipoGiaEnum TipoGiaEnum
        {
            get { return (TipoGiaEnum) TipoGiaId; }
            set { TipoGiaId = value.To<int>(); }
        }

        public int QuantidadeFuncionarios
        {
            get { return m_QuantidadeFuncionarios.GetInt32(); }
            set { m_QuantidadeFuncionarios.Value = value; }
        }

        public decimal FolhaPagamento
        {
            get { return m_FolhaPagamento.GetDecimal(); }
            set { m_FolhaPagamento.Value = value; }
        }

        public decimal EncargosTrabalhistas
        {
            get { return m_EncargosTrabalhistas.GetDecimal(); }
            set { m_EncargosTrabalhistas.Value = value; }
        }

        public int FormaEntregaId
        {
            get { return m_FormaEntregaId.GetInt32(); }
            set { m_FormaEntregaId.Value = value; }
        }

        /// <summary>
        /// FormaEntregaEnum uses the same scheme over FormaEntregaId, so it shares that column's
        /// stored value.
        /// </summary>
        public FormaEntregaGiaMSEnum FormaEntregaEnum
        {
            get { return (FormaEntregaGiaMSEnum) FormaEntregaId; }
            set { FormaEntregaId = value.To<int>(); }
        }

    }
}
