/*
 * Maps rows of the BlocoGCentroCusto table onto typed properties through TableAdapter. Each row
 * holds a cost center code and name and links to a block G period through BlocoGPeriodoId. Each
 * column is a TableAdapterField built from a name in FieldsName and a description in
 * FieldsDescription, and each property reads and writes that field's value.
 */
using System;
using System.Data;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    public class BlocoGCentroCusto : TableAdapter
    {
        /// <summary>
        /// The table name is kept as a static value so that callers can refer to it without an
        /// instance.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "BlocoGCentroCusto";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoGPeriodoId = "BlocoGPeriodoId";
            public static readonly string DataInclusao = "DataInclusao";
            public static readonly string CentroCustoCodigo = "CentroCustoCodigo";
            public static readonly string CentroCustoNome = "CentroCustoNome";
        }

        public struct FieldsDescription
        {
            /// <summary>
            /// Only Id has a description that differs from its column name.
            /// </summary>
            public static readonly string Id = "Nº";
            public static readonly string BlocoGPeriodoId = "BlocoGPeriodoId";
            public static readonly string DataInclusao = "DataInclusao";
            public static readonly string CentroCustoCodigo = "CentroCustoCodigo";
            public static readonly string CentroCustoNome = "CentroCustoNome";
        }

        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        /// <summary>
        /// The other columns pass only a name, a description and a DbType, without the extra
        /// arguments given to Id.
        /// </summary>
        private TableAdapterField m_BlocoGPeriodoId = new TableAdapterField(FieldsName.BlocoGPeriodoId, FieldsDescription.BlocoGPeriodoId, DbType.Int32);

        private TableAdapterField m_DataInclusao = new TableAdapterField(FieldsName.DataInclusao, FieldsDescription.DataInclusao, DbType.DateTime);

        private TableAdapterField m_CentroCustoCodigo = new TableAdapterField(FieldsName.CentroCustoCodigo, FieldsDescription.CentroCustoCodigo, 60);

        private TableAdapterField m_CentroCustoNome = new TableAdapterField(FieldsName.CentroCustoNome, FieldsDescription.CentroCustoNome, 60);

        public BlocoGCentroCusto() : base(Definition.TableName, false) { }

        /// <summary>
        /// The call to this() runs first, so the base is set up with the table name before CopyBy
        /// copies the source's values.
        /// </summary>
        public BlocoGCentroCusto(BlocoGCentroCusto pBlocoGCentroCusto) : this()
        {
            CopyBy(pBlocoGCentroCusto);
        }

        public int Id
        {
            // The getters convert the stored value through TableAdapterField's typed accessors,
            // GetInt32, GetDateTime and GetString.
            get { return this.m_Id.GetInt32(); }
            set { this.m_Id.Value = value; }
        }

        public int BlocoGPeriodoId
        {
            get { return this.m_BlocoGPeriodoId.GetInt32(); }
            set { this.m_BlocoGPeriodoId.Value = value; }
        }

        public DateTime DataInclusao
        {
            get { return this.m_DataInclusao.GetDateTime(); }
            set { this.m_DataInclusao.Value = value; }
        }

        public string CentroCustoCodigo
        {
            get { return this.m_CentroCustoCodigo.GetString(); }
            set { this.m_CentroCustoCodigo.Value = value; }
        }

        public string CentroCustoNome
        {
            get { return this.m_CentroCustoNome.GetString(); }
            set { this.m_CentroCustoNome.Value = value; }
        }
    }
}
