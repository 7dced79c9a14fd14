/*
 * Maps one row of the GiaStSetting table through the TableAdapter base. Each column has a
 * TableAdapterField built from its column name, display label and DbType. Each public property
 * reads and writes the value of its field. TipoGiaEnumSt is a typed view over the integer
 * TipoGiaId. The copy constructor builds a fresh adapter before copying values across.
 */
namespace GaldeZa.DI.GIA.GiaSt
{
    using System;
    using System.Data;
    using System.Data.Common;
    using Obberel.DI;
    using TaxOne.Tipos;

    public class GiaStSetting : TableAdapter
    {
        #region Structs
        /// <summary>
        /// Holds the table name that the parameterless constructor passes to the base class.
        /// </summary>
        public struct Definition
        {
            public static string TableName = "GiaStSetting";
        }

        /// <summary>
        /// Column names passed as the first argument of each TableAdapterField below. They are
        /// static readonly strings grouped in a struct that is never instantiated.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string DataReferencia = "DataReferencia";
            public static readonly string TipoGiaId = "TipoGiaId";
            public static readonly string DistribuidoraCombustiveis = "DistribuidoraCombustiveis";
            public static readonly string RealizouTransferenciaOutraUf = "RealizouTransferenciaOutraUf";
            public static readonly string PagamentosAntecipados = "PagamentosAntecipados";
            public static readonly string NaoGeraRegistroA0ParaUFSemIE = "NaoGeraRegistroA0ParaUFSemIE";
        }

        /// <summary>
        /// Display labels paired with the columns, passed as the second TableAdapterField argument.
        /// Most labels only split the column name into words. The last one is a full Portuguese
        /// sentence.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string DataReferencia = "Data Referencia";
            public static readonly string TipoGiaId = "Tipo Gia";
            public static readonly string DistribuidoraCombustiveis = "Distribuidora Combustiveis";
            public static readonly string RealizouTransferenciaOutraUf = "Realizou Transferencia Outra Uf";
            public static readonly string PagamentosAntecipados = "Pagamentos Antecipados";
            public static readonly string NaoGeraRegistroA0ParaUFSemIE = "Não gerar registro A0 para UF sem inscrição estadual";
        }
        #endregion

        #region TableAdapterField
        /// <summary>
        /// Only the Id field passes the extra size and flag arguments. Every other field gives just
        /// its name, label and DbType.
        /// </summary>
        readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        readonly TableAdapterField m_DataReferencia = new TableAdapterField(FieldsName.DataReferencia, FieldsDescription.DataReferencia, DbType.DateTime);
        readonly TableAdapterField m_TipoGiaId = new TableAdapterField(FieldsName.TipoGiaId, FieldsDescription.TipoGiaId, DbType.Int32);
        readonly TableAdapterField m_DistribuidoraCombustiveis = new TableAdapterField(FieldsName.DistribuidoraCombustiveis, FieldsDescription.DistribuidoraCombustiveis, DbType.Boolean);
        readonly TableAdapterField m_RealizouTransferenciaOutraUf = new TableAdapterField(FieldsName.RealizouTransferenciaOutraUf, FieldsDescription.RealizouTransferenciaOutraUf, DbType.Boolean);
        readonly TableAdapterField m_PagamentosAntecipados = new TableAdapterField(FieldsName.PagamentosAntecipados, FieldsDescription.PagamentosAntecipados, DbType.Decimal);
        readonly TableAdapterField m_NaoGeraRegistroA0ParaUFSemIE = new TableAdapterField(FieldsName.NaoGeraRegistroA0ParaUFSemIE, FieldsDescription.NaoGeraRegistroA0ParaUFSemIE, DbType.Boolean);
        #endregion

        #region Class
        public GiaStSetting() : base(Definition.TableName) { }

        /// <summary>
        /// Chains to the parameterless constructor first, so every field exists under the
        /// GiaStSetting table name before CopyBy copies the source's values into them.
        /// </summary>
        public GiaStSetting(GiaStSetting giaStSetting) : this() => CopyBy(giaStSetting);

        #endregion

        #region Properties
        /// <summary>
        /// Every getter converts through the typed Get method of its field, and every setter stores
        /// the value straight back into that field.
        /// </summary>
        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }
        public int EntidadeId { get => m_EntidadeId.GetInt32(); set => m_EntidadeId.Value = value; }
        public DateTime DataInicial { get => m_DataInicial.GetDateTime(); set => m_DataInicial.Value = value; }
        public DateTime DataFinal { get => m_DataFinal.GetDateTime(); set => m_DataFinal.Value = value; }
        public DateTime DataReferencia { get => m_DataReferencia.GetDateTime(); set => m_DataReferencia.Value = value; }
        public int TipoGiaId { get => m_TipoGiaId.GetInt32(); set => m_TipoGiaId.Value = value; }
        /// <summary>
        /// The cast does no range check. An integer with no matching TipoGiaStEnum member comes
        /// back as that number in enum form. The setter turns the enum back into an int through
        /// To&lt;int&gt; and stores it via TipoGiaId.
        /// </summary>
        public TipoGiaStEnum TipoGiaEnumSt { get => (TipoGiaStEnum)TipoGiaId; set => TipoGiaId = value.To<int>(); }
        public bool DistribuidoraCombustiveis { get => m_DistribuidoraCombustiveis.GetBool(); set => m_DistribuidoraCombustiveis.Value = value; }
        public bool RealizouTransferenciaOutraUf { get => m_RealizouTransferenciaOutraUf.GetBool(); set => m_RealizouTransferenciaOutraUf.Value = value; }
        /// <summary>
        /// Stored as DbType.Decimal and read through GetDecimal, unlike the Boolean flags on either
        /// side of it.
        /// </summary>
        public decimal PagamentosAntecipados { get => m_PagamentosAntecipados.GetDecimal(); set => m_PagamentosAntecipados.Value = value; }
        public bool NaoGeraRegistroA0ParaUFSemIE { get => m_NaoGeraRegistroA0ParaUFSemIE.GetBool(); set => m_NaoGeraRegistroA0ParaUFSemIE.Value = value; }
        #endregion
    }
}
