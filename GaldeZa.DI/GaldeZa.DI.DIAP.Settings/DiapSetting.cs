/*
 * Holds one DIAP generation setting as a table row. Each property reads or writes a
 * TableAdapterField whose name and label come from the FieldsName and FieldsDescription structs.
 * Enum-typed properties are views over the integer id properties, so both forms share one stored
 * value. The constructor hooks the same validation to the before-add and before-update events, so
 * saving a row that has stock movement marked but an inventory id left at zero throws and stops
 * the save. The copy constructor builds a fresh instance first, so a copy gets those handlers too.
 */
using System;
using System.Data;
using Obberel.DI;
using TaxOne.Tipos;

namespace GaldeZa.DI.DIAP.Settings
{
    /// <summary>
    /// Esta classe representa o registro de configuração da geração do DIAP
    /// </summary>
    public class DiapSetting : TableAdapter
    {
        #region Override Sistema Default

        #region Construtores
        /// <summary>
        /// Runs the parameterless constructor first, so the table name and validation handlers are
        /// in place, and then hands the source setting to CopyBy.
        /// </summary>
        public DiapSetting(DiapSetting setting)
            : this()
        {
            this.CopyBy(setting);
        }

         #endregion

        #region Nome dos Campos

        /// <summary>
        /// The table name comes from the class name through typeof, so renaming DiapSetting changes
        /// the table name this adapter passes to its base.
        /// </summary>
        public struct Definition
        {
            public static string TableName = typeof (DiapSetting).Name;
        }

        #endregion

        #region Nome Interno dos campos

        /// <summary>
        /// Each string is passed as the name of the matching TableAdapterField below, so changing
        /// one changes the name the property's field is stored under.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string PeriodicidadeId = "PeriodicidadeId";
            public static readonly string MotivoId = "MotivoId";
            public static readonly string TipoId = "TipoId";
            public static readonly string OrigemId = "OrigemId";
            public static readonly string DestinoId = "DestinoId";
            public static readonly string FuncionariosInicio = "FuncionariosInicio";
            public static readonly string FuncionariosFim = "FuncionariosFim";
            public static readonly string CaixaInicio = "CaixaInicio";
            public static readonly string CaixaFim = "CaixaFim";
            public static readonly string HouveMovimentacaoEntradaSaida = "HouveMovimentacaoEntradaSaida";
            public static readonly string HouveReducaoBaseCalculo = "HouveReducaoBaseCalculo";
            public static readonly string HouveOperacaoInterestadual = "HouveOperacaoInterestadual";
            public static readonly string HouveMovimentacaoEstoque = "HouveMovimentacaoEstoque";
            public static readonly string InventarioInicialId = "InventarioInicialId";
            public static readonly string InventarioFinalId = "InventarioFinalId";
        }

        #endregion

        #region Descrição dos Campos

        /// <summary>
        /// These are the labels paired with each field. The employee pair and the cash pair share
        /// the same two labels, so only their field names tell them apart.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string PeriodicidadeId = "Periodicidade";
            public static readonly string MotivoId = "Motivo";
            public static readonly string TipoId = "Tipo";
            public static readonly string OrigemId = "Origem";
            public static readonly string DestinoId = "Destino";
            public static readonly string FuncionariosInicio = "Início do Período";
            public static readonly string FuncionariosFim = "Final do Período";
            public static readonly string CaixaInicio = "Início do Período";
            public static readonly string CaixaFim = "Final do Período";
            public static readonly string HouveMovimentacaoEntradaSaida = "Houve Movimentação de Entrada/Saída?";
            public static readonly string HouveReducaoBaseCalculo = "Houve Redução de Base de Cálculo?";
            public static readonly string HouveOperacaoInterestadual = "Houve Operações Interestaduais?";
            public static readonly string HouveMovimentacaoEstoque = "Houve Movimentação de Estoque?";
            public static readonly string InventarioInicialId = "Estoque Inicial";
            public static readonly string InventarioFinalId = "Estoque Final";

        }

        #endregion

        #region Properties

        /// <summary>
        /// Only the Id field passes the extra arguments after the DbType; every other field in this
        /// class uses the three-argument form.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        /// <summary>
        /// Entity id; like every Int32 field here, it is read back through GetInt32.
        /// </summary>
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        /// <summary>
        /// DataInicial and DataFinal are DateTime fields whose getters read through GetDateTime.
        /// </summary>
        private TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        public DateTime DataInicial
        {
            get { return m_DataInicial.GetDateTime(); }
            set { m_DataInicial.Value = value; }
        }

        private TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        public DateTime DataFinal
        {
            get { return m_DataFinal.GetDateTime(); }
            set { m_DataFinal.Value = value; }
        }

        /// <summary>
        /// Raw integer behind DiapPeriodicidadeEnum; both properties read and write this one field.
        /// </summary>
        private TableAdapterField m_PeriodicidadeId = new TableAdapterField(FieldsName.PeriodicidadeId, FieldsDescription.PeriodicidadeId, DbType.Int32);
        public int PeriodicidadeId
        {
            get { return m_PeriodicidadeId.GetInt32(); }
            set { m_PeriodicidadeId.Value = value; }
        }

        /// <summary>
        /// Casts the stored integer to the enum without checking that the value is defined, so an
        /// unknown number comes back as an unnamed enum value. The setter converts back with
        /// To&lt;int&gt;.
        /// </summary>
        public DiapPeriodicidadeEnum DiapPeriodicidadeEnum
        {
            get { return (DiapPeriodicidadeEnum)PeriodicidadeId; }
            set { PeriodicidadeId = value.To<int>(); }
        }

        /// <summary>
        /// Same pattern as the periodicity pair: MotivoId is the stored integer and DiapMotivoEnum
        /// is a cast view of it.
        /// </summary>
        private TableAdapterField m_MotivoId = new TableAdapterField(FieldsName.MotivoId, FieldsDescription.MotivoId, DbType.Int32);
        public int MotivoId
        {
            get { return m_MotivoId.GetInt32(); }
            set { m_MotivoId.Value = value; }
        }

        public DiapMotivoEnum DiapMotivoEnum
        {
            get { return (DiapMotivoEnum)MotivoId; }
            set { MotivoId = value.To<int>(); }
        }

        /// <summary>
        /// Stores the DiapTipoEnum value as an integer. DiapTipo lists the three values Original,
        /// Retificadora and Transcrita for that enum.
        /// </summary>
        private TableAdapterField m_TipoId = new TableAdapterField(FieldsName.TipoId, FieldsDescription.TipoId, DbType.Int32);
        public int TipoId
        {
            get { return m_TipoId.GetInt32(); }
            set { m_TipoId.Value = value; }
        }

        public DiapTipoEnum DiapTipoEnum
        {
            get { return (DiapTipoEnum)TipoId; }
            set { TipoId = value.To<int>(); }
        }

        /// <summary>
        /// OrigemId and DestinoId both map to DiapOrigemDestinoEnum. The origin view is named
        /// DiapOrigemDestinoEnum and the destination view is named DiapDestinoEnum.
        /// </summary>
        private TableAdapterField m_OrigemId = new TableAdapterField(FieldsName.OrigemId, FieldsDescription.OrigemId, DbType.Int32);
        public int OrigemId
        {
            get { return m_OrigemId.GetInt32(); }
            set { m_OrigemId.Value = value; }
        }

        /// <summary>
        /// Despite its general name, this view reads and writes only OrigemId.
        /// </summary>
        public DiapOrigemDestinoEnum DiapOrigemDestinoEnum
        {
            get { return (DiapOrigemDestinoEnum)OrigemId; }
            set { OrigemId = value.To<int>(); }
        }

        private TableAdapterField m_DestinoId = new TableAdapterField(FieldsName.DestinoId, FieldsDescription.DestinoId, DbType.Int32);
        public int DestinoId
        {
            get { return m_DestinoId.GetInt32(); }
            set { m_DestinoId.Value = value; }
        }

        /// <summary>
        /// View over DestinoId, using the same enum type as the origin view.
        /// </summary>
        public DiapOrigemDestinoEnum DiapDestinoEnum
        {
            get { return (DiapOrigemDestinoEnum)DestinoId; }
            set { DestinoId = value.To<int>(); }
        }

        /// <summary>
        /// The Funcionarios and Caixa pairs each store a start integer and an end integer, and they
        /// use the shared labels noted on FieldsDescription.
        /// </summary>
        private TableAdapterField m_FuncionariosInicio = new TableAdapterField(FieldsName.FuncionariosInicio, FieldsDescription.FuncionariosInicio, DbType.Int32);
        public int FuncionariosInicio
        {
            get { return m_FuncionariosInicio.GetInt32(); }
            set { m_FuncionariosInicio.Value = value; }
        }

        private TableAdapterField m_FuncionariosFim = new TableAdapterField(FieldsName.FuncionariosFim, FieldsDescription.FuncionariosFim, DbType.Int32);
        public int FuncionariosFim
        {
            get { return m_FuncionariosFim.GetInt32(); }
            set { m_FuncionariosFim.Value = value; }
        }

        private TableAdapterField m_CaixaInicio = new TableAdapterField(FieldsName.CaixaInicio, FieldsDescription.CaixaInicio, DbType.Int32);
        public int CaixaInicio
        {
            get { return m_CaixaInicio.GetInt32(); }
            set { m_CaixaInicio.Value = value; }
        }

        private TableAdapterField m_CaixaFim = new TableAdapterField(FieldsName.CaixaFim, FieldsDescription.CaixaFim, DbType.Int32);
        public int CaixaFim
        {
            get { return m_CaixaFim.GetInt32(); }
            set { m_CaixaFim.Value = value; }
        }

        /// <summary>
        /// The four Houve flags are Boolean fields read through GetBoolean; of these, only
        /// HouveMovimentacaoEstoque takes part in ValidaFields.
        /// </summary>
        private TableAdapterField m_HouveMovimentacaoEntradaSaida = new TableAdapterField(FieldsName.HouveMovimentacaoEntradaSaida, FieldsDescription.HouveMovimentacaoEntradaSaida, DbType.Boolean);
        public bool HouveMovimentacaoEntradaSaida
        {
            get { return m_HouveMovimentacaoEntradaSaida.GetBoolean(); }
            set { m_HouveMovimentacaoEntradaSaida.Value = value; }
        }

        private TableAdapterField m_HouveReducaoBaseCalculo = new TableAdapterField(FieldsName.HouveReducaoBaseCalculo, FieldsDescription.HouveReducaoBaseCalculo, DbType.Boolean);
        public bool HouveReducaoBaseCalculo
        {
            get { return m_HouveReducaoBaseCalculo.GetBoolean(); }
            set { m_HouveReducaoBaseCalculo.Value = value; }
        }

        private TableAdapterField m_HouveOperacaoInterestadual = new TableAdapterField(FieldsName.HouveOperacaoInterestadual, FieldsDescription.HouveOperacaoInterestadual, DbType.Boolean);
        public bool HouveOperacaoInterestadual
        {
            get { return m_HouveOperacaoInterestadual.GetBoolean(); }
            set { m_HouveOperacaoInterestadual.Value = value; }
        }

        /// <summary>
        /// When this flag is true, ValidaFields requires both InventarioInicialId and
        /// InventarioFinalId to be non-zero before the row is added or updated.
        /// </summary>
        private TableAdapterField m_HouveMovimentacaoEstoque = new TableAdapterField(FieldsName.HouveMovimentacaoEstoque, FieldsDescription.HouveMovimentacaoEstoque, DbType.Boolean);
        public bool HouveMovimentacaoEstoque
        {
            get { return m_HouveMovimentacaoEstoque.GetBoolean(); }
            set { m_HouveMovimentacaoEstoque.Value = value; }
        }

        /// <summary>
        /// ValidaFields treats 0 as not filled in, so any id of 0 fails the check when stock
        /// movement is marked.
        /// </summary>
        private TableAdapterField m_InventarioInicialId = new TableAdapterField(FieldsName.InventarioInicialId, FieldsDescription.InventarioInicialId, DbType.Int32);
        public int InventarioInicialId
        {
            get { return m_InventarioInicialId.GetInt32(); }
            set { m_InventarioInicialId.Value = value; }
        }

        private TableAdapterField m_InventarioFinalId = new TableAdapterField(FieldsName.InventarioFinalId, FieldsDescription.InventarioFinalId, DbType.Int32);
        public int InventarioFinalId
        {
            get { return m_InventarioFinalId.GetInt32(); }
            set { m_InventarioFinalId.Value = value; }
        }

        #endregion
        #endregion

        /// <summary>
        /// Registers DiapSetting_OnBeforeAdd for both events, so a single validation path covers
        /// inserts and updates.
        /// </summary>
        public DiapSetting() : base(Definition.TableName, false)
        {
            OnBeforeAdd += DiapSetting_OnBeforeAdd;
            OnBeforeUpdate += DiapSetting_OnBeforeAdd;
        }

        /// <summary>
        /// Shared handler for add and update. The event arguments are not read, and any exception
        /// thrown by ValidaFields leaves the handler toward the code that raised the event.
        /// </summary>
        private void DiapSetting_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            ValidaFields();
        }

        /// <summary>
        /// Checks the initial inventory before the final one, so when both are zero only the
        /// initial-inventory message is raised. For example, with HouveMovimentacaoEstoque true,
        /// InventarioInicialId 5 and InventarioFinalId 0, the final-inventory message is thrown.
        /// With the flag false, both ids may be zero.
        /// </summary>
        private void ValidaFields()
        {


            if (this.HouveMovimentacaoEstoque)
            {
                if (this.InventarioInicialId == 0)
                {
                    throw new Exception("Inventário Fiscal Inicial não foi preenchido e ele é obrigatório " +
                                        "quando estiver marcado Houve Movimentação de Estoque.");
                }

                if (this.InventarioFinalId == 0)
                {
                    throw new Exception("Inventário Fiscal Final não foi preenchido e ele é obrigatório " +
                                        "quando estiver marcado Houve Movimentação de Estoque.");
                }
            }
        }


    }
}
