/*
 * Maps one row of the DmsSetting table to typed properties: each property reads or writes the
 * value held by its own TableAdapterField, and the base TableAdapter is given the table name. A
 * setting holds an entity id, an initial, final and reference date, a service type id and a
 * Simples Nacional flag.
 */
using System;
using Obberel.DI;
using TaxOne.Tipos;

namespace GaldeZa.DI.DMS
{
    public class DmsSetting : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with the extra width and flag arguments; the other fields
        /// pass only name, description and DbType.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, System.Data.DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, System.Data.DbType.DateTime);
        private readonly TableAdapterField m_DataReferencia = new TableAdapterField(FieldsName.DataReferencia, FieldsDescription.DataReferencia, System.Data.DbType.DateTime);
        private readonly TableAdapterField m_TipoServicoId = new TableAdapterField(FieldsName.TipoServicoId, FieldsDescription.TipoServicoId, System.Data.DbType.Int32);
        private readonly TableAdapterField m_SimplesNacional = new TableAdapterField(FieldsName.SimplesNacional, FieldsDescription.SimplesNacional, System.Data.DbType.Boolean);

        /// <summary>
        /// Holds the table name that both constructors pass to the base class.
        /// </summary>
        public struct Definition
        {
            public static string TableName = "DmsSetting";
        }

        /// <summary>
        /// Passes the table name and false to the base; every instance, including copies, starts
        /// from here.
        /// </summary>
        public DmsSetting()
            : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Chains to this() first so the base is set up for the table before CopyBy copies the
        /// values of the given setting.
        /// </summary>
        public DmsSetting(DmsSetting dmsSetting)
            : this()
        {
            CopyBy(dmsSetting);
        }

        /// <summary>
        /// Column names, one per field declared above; each is also the first argument of the
        /// matching TableAdapterField.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string DataReferencia = "DataReferencia";
            public static readonly string TipoServicoId = "TipoServicoId";
            public static readonly string SimplesNacional = "SimplesNacional";
        }

        /// <summary>
        /// Labels shown for the columns, in the same order as FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string DataReferencia = "Data Referência";
            public static readonly string TipoServicoId = "Tipo de Servico";
            public static readonly string SimplesNacional = "Simples Nacional";
        }

        /// <summary>
        /// Each property reads through the field's typed getter and writes the raw value back into
        /// the same field.
        /// </summary>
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

        public DateTime DataReferencia
        {
            get { return m_DataReferencia.GetDateTime(); }
            set { m_DataReferencia.Value = value; }
        }

        public int TipoServicoId
        {
            get { return m_TipoServicoId.GetInt32(); }
            set { m_TipoServicoId.Value = value; }
        }

        /// <summary>
        /// Has no column of its own; it is a view of TipoServicoId, so both properties always
        /// agree. Reading casts the stored int, so a stored number with no enum member gives an
        /// enum value with no name instead of an error.
        /// </summary>
        public TipoServicoPrestadoEnum TipoServicoPrestadoEnum
        {
            get { return (TipoServicoPrestadoEnum) TipoServicoId; }
            set { TipoServicoId = value.To<int>(); }
        }

        public bool SimplesNacional
        {
            get { return m_SimplesNacional.GetBoolean(); }
            set { m_SimplesNacional.Value = value; }
        }
    }
}
