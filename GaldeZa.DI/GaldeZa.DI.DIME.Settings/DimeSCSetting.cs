/*
 * Maps one row of the "DimeSetting" table to typed properties, with one TableAdapterField per
 * column and enum-typed views over several integer id columns. The row also owns two child lists,
 * Registros48 and ConfiguracoesDimeReg36, which PreencherLinhas fills from the database by this
 * row's Id. The adapter's events tie parent and children together. Before an add or update,
 * ValidarCampos zeroes the five presumed-credit amounts when ExisteCreditoPresumido is false.
 * After an add or update, every child gets this row's Id, both lists go through SaveLines, and
 * then every child is marked Unchanged. After a remove, every child's Remove is called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using TaxOne.Tipos;
using GaldeZa.DI.DIME.Settings.Dominio;
using GaldeZa.DI.DIME.Settings.Enuns;

namespace GaldeZa.DI.DIME.Settings
{
    /// <summary>
    /// Settings row whose save and remove also act on the child rows held in its two lists, but
    /// only on those the lists currently contain.
    /// </summary>
    public class DimeSCSetting : TableAdapter
    {
        #region Columns

        /// <summary>
        /// Id is the only column built with the extra size and flag arguments; every other column
        /// passes just its name, description and DbType.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private readonly TableAdapterField m_TipoDeclaracaoId = new TableAdapterField(FieldsName.TipoDeclaracaoId, FieldsDescription.TipoDeclaracaoId, DbType.Int32);
        private readonly TableAdapterField m_RegimeApuracaoId = new TableAdapterField(FieldsName.RegimeApuracaoId, FieldsDescription.RegimeApuracaoId, DbType.Int32);
        private readonly TableAdapterField m_ApuracaoConsolidadaId = new TableAdapterField(FieldsName.ApuracaoConsolidadaId, FieldsDescription.ApuracaoConsolidadaId, DbType.Int32);
        private readonly TableAdapterField m_TransferenciaCreditoPeriodoId = new TableAdapterField(FieldsName.TransferenciaCreditoPeriodoId, FieldsDescription.TransferenciaCreditoPeriodoId, DbType.Int32);
        private readonly TableAdapterField m_PossuiMovimentoId = new TableAdapterField(FieldsName.PossuiMovimentoId, FieldsDescription.PossuiMovimentoId, DbType.Int32);
        private readonly TableAdapterField m_SubstitutoTributarioId = new TableAdapterField(FieldsName.SubstitutoTributarioId, FieldsDescription.SubstitutoTributarioId, DbType.Int32);
        private readonly TableAdapterField m_EscritaContabilId = new TableAdapterField(FieldsName.EscritaContabilId, FieldsDescription.EscritaContabilId, DbType.Int32);
        private readonly TableAdapterField m_NumeroFuncionarios = new TableAdapterField(FieldsName.NumeroFuncionarios, FieldsDescription.NumeroFuncionarios, DbType.Int32);
        /// <summary>
        /// Three decimal stock amounts, each stored and returned as entered; the class never
        /// derives one from the others.
        /// </summary>
        private readonly TableAdapterField m_EstoqueInicial = new TableAdapterField(FieldsName.EstoqueInicial, FieldsDescription.EstoqueInicial, DbType.Decimal);
        private readonly TableAdapterField m_EstoqueFinal = new TableAdapterField(FieldsName.EstoqueFinal, FieldsDescription.EstoqueFinal, DbType.Decimal);
        private readonly TableAdapterField m_EstoqueTotal = new TableAdapterField(FieldsName.EstoqueTotal, FieldsDescription.EstoqueTotal, DbType.Decimal);
        private readonly TableAdapterField m_AtivoPassivoId = new TableAdapterField(FieldsName.AtivoPassivoId, FieldsDescription.AtivoPassivoId, DbType.Int32);
        private readonly TableAdapterField m_ResultadoId = new TableAdapterField(FieldsName.ResultadoId, FieldsDescription.ResultadoId, DbType.Int32);
        private readonly TableAdapterField m_DespesasId = new TableAdapterField(FieldsName.DespesasId, FieldsDescription.DespesasId, DbType.Int32);
        /// <summary>
        /// BalancoCheck, ExisteCreditoPresumido and InformacoesAdicionaisMunicipio are the three
        /// boolean columns.
        /// </summary>
        private readonly TableAdapterField m_BalancoCheck = new TableAdapterField(FieldsName.BalancoCheck, FieldsDescription.BalancoCheck, DbType.Boolean);
        private readonly TableAdapterField m_DataIniBanlanco = new TableAdapterField(FieldsName.DataIniBanlanco, FieldsDescription.DataIniBanlanco, DbType.DateTime);
        private readonly TableAdapterField m_DataFimBanlanco = new TableAdapterField(FieldsName.DataFimBanlanco, FieldsDescription.DataFimBanlanco, DbType.DateTime);
        /// <summary>
        /// These five presumed-credit amounts are the ones ZerarValoresDoCreditoPresumido
        /// overwrites with zero whenever ExisteCreditoPresumido is false at save time.
        /// </summary>
        private readonly TableAdapterField m_BaseDeCalculoCreditoPresumido = new TableAdapterField(FieldsName.BaseDeCalculoCreditoPresumido, FieldsDescription.BaseDeCalculoCreditoPresumido, DbType.Decimal);
        private readonly TableAdapterField m_DebitoSaidaCreditoPresumido = new TableAdapterField(FieldsName.DebitoSaidaCreditoPresumido, FieldsDescription.DebitoSaidaCreditoPresumido, DbType.Decimal);
        private readonly TableAdapterField m_CreditoPresumido = new TableAdapterField(FieldsName.CreditoPresumido, FieldsDescription.CreditoPresumido, DbType.Decimal);
        private readonly TableAdapterField m_SaldoDevedorCreditoPresumido = new TableAdapterField(FieldsName.SaldoDevedorCreditoPresumido, FieldsDescription.SaldoDevedorCreditoPresumido, DbType.Decimal);
        private readonly TableAdapterField m_ImpostoARecolherCreditoPresumido = new TableAdapterField(FieldsName.ImpostoARecolherCreditoPresumido, FieldsDescription.ImpostoARecolherCreditoPresumido, DbType.Decimal);
        private readonly TableAdapterField m_ExisteCreditoPresumido = new TableAdapterField(FieldsName.ExisteCreditoPresumido, FieldsDescription.ExisteCreditoPresumido, DbType.Boolean);
        private readonly TableAdapterField m_InformacoesAdicionaisMunicipio = new TableAdapterField(FieldsName.InformacoesAdicionaisMunicipio, FieldsDescription.InformacoesAdicionaisMunicipio, DbType.Boolean);
        /// <summary>
        /// The fundo social and Fumdes columns are left alone by the validation; they keep whatever
        /// was assigned.
        /// </summary>
        private readonly TableAdapterField m_ValorFundoSocialCredor = new TableAdapterField(FieldsName.ValorFundoSocialCredor, FieldsDescription.ValorFundoSocialCredor, DbType.Decimal);
        private readonly TableAdapterField m_ValorFumdesCredor = new TableAdapterField(FieldsName.ValorFumdesCredor, FieldsDescription.ValorFumdesCredor, DbType.Decimal);
        private readonly TableAdapterField m_DataVencimentoFumdes = new TableAdapterField(FieldsName.DataVencimentoFumdes, FieldsDescription.DataVencimentoFumdes, DbType.DateTime);
        private readonly TableAdapterField m_DataVencimentoFundoSocial = new TableAdapterField(FieldsName.DataVencimentoFundoSocial, FieldsDescription.DataVencimentoFundoSocial, DbType.DateTime);

        #endregion Columns

        /// <summary>
        /// Holds the table name handed to the base constructor.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// The field is static and writable, and the constructor reads it at construction time.
            /// Assigning it therefore changes the table for every instance created afterwards, but
            /// not for existing ones.
            /// </summary>
            public static string TableName = "DimeSetting";
        }

        /// <summary>
        /// All handlers are wired here. Any other constructor must chain to this one, as the copy
        /// constructor does, or saves will skip validation and child persistence.
        /// </summary>
        public DimeSCSetting() : base(Definition.TableName, false)
        {
            // Hooked on both add and update, so the zeroing applies on every save path and not
            // only to new rows.
            OnBeforeAdd += ValidarCampos;
            OnBeforeUpdate += ValidarCampos;

            // Removing the parent cascades only to the children currently in the lists. If
            // PreencherLinhas was never called, the lists are empty and no child row is removed.
            OnAfterRemove += DimeSCSetting_OnAfterRemove;

            // A single handler serves both the add and the update, so children are written the
            // same way whether the parent is new or existing.
            OnAfterAdd += DimeSCSetting_OnAfterSave;
            OnAfterUpdate += DimeSCSetting_OnAfterSave;
        }

        /// <summary>
        /// Runs after the parent's own save, so the Id it copies to the children is the value the
        /// row holds once that save has completed.
        /// </summary>
        private void DimeSCSetting_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            // Every child is stamped with the parent Id, including ones loaded by PreencherLinhas
            // that already carry it. This makes children added to the lists by callers point at
            // this row without setting the key themselves.
            Registros48.ForEach(c => c.DimeSettingId = Id);
            ConfiguracoesDimeReg36.ForEach(c => c.DimeSettingId = Id);

            // The Registros48 list is saved before ConfiguracoesDimeReg36. An exception from the
            // first call leaves the second list unsaved and both lists in their prior states.
            SaveLines(Registros48);
            SaveLines(ConfiguracoesDimeReg36);

            // States are reset only after both SaveLines calls, so those calls see each child's
            // state as it was before this save.
            Registros48.ForEach(c => c.StateRecord = eState.Unchanged);
            ConfiguracoesDimeReg36.ForEach(c => c.StateRecord = eState.Unchanged);
        }

        /// <summary>
        /// Calls Remove on each child one by one, in list order: Registros48 first, then
        /// ConfiguracoesDimeReg36.
        /// </summary>
        private void DimeSCSetting_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            Registros48.ForEach(c => c.Remove());
            ConfiguracoesDimeReg36.ForEach(c => c.Remove());
        }

        /// <summary>
        /// Serves as the before-add and before-update check. It blocks nothing: it only clears
        /// values, so a row is never refused here.
        /// </summary>
        private void ValidarCampos(object sender, TableAdapterEventArgs e)
        {
            // When the flag is true, the five amounts are kept exactly as entered, with no check
            // of their values or of how they relate to one another.
            if(!ExisteCreditoPresumido)
            {
                ZerarValoresDoCreditoPresumido();
            }
        }

        /// <summary>
        /// Sets the five presumed-credit amounts to zero and leaves ExisteCreditoPresumido and all
        /// other columns untouched. For example, with the flag false and CreditoPresumido set to
        /// 150.00, the value saved is 0.
        /// </summary>
        private void ZerarValoresDoCreditoPresumido()
        {
            BaseDeCalculoCreditoPresumido = decimal.Zero;
            DebitoSaidaCreditoPresumido = decimal.Zero;
            CreditoPresumido = decimal.Zero;
            SaldoDevedorCreditoPresumido = decimal.Zero;
            ImpostoARecolherCreditoPresumido = decimal.Zero;
        }

        /// <summary>
        /// Chains to the parameterless constructor first so the event handlers are wired, then
        /// fills the columns from the given instance through the base CopyBy.
        /// </summary>
        public DimeSCSetting(DimeSCSetting dimeSetting) : this()
        {
            CopyBy(dimeSetting);
        }

        /// <summary>
        /// Column names used to build each TableAdapterField. Other classes use the same pattern,
        /// such as Registro48Dime.FieldsName.DimeSettingId, when querying children.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string TipoDeclaracaoId = "TipoDeclaracaoId";
            public static readonly string RegimeApuracaoId = "RegimeApuracaoId";
            public static readonly string ApuracaoConsolidadaId = "ApuracaoConsolidadaId";
            public static readonly string TransferenciaCreditoPeriodoId = "TransferenciaCreditoPeriodoId";
            public static readonly string PossuiMovimentoId = "PossuiMovimentoId";
            public static readonly string SubstitutoTributarioId = "SubstitutoTributarioId";
            public static readonly string EscritaContabilId = "EscritaContabilId";
            public static readonly string NumeroFuncionarios = "NumeroFuncionarios";
            public static readonly string EstoqueInicial = "EstoqueInicial";
            public static readonly string EstoqueFinal = "EstoqueFinal";
            public static readonly string EstoqueTotal = "EstoqueTotal";
            public static readonly string AtivoPassivoId = "AtivoPassivoId";
            public static readonly string ResultadoId = "ResultadoId";
            public static readonly string DespesasId = "DespesasId";
            public static readonly string BalancoCheck = "BalancoCheck";
            public static readonly string DataIniBanlanco = "DataIniBanlanco";
            public static readonly string DataFimBanlanco = "DataFimBanlanco";
            public static readonly string BaseDeCalculoCreditoPresumido = "BaseDeCalculoCreditoPresumido";
            public static readonly string DebitoSaidaCreditoPresumido = "DebitoSaidaCreditoPresumido";
            public static readonly string CreditoPresumido = "CreditoPresumido";
            public static readonly string SaldoDevedorCreditoPresumido = "SaldoDevedorCreditoPresumido";
            public static readonly string ImpostoARecolherCreditoPresumido = "ImpostoARecolherCreditoPresumido";
            public static readonly string ExisteCreditoPresumido = "ExisteCreditoPresumido";
            public static readonly string InformacoesAdicionaisMunicipio = "InformacoesAdicionaisMunicipio";
            public static readonly string ValorFundoSocialCredor = "ValorFundoSocialCredor";
            public static readonly string ValorFumdesCredor = "ValorFumdesCredor";
            public static readonly string DataVencimentoFumdes = "DataVencimentoFumdes";
            public static readonly string DataVencimentoFundoSocial = "DataVencimentoFundoSocial";
        }

        /// <summary>
        /// Human-readable labels paired with each column; these are the second argument of every
        /// TableAdapterField above.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string TipoDeclaracaoId = "Tipo de declaração";
            public static readonly string RegimeApuracaoId = "Regime de Apuração";
            public static readonly string ApuracaoConsolidadaId = "Apuração consolidada?";
            public static readonly string TransferenciaCreditoPeriodoId = "Transferência de créditos no período?";
            public static readonly string PossuiMovimentoId = "Possui Movimento";
            public static readonly string SubstitutoTributarioId = "Substituto Tributário";
            public static readonly string EscritaContabilId = "Tem escrita contábil";
            public static readonly string NumeroFuncionarios = "Numero Funcionarios";
            public static readonly string EstoqueInicial = "Estoque no início do exercício";
            public static readonly string EstoqueFinal = "Estoque no fim do exercício";
            /// <summary>
            /// The label for EstoqueTotal is a gross-revenue caption, so anything showing the
            /// description displays that text rather than a stock wording.
            /// </summary>
            public static readonly string EstoqueTotal = "Receita bruta de vendas e serviços";
            public static readonly string AtivoPassivoId = "ATIVO / PASSIVO";
            public static readonly string ResultadoId = "Demonstração de Resultado";
            public static readonly string DespesasId = "Detalhamento das Despesas";
            public static readonly string BalancoCheck = "Balanço Patrimonial";
            public static readonly string DataIniBanlanco = "Data Inicial Banlanço";
            public static readonly string DataFimBanlanco = "Data Fim Banlanço";
            public static readonly string BaseDeCalculoCreditoPresumido = "Base De Calculo Crédito Presumido";
            public static readonly string DebitoSaidaCreditoPresumido = "Débito Saída Crédito Presumido";
            public static readonly string CreditoPresumido = "Crédito Presumido";
            public static readonly string SaldoDevedorCreditoPresumido = "Saldo Devedor Crédito Presumido";
            public static readonly string ImpostoARecolherCreditoPresumido = "Imposto A Recolher Crédito Presumido";
            public static readonly string ExisteCreditoPresumido = "Existe Crédito Presumido";
            public static readonly string InformacoesAdicionaisMunicipio = "Informações Adicionais Município";
            public static readonly string CodigoCalculoFundoSocial = "Codigo Calculo Fundo Social";
            public static readonly string CodigoCalculoFumdes = "Codigo Calculo Fumdes";
            public static readonly string ValorFundoSocialCredor = "Valor Fundo Social Credor";
            public static readonly string ValorFumdesCredor = "Valor Fumdes Credor";
            public static readonly string DataVencimentoFumdes = "Data Vencimento Fumdes";
            public static readonly string DataVencimentoFundoSocial = "Data Vencimento FundoSocial";
        }

        /// <summary>
        /// Every scalar property below reads through the matching field's typed getter and writes
        /// by assigning the field's Value.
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

        public int TipoDeclaracaoId
        {
            get { return m_TipoDeclaracaoId.GetInt32(); }
            set { m_TipoDeclaracaoId.Value = value; }
        }

        /// <summary>
        /// The getter casts the stored int without a range check. A value with no matching member
        /// still yields an enum; for example, an id of 99 gives (TipoDeclaracaoDimeEnum)99. The
        /// setter writes back through TipoDeclaracaoId, so both views always share one column.
        /// </summary>
        public TipoDeclaracaoDimeEnum TipoDeclaracaoDimeEnum
        {
            get { return (TipoDeclaracaoDimeEnum)TipoDeclaracaoId; }
            set { TipoDeclaracaoId = value.To<Int32>(); }
        }

        public int RegimeApuracaoId
        {
            get { return m_RegimeApuracaoId.GetInt32(); }
            set { m_RegimeApuracaoId.Value = value; }
        }

        /// <summary>
        /// Same cast and convert pair as the other enum views; reads and writes go through
        /// RegimeApuracaoId, with no check that the value is a defined member.
        /// </summary>
        public RegimeApuracaoDimeEnum RegimeApuracaoDimeEnum
        {
            get { return (RegimeApuracaoDimeEnum)RegimeApuracaoId; }
            set { RegimeApuracaoId = value.To<Int32>(); }
        }
        public int ApuracaoConsolidadaId
        {
            get { return m_ApuracaoConsolidadaId.GetInt32(); }
            set { m_ApuracaoConsolidadaId.Value = value; }
        }

        /// <summary>
        /// Enum view over ApuracaoConsolidadaId; the getter casts the stored int and the setter
        /// converts with To&lt;Int32&gt;.
        /// </summary>
        public ApuracaoConsolidadaDimeEnum ApuracaoConsolidadaDimeEnum
        {
            get { return (ApuracaoConsolidadaDimeEnum)ApuracaoConsolidadaId; }
            set { ApuracaoConsolidadaId = value.To<Int32>(); }
        }

        public int TransferenciaCreditoPeriodoId
        {
            get { return m_TransferenciaCreditoPeriodoId.GetInt32(); }
            set { m_TransferenciaCreditoPeriodoId.Value = value; }
        }

        /// <summary>
        /// Enum view over TransferenciaCreditoPeriodoId, following the same unchecked cast pattern.
        /// </summary>
        public TransferenciaCreditoPeriodoDimeEnum TransferenciaCreditoPeriodoDimeEnum
        {
            get { return (TransferenciaCreditoPeriodoDimeEnum)TransferenciaCreditoPeriodoId; }
            set { TransferenciaCreditoPeriodoId = value.To<Int32>(); }
        }

        public int PossuiMovimentoId
        {
            get { return m_PossuiMovimentoId.GetInt32(); }
            set { m_PossuiMovimentoId.Value = value; }
        }

        /// <summary>
        /// Enum view over PossuiMovimentoId; changing either property changes the other.
        /// </summary>
        public PossuiMovimentoDimeEnum PossuiMovimentoDimeEnum
        {
            get { return (PossuiMovimentoDimeEnum)PossuiMovimentoId; }
            set { PossuiMovimentoId = value.To<Int32>(); }
        }

        public int SubstitutoTributarioId
        {
            get { return m_SubstitutoTributarioId.GetInt32(); }
            set { m_SubstitutoTributarioId.Value = value; }
        }

        /// <summary>
        /// Enum view over SubstitutoTributarioId, using the same cast and convert pair.
        /// </summary>
        public SubstitutoTributarioDimeEnum SubstitutoTributarioDimeEnum
        {
            get { return (SubstitutoTributarioDimeEnum)SubstitutoTributarioId; }
            set { SubstitutoTributarioId = value.To<Int32>(); }
        }

        public int EscritaContabilId
        {
            get { return m_EscritaContabilId.GetInt32(); }
            set { m_EscritaContabilId.Value = value; }
        }

        /// <summary>
        /// Enum view over EscritaContabilId, the last of the enum-wrapped id columns.
        /// </summary>
        public EscritaContabilDimeEnum EscritaContabilDimeEnum
        {
            get { return (EscritaContabilDimeEnum)EscritaContabilId; }
            set { EscritaContabilId = value.To<Int32>(); }
        }
        public int NumeroFuncionarios
        {
            get { return m_NumeroFuncionarios.GetInt32(); }
            set { m_NumeroFuncionarios.Value = value; }
        }
        public decimal EstoqueInicial
        {
            get { return m_EstoqueInicial.GetDecimal(); }
            set { m_EstoqueInicial.Value = value; }
        }
        public decimal EstoqueFinal
        {
            get { return m_EstoqueFinal.GetDecimal(); }
            set { m_EstoqueFinal.Value = value; }
        }
        public decimal EstoqueTotal
        {
            get { return m_EstoqueTotal.GetDecimal(); }
            set { m_EstoqueTotal.Value = value; }
        }

        /// <summary>
        /// AtivoPassivoId, ResultadoId and DespesasId are plain ints with no enum view.
        /// </summary>
        public int AtivoPassivoId
        {
            get { return m_AtivoPassivoId.GetInt32(); }
            set { m_AtivoPassivoId.Value = value; }
        }

        public int ResultadoId
        {
            get { return m_ResultadoId.GetInt32(); }
            set { m_ResultadoId.Value = value; }
        }

        public int DespesasId
        {
            get { return m_DespesasId.GetInt32(); }
            set { m_DespesasId.Value = value; }
        }

        public bool BalancoCheck
        {
            get { return m_BalancoCheck.GetBoolean(); }
            set { m_BalancoCheck.Value = value; }
        }
        /// <summary>
        /// The balance period dates are stored independently of DataInicial and DataFinal; nothing
        /// here checks them against each other.
        /// </summary>
        public DateTime DataIniBanlanco
        {
            get { return m_DataIniBanlanco.GetDateTime(); }
            set { m_DataIniBanlanco.Value = value; }
        }
        public DateTime DataFimBanlanco
        {
            get { return m_DataFimBanlanco.GetDateTime(); }
            set { m_DataFimBanlanco.Value = value; }
        }

        /// <summary>
        /// A value set here survives a save only while ExisteCreditoPresumido is true; otherwise
        /// the before-save handler replaces it with zero.
        /// </summary>
        public decimal BaseDeCalculoCreditoPresumido
        {
            get { return m_BaseDeCalculoCreditoPresumido.GetDecimal(); }
            set { m_BaseDeCalculoCreditoPresumido.Value = value; }
        }
        public decimal DebitoSaidaCreditoPresumido
        {
            get { return m_DebitoSaidaCreditoPresumido.GetDecimal(); }
            set { m_DebitoSaidaCreditoPresumido.Value = value; }
        }
        public decimal CreditoPresumido
        {
            get { return m_CreditoPresumido.GetDecimal(); }
            set { m_CreditoPresumido.Value = value; }
        }
        public decimal SaldoDevedorCreditoPresumido
        {
            get { return m_SaldoDevedorCreditoPresumido.GetDecimal(); }
            set { m_SaldoDevedorCreditoPresumido.Value = value; }
        }
        public decimal ImpostoARecolherCreditoPresumido
        {
            get { return m_ImpostoARecolherCreditoPresumido.GetDecimal(); }
            set { m_ImpostoARecolherCreditoPresumido.Value = value; }
        }
        /// <summary>
        /// Drives ValidarCampos. Setting this false and saving clears the five presumed-credit
        /// amounts in the stored row.
        /// </summary>
        public bool ExisteCreditoPresumido
        {
            get { return m_ExisteCreditoPresumido.GetBool(); }
            set { m_ExisteCreditoPresumido.Value = value; }
        }

        public bool InformacoesAdicionaisMunicipio
        {
            get { return m_InformacoesAdicionaisMunicipio.GetBool(); }
            set { m_InformacoesAdicionaisMunicipio.Value = value; }
        }

        public decimal ValorFundoSocialCredor
        {
            get { return m_ValorFundoSocialCredor.GetDecimal(); }
            set { m_ValorFundoSocialCredor.Value = value; }
        }

        public decimal ValorFumdesCredor
        {
            get { return m_ValorFumdesCredor.GetDecimal(); }
            set { m_ValorFumdesCredor.Value = value; }
        }

        public DateTime DataVencimentoFumdes
        {
            get { return m_DataVencimentoFumdes.GetDateTime(); }
            set { m_DataVencimentoFumdes.Value = value; }
        }

        public DateTime DataVencimentoFundoSocial
        {
            get { return m_DataVencimentoFundoSocial.GetDateTime(); }
            set { m_DataVencimentoFundoSocial.Value = value; }
        }

        /// <summary>
        /// Loads both child lists by matching each child's DimeSettingId against this row's Id, so
        /// Id must already be set. Each list is replaced outright, so children added to the lists
        /// beforehand and not yet saved are dropped.
        /// </summary>
        public void PreencherLinhas()
        {
            Registros48 = DBTaxOne.GetAll<Registro48Dime>(Id, Registro48Dime.FieldsName.DimeSettingId).ToList();
            // Loaded children are marked Selected, which stays their state until an after-save
            // handler resets them to Unchanged.
            Registros48.ForEach(c => c.StateRecord = eState.Selected);

            // Loaded the same way as Registros48, against ConfiguracaoDimeReg36's own
            // DimeSettingId column.
            ConfiguracoesDimeReg36 = DBTaxOne.GetAll<ConfiguracaoDimeReg36>(Id, ConfiguracaoDimeReg36.FieldsName.DimeSettingId).ToList();
            ConfiguracoesDimeReg36.ForEach(c => c.StateRecord = eState.Selected);
        }

        /// <summary>
        /// Public and initialised empty, so the save and remove handlers run safely without a prior
        /// load. In that case they simply find nothing to save or remove.
        /// </summary>
        public List<Registro48Dime> Registros48 = new List<Registro48Dime>();
        public List<ConfiguracaoDimeReg36> ConfiguracoesDimeReg36 = new List<ConfiguracaoDimeReg36>();
    }
}
