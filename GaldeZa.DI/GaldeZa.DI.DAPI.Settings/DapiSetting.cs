/*
 * Maps one row of the "DapiSetting" table to typed properties. Each column is a TableAdapterField
 * built from a name in FieldsName, a label in FieldsDescription and a DbType. Each property reads
 * its field through a typed Get helper and writes by assigning the field's Value, so the fields
 * hold the row's state. The copy constructor runs the parameterless constructor first, so the
 * table name and every field exist before CopyBy fills them from the source instance.
 */
using System;
using System.Data;
using Obberel.DI;
using TaxOne.Tipos;

namespace GaldeZa.DI.DAPI.Settings
{
    public class DapiSetting : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with the longer constructor. The other fields pass just a
        /// name, a label and a DbType.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Every field below has the same shape: a column name from FieldsName, a display label
        /// from FieldsDescription with the same key, and the DbType that the matching property's
        /// Get helper reads back.
        /// </summary>
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private readonly TableAdapterField m_Fundese = new TableAdapterField(FieldsName.Fundese, FieldsDescription.Fundese, DbType.Boolean);
        private readonly TableAdapterField m_RegimeEspecialFiscal = new TableAdapterField(FieldsName.RegimeEspecialFiscal, FieldsDescription.RegimeEspecialFiscal, DbType.Boolean);
        private readonly TableAdapterField m_EscrituraCentralizada = new TableAdapterField(FieldsName.EscrituraCentralizada, FieldsDescription.EscrituraCentralizada, DbType.Boolean);
        /// <summary>
        /// The field name drops the "Id" suffix, but it is keyed on the RegimeRecolhimetoId column.
        /// The RegimeRecolhimetoId and RecolhimetoEnum properties both read and write this one
        /// field.
        /// </summary>
        private readonly TableAdapterField m_RegimeRecolhimeto = new TableAdapterField(FieldsName.RegimeRecolhimetoId, FieldsDescription.RegimeRecolhimetoId, DbType.Int32);
        private readonly TableAdapterField m_DapiSemMovimento = new TableAdapterField(FieldsName.DapiSemMovimento, FieldsDescription.DapiSemMovimento, DbType.Boolean);
        private readonly TableAdapterField m_SubstituiDeclaracaoEntregue = new TableAdapterField(FieldsName.SubstituiDeclaracaoEntregue, FieldsDescription.SubstituiDeclaracaoEntregue, DbType.Boolean);
        private readonly TableAdapterField m_MovimentacaoCafe = new TableAdapterField(FieldsName.MovimentacaoCafe, FieldsDescription.MovimentacaoCafe, DbType.Boolean);
        private readonly TableAdapterField m_QuantidadeFuncionarios = new TableAdapterField(FieldsName.QuantidadeFuncionarios, FieldsDescription.QuantidadeFuncionarios, DbType.Int32);
        /// <summary>
        /// This is the only Decimal column, read back through GetDecimal in FolhaPagamento.
        /// </summary>
        private readonly TableAdapterField m_FolhaPagamento = new TableAdapterField(FieldsName.FolhaPagamento, FieldsDescription.FolhaPagamento, DbType.Decimal);
        private readonly TableAdapterField m_EnergiaEletrica = new TableAdapterField(FieldsName.EnergiaEletrica, FieldsDescription.EnergiaEletrica, DbType.Int32);
        private readonly TableAdapterField m_ProdutorRural = new TableAdapterField(FieldsName.ProdutorRural, FieldsDescription.ProdutorRural, DbType.Boolean);
        private readonly TableAdapterField m_TermoAceite = new TableAdapterField(FieldsName.TermoAceite, FieldsDescription.TermoAceite, DbType.Boolean);
        /// <summary>
        /// DataLimitePagamento is the only property typed as a nullable DateTime. Its setter passes
        /// null straight into this field's Value.
        /// </summary>
        private readonly TableAdapterField m_DataLimitePagamento = new TableAdapterField(FieldsName.DataLimitePagamento, FieldsDescription.DataLimitePagamento, DbType.DateTime);

        /// <summary>
        /// In C#, the field initializers above run before this base constructor call, so every
        /// TableAdapterField exists by the time TableAdapter is constructed with the table name.
        /// </summary>
        public DapiSetting() : base(Definition.TableName, false) { }

        /// <summary>
        /// Chaining to this() first sets up the table name and fields. CopyBy then copies from the
        /// given instance onto a fully built object.
        /// </summary>
        public DapiSetting(DapiSetting dapiSetting) : this() { CopyBy(dapiSetting); }

        /// <summary>
        /// Each property reads through a typed Get helper on its field and writes by assigning the
        /// field's Value directly. The properties keep no state of their own.
        /// </summary>
        public Int32 Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public Int32 EntidadeId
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

        public Boolean Fundese
        {
            get { return m_Fundese.GetBoolean(); }
            set { m_Fundese.Value = value; }
        }

        public Boolean RegimeEspecialFiscal
        {
            get { return m_RegimeEspecialFiscal.GetBoolean(); }
            set { m_RegimeEspecialFiscal.Value = value; }
        }

        public Boolean EscrituraCentralizada
        {
            get { return m_EscrituraCentralizada.GetBoolean(); }
            set { m_EscrituraCentralizada.Value = value; }
        }

        public Int32 RegimeRecolhimetoId
        {
            get { return m_RegimeRecolhimeto.GetInt32(); }
            set { m_RegimeRecolhimeto.Value = value; }
        }

        /// <summary>
        /// This is a typed view over the same stored integer as RegimeRecolhimetoId, not a separate
        /// column. Setting either property changes what the other returns.
        /// </summary>
        public RegimeRecolhimetoEnum RecolhimetoEnum
        {
            // The cast never checks its value. A stored integer with no named
            // RegimeRecolhimetoEnum member still comes back as that raw number cast to the enum.
            get { return (RegimeRecolhimetoEnum)RegimeRecolhimetoId; }
            // The To<Int32>() conversion turns the enum into its integer value before storing it.
            // For example, a member whose value is 2 stores 2 in the RegimeRecolhimetoId column.
            set { RegimeRecolhimetoId = value.To<Int32>(); }

        }

        public Boolean DapiSemMovimento
        {
            get { return m_DapiSemMovimento.GetBoolean(); }
            set { m_DapiSemMovimento.Value = value; }
        }

        public Boolean SubstituiDeclaracaoEntregue
        {
            get { return m_SubstituiDeclaracaoEntregue.GetBoolean(); }
            set { m_SubstituiDeclaracaoEntregue.Value = value; }
        }

        public Boolean MovimentacaoCafe
        {
            get { return m_MovimentacaoCafe.GetBoolean(); }
            set { m_MovimentacaoCafe.Value = value; }
        }

        public Int32 QuantidadeFuncionarios
        {
            get { return m_QuantidadeFuncionarios.GetInt32(); }
            set { m_QuantidadeFuncionarios.Value = value; }
        }

        public Decimal FolhaPagamento
        {
            get { return m_FolhaPagamento.GetDecimal(); }
            set { m_FolhaPagamento.Value = value; }
        }

        public Int32 EnergiaEletrica
        {
            get { return m_EnergiaEletrica.GetInt32(); }
            set { m_EnergiaEletrica.Value = value; }
        }

        public Boolean ProdutorRural
        {
            get { return m_ProdutorRural.GetBoolean(); }
            set { m_ProdutorRural.Value = value; }
        }

        public Boolean TermoAceite
        {
            get { return m_TermoAceite.GetBoolean(); }
            set { m_TermoAceite.Value = value; }
        }

        /// <summary>
        /// The property type is DateTime?, so callers can assign null. The getter uses the same
        /// GetDateTime helper as DataInicial and DataFinal.
        /// </summary>
        public DateTime? DataLimitePagamento
        {
            get { return m_DataLimitePagamento.GetDateTime(); }
            set { m_DataLimitePagamento.Value = value; }
        }

        /// <summary>
        /// Holds the table name that the parameterless constructor passes to the base TableAdapter.
        /// </summary>
        public struct Definition
        {
            public static readonly String TableName = "DapiSetting";
        }

        /// <summary>
        /// Column names, each passed as the first argument of the matching field above. They are
        /// public static, so other code can refer to a column without spelling out the string.
        /// Renaming one here changes the column that field maps to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly String Id = "Id";
            public static readonly String EntidadeId = "EntidadeId";
            public static readonly String DataInicial = "DataInicial";
            public static readonly String DataFinal = "DataFinal";
            public static readonly String Fundese = "Fundese";
            public static readonly String RegimeEspecialFiscal = "RegimeEspecialFiscal";
            public static readonly String EscrituraCentralizada = "EscrituraCentralizada";
            public static readonly String RegimeRecolhimetoId = "RegimeRecolhimetoId";
            public static readonly String DapiSemMovimento = "DapiSemMovimento";
            public static readonly String SubstituiDeclaracaoEntregue = "SubstituiDeclaracaoEntregue";
            public static readonly String MovimentacaoCafe = "MovimentacaoCafe";
            public static readonly String QuantidadeFuncionarios = "QuantidadeFuncionarios";
            public static readonly String FolhaPagamento = "FolhaPagamento";
            public static readonly String EnergiaEletrica = "EnergiaEletrica";
            public static readonly String ProdutorRural = "ProdutorRural";
            public static readonly String TermoAceite = "TermoAceite";
            public static readonly String DataLimitePagamento = "DataLimitePagamento";
        }

        /// <summary>
        /// Labels passed as the second argument of each field. The keys mirror FieldsName one for
        /// one, while the text can differ from the column name. For example, EntidadeId has the
        /// label "Entidade".
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly String Id = "Id";
            public static readonly String EntidadeId = "Entidade";
            public static readonly String DataInicial = "Data Inicial";
            public static readonly String DataFinal = "Data Final";
            public static readonly String Fundese = "Fundese";
            public static readonly String RegimeEspecialFiscal = "Regime Especial Fiscal";
            public static readonly String EscrituraCentralizada = "Escritura Centralizada";
            public static readonly String RegimeRecolhimetoId = "Regime de Recolhimeto";
            public static readonly String DapiSemMovimento = "Declaração Sem Movimento";
            public static readonly String SubstituiDeclaracaoEntregue = "Substitui Declaração ja Entregue";
            public static readonly String MovimentacaoCafe = "Movimentação de Cafe";
            public static readonly String QuantidadeFuncionarios = "Quantidade Funcionarios";
            public static readonly String FolhaPagamento = "Folha Pagamento";
            public static readonly String EnergiaEletrica = "Energia Eletrica Consumida";
            public static readonly String ProdutorRural = "Produtor Rural";
            public static readonly String TermoAceite = "Termo Aceite";
            public static readonly String DataLimitePagamento = "Data";
        }
    }
}
