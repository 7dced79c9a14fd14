/*
 * Maps one DmaBA settings row onto a TableAdapter. Each column is a TableAdapterField built from a
 * name in FieldsName and a label in FieldsDescription, and each typed property reads or writes
 * that field's Value. Three integer columns also have enum views that cast the stored number. The
 * table name comes from Definition, and the copy constructor fills a new instance from an existing
 * one.
 */
using Obberel.DI;
using System;
using System.Data;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DmaBA.Settings
{
    /// <summary>
    /// The properties below keep no state of their own; each one is only a view over one of the
    /// shared field objects declared here.
    /// </summary>
    public class DmaBASetting : TableAdapter
    {
        /// <summary>
        /// Only the Id field passes the extra constructor arguments, so its column is set up
        /// differently from every other field. The others give just a name, a label and a DbType.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private TableAdapterField m_FinalidadeArquivoId = new TableAdapterField(FieldsName.FinalidadeArquivoId, FieldsDescription.FinalidadeArquivoId, DbType.Int32);
        private TableAdapterField m_MotivoPreenchimentoId = new TableAdapterField(FieldsName.MotivoPreenchimentoId, FieldsDescription.MotivoPreenchimentoId, DbType.Int32);
        private TableAdapterField m_ObrigacaoPreenchimentoId = new TableAdapterField(FieldsName.ObrigacaoPreenchimentoId, FieldsDescription.ObrigacaoPreenchimentoId, DbType.Int16);
        private TableAdapterField m_DataEncerramentoBalanco = new TableAdapterField(FieldsName.DataEncerramentoBalanco, FieldsDescription.DataEncerramentoBalanco, DbType.DateTime);
        private TableAdapterField m_DataReferencia = new TableAdapterField(FieldsName.DataReferencia, FieldsDescription.DataReferencia, DbType.DateTime);
        private TableAdapterField m_InventarioFiscalId = new TableAdapterField(FieldsName.InventarioFiscalId, FieldsDescription.InventarioFiscalId, DbType.Int32);
        private TableAdapterField m_InventarioFiscalIdInicial = new TableAdapterField(FieldsName.InventarioFiscalIdInicial, FieldsDescription.InventarioFiscalIdInicial, DbType.Int32);

        /// <summary>
        /// Static, so the constructor and other code can name the table without creating an
        /// instance.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DmaBASetting";
        }

        public DmaBASetting() : base(DmaBASetting.Definition.TableName, false) { }

        /// <summary>
        /// Chains to the parameterless constructor first, so the base is bound to the same table
        /// name before CopyBy copies the values from pdmaBaSetting.
        /// </summary>
        public DmaBASetting(DmaBASetting pdmaBaSetting)
            : this()
        {
            CopyBy(pdmaBaSetting);
        }

        /// <summary>
        /// Getters read through the field's typed accessor (GetInt32, GetDateTime), and setters
        /// assign the raw Value.
        /// </summary>
        public Int32 Id { get { return this.m_Id.GetInt32(); } set { this.m_Id.Value = value; } }
        public Int32 EntidadeId { get { return this.m_EntidadeId.GetInt32(); } set { this.m_EntidadeId.Value = value; } }
        public DateTime DataInicial { get { return this.m_DataInicial.GetDateTime(); } set { this.m_DataInicial.Value = value; } }
        public DateTime DataFinal { get { return this.m_DataFinal.GetDateTime(); } set { this.m_DataFinal.Value = value; } }
        public Int32 FinalidadeArquivoId { get { return this.m_FinalidadeArquivoId.GetInt32(); } set { this.m_FinalidadeArquivoId.Value = value; } }
        /// <summary>
        /// The getter casts the stored integer straight to the enum without checking it, so a
        /// stored number with no matching member comes back as an unnamed enum value. The setter
        /// stores the member's integer through FinalidadeArquivoId, so both properties always
        /// agree.
        /// </summary>
        public FinalidadeSpedFiscalEnum FinalidadeArquivoEnum { get { return (FinalidadeSpedFiscalEnum)this.FinalidadeArquivoId; } set { this.FinalidadeArquivoId = value.To<int>(); } }
        public Int32 MotivoPreenchimentoId { get { return this.m_MotivoPreenchimentoId.GetInt32(); } set { this.m_MotivoPreenchimentoId.Value = value; } }
        /// <summary>
        /// Same cast-and-store pattern as FinalidadeArquivoEnum, over MotivoPreenchimentoId.
        /// </summary>
        public MotivoPreenchimentoDmaEnum MotivoPreenchimentoDmaEnum { get { return (MotivoPreenchimentoDmaEnum)this.MotivoPreenchimentoId; } set { this.MotivoPreenchimentoId = value.To<int>(); } }
        public Int32 ObrigacaoPreenchimentoId { get { return this.m_ObrigacaoPreenchimentoId.GetInt32(); } set { this.m_ObrigacaoPreenchimentoId.Value = value; } }
        /// <summary>
        /// Same pattern over ObrigacaoPreenchimentoId. This is the same enum type that
        /// ObrigacaoPreenchimentoDma uses to seed its rows.
        /// </summary>
        public ObrigacaoPreenchimentoDmaEnum ObrigacaoPreenchimentoDmaEnum { get { return (ObrigacaoPreenchimentoDmaEnum)this.ObrigacaoPreenchimentoId; } set { this.ObrigacaoPreenchimentoId = value.To<int>(); } }
        public DateTime DataEncerramentoBalanco { get { return this.m_DataEncerramentoBalanco.GetDateTime(); } set { this.m_DataEncerramentoBalanco.Value = value; } }
        public DateTime DataReferencia { get { return this.m_DataReferencia.GetDateTime(); } set { this.m_DataReferencia.Value = value; } }
        public Int32 InventarioFiscalId { get { return this.m_InventarioFiscalId.GetInt32(); } set { this.m_InventarioFiscalId.Value = value; } }
        public Int32 InventarioFiscalIdInicial { get { return this.m_InventarioFiscalIdInicial.GetInt32(); } set { this.m_InventarioFiscalIdInicial.Value = value; } }

        /// <summary>
        /// Column names used when the fields are built; changing one changes the column its field
        /// is bound to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string FinalidadeArquivoId = "FinalidadeArquivoId";
            public static readonly string MotivoPreenchimentoId = "MotivoPreenchimentoId";
            public static readonly string ObrigacaoPreenchimentoId = "ObrigacaoPreenchimentoId";
            public static readonly string DataEncerramentoBalanco = "DataEncerramentoBalanco";
            public static readonly string DataReferencia = "DataReferencia";
            public static readonly string InventarioFiscalId = "InventarioFiscalId";
            public static readonly string InventarioFiscalIdInicial = "InventarioFiscalIdInicial";
        }

        /// <summary>
        /// Human-readable labels passed as the second argument of each field. The label for
        /// FinalidadeArquivoId reads "Retificadora".
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string FinalidadeArquivoId = "Retificadora";
            public static readonly string MotivoPreenchimentoId = "Motivo de Preenchimento";
            public static readonly string ObrigacaoPreenchimentoId = "Obrigações de Preenchimento";
            public static readonly string DataEncerramentoBalanco = "Data de Encerramento do Balanço";
            public static readonly string DataReferencia = "Data de Referência";
            public static readonly string InventarioFiscalId = "Inventário Fiscal Final";
            public static readonly string InventarioFiscalIdInicial = "Inventário Fiscal Inicial";
        }
    }
}
