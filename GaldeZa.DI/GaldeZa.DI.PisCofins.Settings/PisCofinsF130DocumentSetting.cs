/*
 * Holds one row of the PisCofinsF130DocumentSetting table as typed properties over the
 * TableAdapter base. A row has an entity, CFOP and CST codes, several integer ids, an installment
 * count, a fiscal model, three tax rates and two exclusion flags. Each column name in FieldsName
 * is paired with its label in FieldsDescription inside a readonly TableAdapterField. Each property
 * reads that field with a typed getter and writes its Value. NumeroParcelas is the one column
 * exposed as an enum rather than as the integer it is stored as.
 */
using System;
using System.Data;
using Obberel.DI;


namespace GaldeZa.DI.PisCofins.Settings
{

    public class PisCofinsF130DocumentSetting : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsF130DocumentSetting";
        }

        /// <summary>
        /// Holds the column names. The entity column is spelled EntidadeId here, while the F100
        /// setting uses EntityId, so code touching both tables must use each class's own constant.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string CFOP = "CFOP";
            public static readonly string Cst = "Cst";
            public static readonly string CstF130 = "CstF130";
            public static readonly string BensGrupoId = "BensGrupoId";
            public static readonly string IndicadorOrigemBemId = "IndicadorOrigemBemId";
            public static readonly string IndicadorUtilizacaoId = "IndicadorUtilizacaoId";
            public static readonly string UtilizacaoSapId = "UtilizacaoSapId";
            public static readonly string NumeroParcelas = "NumeroParcelas";
            public static readonly string ModeloFiscal = "ModeloFiscal";
            public static readonly string AliqPis = "AliqPis";
            public static readonly string AliqCofins = "AliqCofins";
            public static readonly string AliqIPI = "AliqIPI";
            public static readonly string ExclusaoICMS = "ExclusaoICMS";
            public static readonly string ExclusaoIPI = "ExclusaoIPI";
        }

        /// <summary>
        /// Holds the labels for each column, paired by member name with FieldsName; CFOP and Cst
        /// reuse their column name as the label.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string CFOP = "CFOP";
            public static readonly string Cst = "Cst";
            public static readonly string CstF130 = "Cst F130";
            public static readonly string BensGrupoId = "Identificação dos Bens/Grupo de Bens";
            public static readonly string IndicadorOrigemBemId = "Indicador da origem do bem incorporado";
            public static readonly string IndicadorUtilizacaoId = "Indicador da Utilização dos Bens Incorporados";
            public static readonly string UtilizacaoSapId = "Utilização SAP";
            public static readonly string NumeroParcelas = "Numero Parcelas";
            public static readonly string ModeloFiscal = "Modelo Fiscal";
            public static readonly string AliqPis = "Alíq. PIS";
            public static readonly string AliqCofins = "Alíq. COFINS";
            public static readonly string AliqIPI = "Alíq. IPI";
            public static readonly string ExclusaoICMS = "Exclusão de ICMS";
            public static readonly string ExclusaoIPI = "Exclusão de IPI";
        }

        /// <summary>
        /// Every field here is readonly, so the TableAdapterField objects cannot be replaced after
        /// construction; only their Value changes through the properties.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// CFOP is built with the number 4 and read with GetString, so it is handled as text and
        /// passes through exactly as assigned, leading zeros included.
        /// </summary>
        private readonly TableAdapterField m_Cfop = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 4);
        private readonly TableAdapterField m_Cst = new TableAdapterField(FieldsName.Cst, FieldsDescription.Cst, 10);
        private readonly TableAdapterField m_CstF130 = new TableAdapterField(FieldsName.CstF130, FieldsDescription.CstF130, 10);
        /// <summary>
        /// These four ids are plain integers; nothing in this class resolves them to other rows or
        /// checks that they exist.
        /// </summary>
        private readonly TableAdapterField m_BensGrupoId = new TableAdapterField(FieldsName.BensGrupoId, FieldsDescription.BensGrupoId, DbType.Int32);
        private readonly TableAdapterField m_IndicadorOrigemBemId = new TableAdapterField(FieldsName.IndicadorOrigemBemId, FieldsDescription.IndicadorOrigemBemId, DbType.Int32);
        private readonly TableAdapterField m_IndicadorUtilizacaoId = new TableAdapterField(FieldsName.IndicadorUtilizacaoId, FieldsDescription.IndicadorUtilizacaoId, DbType.Int32);
        private readonly TableAdapterField m_UtilizacaoSAPId = new TableAdapterField(FieldsName.UtilizacaoSapId, FieldsDescription.UtilizacaoSapId, DbType.Int32);
        /// <summary>
        /// The column is stored as Int32 although its property exposes NumeroParcelasEnum; the
        /// conversion happens only inside the property.
        /// </summary>
        private readonly TableAdapterField m_NumeroParcelas = new TableAdapterField(FieldsName.NumeroParcelas, FieldsDescription.NumeroParcelas, DbType.Int32);
        private readonly TableAdapterField m_ModeloFiscal = new TableAdapterField(FieldsName.ModeloFiscal, FieldsDescription.ModeloFiscal, 2);
        /// <summary>
        /// These are three separate decimal rates, and no arithmetic among them happens in this
        /// class.
        /// </summary>
        private readonly TableAdapterField m_AliqPis = new TableAdapterField(FieldsName.AliqPis, FieldsDescription.AliqPis, DbType.Decimal);
        private readonly TableAdapterField m_AliqCofins = new TableAdapterField(FieldsName.AliqCofins, FieldsDescription.AliqCofins, DbType.Decimal);
        private readonly TableAdapterField m_AliqIPI = new TableAdapterField(FieldsName.AliqIPI, FieldsDescription.AliqIPI, DbType.Decimal);
        /// <summary>
        /// The exclusion flags are booleans read with GetBool, independent of each other and of the
        /// rates.
        /// </summary>
        private readonly TableAdapterField m_ExclusaoICMS = new TableAdapterField(FieldsName.ExclusaoICMS, FieldsDescription.ExclusaoICMS, DbType.Boolean);
        private readonly TableAdapterField m_ExclusaoIPI = new TableAdapterField(FieldsName.ExclusaoIPI, FieldsDescription.ExclusaoIPI, DbType.Boolean);

        /// <summary>
        /// Passes the table name and true to the base, as the F100 setting does; the field
        /// initializers above have already run by this point.
        /// </summary>
        public PisCofinsF130DocumentSetting() : base(Definition.TableName, true)
        {
        }

        /// <summary>
        /// Runs the parameterless constructor before CopyBy, so the readonly fields already exist
        /// on this instance when the source is passed to the base.
        /// </summary>
        public PisCofinsF130DocumentSetting(PisCofinsF130DocumentSetting pisCofinsF130DocumentSetting) : this()
        {
            base.CopyBy(pisCofinsF130DocumentSetting);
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

        public string CFOP
        {
            get { return m_Cfop.GetString(); }
            set { m_Cfop.Value = value; }
        }

        public string Cst
        {
            get { return m_Cst.GetString(); }
            set { m_Cst.Value = value; }
        }

        public string CstF130
        {
            get { return m_CstF130.GetString(); }
            set { m_CstF130.Value = value; }
        }

        public int BensGrupoId
        {
            get { return m_BensGrupoId.GetInt32(); }
            set { m_BensGrupoId.Value = value; }
        }

        public int IndicadorOrigemBemId
        {
            get { return m_IndicadorOrigemBemId.GetInt32(); }
            set { m_IndicadorOrigemBemId.Value = value; }
        }

        public int IndicadorUtilizacaoId
        {
            get { return m_IndicadorUtilizacaoId.GetInt32(); }
            set { m_IndicadorUtilizacaoId.Value = value; }
        }

        public int UtilizacaoSapId
        {
            get { return m_UtilizacaoSAPId.GetInt32(); }
            set { m_UtilizacaoSAPId.Value = value; }
        }

        /// <summary>
        /// Casts the stored integer to NumeroParcelasEnum without validation. If no member has the
        /// value 7, a stored 7 still comes back as (NumeroParcelasEnum)7. The setter stores the
        /// enum's underlying int, so the number round-trips exactly.
        /// </summary>
        public NumeroParcelasEnum NumeroParcelas
        {
            get { return (NumeroParcelasEnum)m_NumeroParcelas.GetInt32(); }
            set { m_NumeroParcelas.Value = (int)value; }
        }

        public string ModeloFiscal
        {
            get { return m_ModeloFiscal.GetString(); }
            set { m_ModeloFiscal.Value = value; }
        }

        public decimal AliqPis
        {
            get { return m_AliqPis.GetDecimal(); }
            set { m_AliqPis.Value = value; }
        }

        public decimal AliqCofins
        {
            get { return m_AliqCofins.GetDecimal(); }
            set { m_AliqCofins.Value = value; }
        }

        public decimal AliqIPI
        {
            get { return m_AliqIPI.GetDecimal(); }
            set { m_AliqIPI.Value = value; }
        }

        public bool ExclusaoICMS
        {
            get { return m_ExclusaoICMS.GetBool(); }
            set { m_ExclusaoICMS.Value = value; }
        }

        public bool ExclusaoIPI
        {
            get { return m_ExclusaoIPI.GetBool(); }
            set { m_ExclusaoIPI.Value = value; }
        }
    }

}
