/*
 * Maps one row of the DiefPaSetting table. Each column is a private TableAdapterField built from a
 * name in FieldsName, a label in FieldsDescription and a DbType, and a public property reads or
 * writes that field's value. Several integer columns also have an enum-typed property that casts
 * the same stored number, so both views share one value. The ContasContabeisDiefPa lines are held
 * outside the column fields. The copy constructor hooks a handler that, once the base adapter
 * raises its after-add or after-update event, stamps every line with this row's Id and then saves
 * them.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using TaxOne.Tipos;

namespace GaldeZa.DI.DiefPA.Settings
{
    /// <summary>
    /// Row adapter whose columns are the m_ fields below. Besides those columns it carries a list
    /// of child lines that are persisted through the event handler rather than as columns.
    /// </summary>
    public class DiefPaSetting : TableAdapter
    {
        #region Definition
        public struct Definition
        {
            /// <summary>
            /// nameof makes the table name the literal "DiefPaSetting", so renaming the class also
            /// renames the table the adapter is bound to.
            /// </summary>
            public static string TableName = nameof(DiefPaSetting);
        }

        /// <summary>
        /// Copies another setting into a new instance. It first runs the parameterless constructor
        /// so the base adapter is bound to the table before anything else happens. Only instances
        /// built here get an empty list and the save-lines handler. An instance from the
        /// parameterless constructor leaves ContasContabeisDiefPa null and attaches no handler.
        /// </summary>
        public DiefPaSetting(DiefPaSetting setting) : this()
        {
            // A fresh empty list is created before CopyBy, so the handler always has a list to
            // iterate.
            this.ContasContabeisDiefPa = new List<ContasContabeisDiefPa>();

            // The same handler serves both events. A first insert and a later update therefore
            // both re-stamp and save the lines.
            OnAfterAdd += DiefPaSetting_OnAfterAdd;
            OnAfterUpdate += DiefPaSetting_OnAfterAdd;

            // Runs after the handlers are attached, so any add or update raised later goes through
            // DiefPaSetting_OnAfterAdd.
            CopyBy(setting);
        }

        /// <summary>
        /// Shared after-add and after-update handler. It runs once the row has been written, so the
        /// lines are stamped with the Id this adapter holds at that point.
        /// </summary>
        private void DiefPaSetting_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // Every line gets the same parent key. For example, with Id 42 and three lines, all
            // three end up with DiefPaSettingId 42. An empty list stamps nothing.
            this.ContasContabeisDiefPa.ForEach(c => { c.DiefPaSettingId = Id; });
            // Saves the whole list after stamping, so the lines are written with the parent key
            // already set.
            SaveLines(ContasContabeisDiefPa);
        }

        #endregion

        #region FIELDS CLASSNAME

        /// <summary>
        /// Column names used when building the fields. Each value is the nameof text of its own
        /// member, for example EntidadeId holds "EntidadeId". A column name therefore always
        /// matches the property that exposes it.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = nameof(Id);
            public static readonly string EntidadeId = nameof(EntidadeId);
            public static readonly string DataInicial = nameof(DataInicial);
            public static readonly string DataFinal = nameof(DataFinal);
            public static readonly string TipoDeclaracaoId = nameof(TipoDeclaracaoId);
            public static readonly string PossuiMovimento = nameof(PossuiMovimento);
            public static readonly string TipoTributacaoId = nameof(TipoTributacaoId);
            public static readonly string FormaEscrituracaoId = nameof(FormaEscrituracaoId);
            public static readonly string TipoContribuinteId = nameof(TipoContribuinteId);
            public static readonly string AnexoIMensalDeclaracaoSemServico = nameof(AnexoIMensalDeclaracaoSemServico);
            public static readonly string AnexoIAnualDeclaracaoSemServico = nameof(AnexoIAnualDeclaracaoSemServico);
            public static readonly string AnexoIIIDeclaracaoSemReceitas = nameof(AnexoIIIDeclaracaoSemReceitas);
            public static readonly string AnexoVSemOperacoesCartaoCreditoDebito = nameof(AnexoVSemOperacoesCartaoCreditoDebito);
            public static readonly string TrocouMunicipio = nameof(TrocouMunicipio);
            public static readonly string EstoqueIniAntId = nameof(EstoqueIniAntId);
            public static readonly string EstoqueIncialAnterior = nameof(EstoqueIncialAnterior);
            public static readonly string EstoqueFinAntId = nameof(EstoqueFinAntId);
            public static readonly string EstoqueFinalAnterior = nameof(EstoqueFinalAnterior);
            public static readonly string EstoqueIniAtualId = nameof(EstoqueIniAtualId);
            public static readonly string EstoqueIncialAtual = nameof(EstoqueIncialAtual);
            public static readonly string EstoqueFinAtualId = nameof(EstoqueFinAtualId);
            public static readonly string EstoqueFinalAtual = nameof(EstoqueFinalAtual);
            public static readonly string OutrasReceitasMes = nameof(OutrasReceitasMes);
            public static readonly string IcmsDiferenciado = nameof(IcmsDiferenciado);
            public static readonly string IcmsDiferenciadoStInterna = nameof(IcmsDiferenciadoStInterna);
        }

        /// <summary>
        /// Display labels paired with FieldsName by member name. The four stock-flag entries
        /// (EstoqueIniAntId, EstoqueFinAntId, EstoqueIniAtualId, EstoqueFinAtualId) repeat the
        /// column name instead of a readable label.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string TipoDeclaracaoId = "Tipo de Declaração";
            public static readonly string PossuiMovimento = "Declaração Sem Movimento";
            public static readonly string TipoTributacaoId = "Tipo de Tributação do Imposto";
            public static readonly string FormaEscrituracaoId = "Forma de Escrituração do Imposto";
            public static readonly string TipoContribuinteId = "Tipo Contribuinte";
            public static readonly string AnexoIMensalDeclaracaoSemServico = "Anexo I (Mensal) - Declaração Sem Serviço";
            public static readonly string AnexoIAnualDeclaracaoSemServico = "Anexo I (Anual)  Declaração Sem Serviço";
            public static readonly string AnexoIIIDeclaracaoSemReceitas = "Anexo III - Declaração Sem Receitas";
            public static readonly string AnexoVSemOperacoesCartaoCreditoDebito = "Anexo V - Sem Operações com Cartões de Crédito/ Débito";
            public static readonly string TrocouMunicipio = "Trocou de Municipio";
            public static readonly string EstoqueIniAntId = "EstoqueIniAntId";
            public static readonly string EstoqueIncialAnterior = "Estoque Incial Anterior";
            public static readonly string EstoqueFinAntId = "EstoqueFinAntId";
            public static readonly string EstoqueFinalAnterior = "Estoque Final Anterior";
            public static readonly string EstoqueIniAtualId = "EstoqueIniAtualId";
            public static readonly string EstoqueIncialAtual = "Estoque Incial Atual";
            public static readonly string EstoqueFinAtualId = "EstoqueFinAtualId";
            public static readonly string EstoqueFinalAtual = "Estoque Final Atual";
            public static readonly string OutrasReceitasMes = "Outras Receitas do Mês";
            public static readonly string IcmsDiferenciado = "ICMS Diferenciado";
            public static readonly string IcmsDiferenciadoStInterna = "ICMS Diferenciado ST Interna";
        }
        #endregion

        #region Fields

        /// <summary>
        /// The only field built with the extra arguments 11, 0, true, true. Every other field
        /// passes just name, label and DbType.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Integer key column. Like the other Int32 fields, it is read back through GetInt32 in the
        /// matching property.
        /// </summary>
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, System.Data.DbType.DateTime);
        private TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, System.Data.DbType.DateTime);
        private TableAdapterField m_TipoDeclaracaoId = new TableAdapterField(FieldsName.TipoDeclaracaoId, FieldsDescription.TipoDeclaracaoId, System.Data.DbType.Int32);
        /// <summary>
        /// Boolean column. Its FieldsDescription label reads "Declaração Sem Movimento", while the
        /// property is named PossuiMovimento.
        /// </summary>
        private TableAdapterField m_PossuiMovimento = new TableAdapterField(FieldsName.PossuiMovimento, FieldsDescription.PossuiMovimento, System.Data.DbType.Boolean);
        private TableAdapterField m_TipoTributacaoId = new TableAdapterField(FieldsName.TipoTributacaoId, FieldsDescription.TipoTributacaoId, System.Data.DbType.Int32);
        private TableAdapterField m_FormaEscrituracaoId = new TableAdapterField(FieldsName.FormaEscrituracaoId, FieldsDescription.FormaEscrituracaoId, System.Data.DbType.Int32);
        private TableAdapterField m_TipoContribuinteId = new TableAdapterField(FieldsName.TipoContribuinteId, FieldsDescription.TipoContribuinteId, System.Data.DbType.Int32);

        private TableAdapterField m_AnexoIMensalDeclaracaoSemServico = new TableAdapterField(FieldsName.AnexoIMensalDeclaracaoSemServico, FieldsDescription.AnexoIMensalDeclaracaoSemServico, System.Data.DbType.Boolean);
        private TableAdapterField m_AnexoIAnualDeclaracaoSemServico = new TableAdapterField(FieldsName.AnexoIAnualDeclaracaoSemServico, FieldsDescription.AnexoIAnualDeclaracaoSemServico, System.Data.DbType.Boolean);
        private TableAdapterField m_AnexoIIIDeclaracaoSemReceitas = new TableAdapterField(FieldsName.AnexoIIIDeclaracaoSemReceitas, FieldsDescription.AnexoIIIDeclaracaoSemReceitas, System.Data.DbType.Boolean);
        private TableAdapterField m_AnexoVSemOperacoesCartaoCreditoDebito = new TableAdapterField(FieldsName.AnexoVSemOperacoesCartaoCreditoDebito, FieldsDescription.AnexoVSemOperacoesCartaoCreditoDebito, System.Data.DbType.Boolean);

        private TableAdapterField m_TrocouMunicipio = new TableAdapterField(FieldsName.TrocouMunicipio, FieldsDescription.TrocouMunicipio, System.Data.DbType.Boolean);
        /// <summary>
        /// These four stock fields whose names end in Id are declared as Boolean columns. Each is
        /// followed by an Int32 field for the matching stock value, for example EstoqueIniAntId
        /// then EstoqueIncialAnterior.
        /// </summary>
        private TableAdapterField m_EstoqueIniAntId = new TableAdapterField(FieldsName.EstoqueIniAntId, FieldsDescription.EstoqueIniAntId, System.Data.DbType.Boolean);
        private TableAdapterField m_EstoqueIncialAnterior = new TableAdapterField(FieldsName.EstoqueIncialAnterior, FieldsDescription.EstoqueIncialAnterior, System.Data.DbType.Int32);
        private TableAdapterField m_EstoqueFinAntId = new TableAdapterField(FieldsName.EstoqueFinAntId, FieldsDescription.EstoqueFinAntId, System.Data.DbType.Boolean);
        private TableAdapterField m_EstoqueFinalAnterior = new TableAdapterField(FieldsName.EstoqueFinalAnterior, FieldsDescription.EstoqueFinalAnterior, System.Data.DbType.Int32);
        private TableAdapterField m_EstoqueIniAtualId = new TableAdapterField(FieldsName.EstoqueIniAtualId, FieldsDescription.EstoqueIniAtualId, System.Data.DbType.Boolean);
        private TableAdapterField m_EstoqueIncialAtual = new TableAdapterField(FieldsName.EstoqueIncialAtual, FieldsDescription.EstoqueIncialAtual, System.Data.DbType.Int32);
        private TableAdapterField m_EstoqueFinAtualId = new TableAdapterField(FieldsName.EstoqueFinAtualId, FieldsDescription.EstoqueFinAtualId, System.Data.DbType.Boolean);
        private TableAdapterField m_EstoqueFinalAtual = new TableAdapterField(FieldsName.EstoqueFinalAtual, FieldsDescription.EstoqueFinalAtual, System.Data.DbType.Int32);
        /// <summary>
        /// The three money-like columns, OutrasReceitasMes, IcmsDiferenciado and
        /// IcmsDiferenciadoStInterna, use DbType.Decimal and are exposed as decimal properties.
        /// </summary>
        private TableAdapterField m_OutrasReceitasMes = new TableAdapterField(FieldsName.OutrasReceitasMes, FieldsDescription.OutrasReceitasMes, System.Data.DbType.Decimal);
        private TableAdapterField m_IcmsDiferenciado = new TableAdapterField(FieldsName.IcmsDiferenciado, FieldsDescription.IcmsDiferenciado, System.Data.DbType.Decimal);
        private TableAdapterField m_IcmsDiferenciadoStInterna = new TableAdapterField(FieldsName.IcmsDiferenciadoStInterna, FieldsDescription.IcmsDiferenciadoStInterna, System.Data.DbType.Decimal);

        #endregion


        /// <summary>
        /// Construtor
        /// </summary>
        public DiefPaSetting() : base(Definition.TableName, false)
        {
        }

        #region Properties

        /// <summary>
        /// Every property is a thin wrapper: the getter converts the field's stored value and the
        /// setter assigns Value directly. No validation happens here.
        /// </summary>
        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }
        public int EntidadeId { get => m_EntidadeId.GetInt32(); set => m_EntidadeId.Value = value; }
        public DateTime DataInicial { get => m_DataInicial.GetDateTime(); set => m_DataInicial.Value = value; }
        public DateTime DataFinal { get => m_DataFinal.GetDateTime(); set => m_DataFinal.Value = value; }
        public int TipoDeclaracaoId { get => m_TipoDeclaracaoId.GetInt32(); set => m_TipoDeclaracaoId.Value = value; }
        /// <summary>
        /// Enum view of TipoDeclaracaoId. No separate storage exists, so setting either property
        /// changes what the other returns.
        /// </summary>
        public TipoDeclaracaoDiefEnum TipoDeclaracaoDiefEnum
        {
            // A plain C# cast does not check the number against the enum. A stored value outside
            // its members, for example 99, is returned as an undefined enum value rather than
            // failing.
            get => (TipoDeclaracaoDiefEnum)TipoDeclaracaoId;
            // Writes back through the integer property, so the value ends up in
            // m_TipoDeclaracaoId.
            set => TipoDeclaracaoId = value.To<int>();
        }

        public bool PossuiMovimento { get => m_PossuiMovimento.GetBoolean(); set => m_PossuiMovimento.Value = value; }
        public int TipoTributacaoId { get => m_TipoTributacaoId.GetInt32(); set => m_TipoTributacaoId.Value = value; }
        /// <summary>
        /// Same pattern as TipoDeclaracaoDiefEnum. The stored integer in m_TipoTributacaoId is the
        /// single source, and this property only casts to and from it.
        /// </summary>
        public TipoTributacaoDiefEnum TipoTributacaoDiefEnum
        {
            get => (TipoTributacaoDiefEnum)TipoTributacaoId;
            set => TipoTributacaoId = value.To<int>();
        }

        public int FormaEscrituracaoId { get => m_FormaEscrituracaoId.GetInt32(); set => m_FormaEscrituracaoId.Value = value; }
        /// <summary>
        /// Enum view over FormaEscrituracaoId. A stored 3, for example, reads as
        /// (FormaEscrituracaoDiefEnum)3.
        /// </summary>
        public FormaEscrituracaoDiefEnum FormaEscrituracaoDiefEnum
        {
            get => (FormaEscrituracaoDiefEnum)FormaEscrituracaoId;
            set => FormaEscrituracaoId = value.To<int>();
        }
        public int TipoContribuinteId { get => m_TipoContribuinteId.GetInt32(); set => m_TipoContribuinteId.Value = value; }
        /// <summary>
        /// Enum view over TipoContribuinteId. It shares its value with the integer property through
        /// the same field.
        /// </summary>
        public TipoContribuinteDiefEnum TipoContribuinteDiefEnum
        {
            get => (TipoContribuinteDiefEnum)TipoContribuinteId;
            set => TipoContribuinteId = value.To<int>();
        }

        /// <summary>
        /// The four Anexo flags are independent Boolean columns. Nothing in this class keeps them
        /// consistent with each other or with PossuiMovimento.
        /// </summary>
        public bool AnexoIIIDeclaracaoSemReceitas
        {
            get => m_AnexoIIIDeclaracaoSemReceitas.GetBoolean();
            set => m_AnexoIIIDeclaracaoSemReceitas.Value = value;
        }
        public bool AnexoIAnualDeclaracaoSemServico
        {
            get => m_AnexoIAnualDeclaracaoSemServico.GetBoolean();
            set => m_AnexoIAnualDeclaracaoSemServico.Value = value;
        }
        public bool AnexoVSemOperacoesCartaoCreditoDebito
        {
            get => m_AnexoVSemOperacoesCartaoCreditoDebito.GetBoolean();
            set => m_AnexoVSemOperacoesCartaoCreditoDebito.Value = value;
        }
        public bool AnexoIMensalDeclaracaoSemServico
        {
            get => m_AnexoIMensalDeclaracaoSemServico.GetBoolean();
            set => m_AnexoIMensalDeclaracaoSemServico.Value = value;
        }
        public bool TrocouMunicipio { get => m_TrocouMunicipio.GetBoolean(); set => m_TrocouMunicipio.Value = value; }
        /// <summary>
        /// Boolean like the field it wraps. Despite the Id suffix, the next property,
        /// EstoqueIncialAnterior, is the one that holds an integer.
        /// </summary>
        public bool EstoqueIniAntId { get => m_EstoqueIniAntId.GetBoolean(); set => m_EstoqueIniAntId.Value = value; }
        public int EstoqueIncialAnterior { get => m_EstoqueIncialAnterior.GetInt32(); set => m_EstoqueIncialAnterior.Value = value; }
        public bool EstoqueFinAntId { get => m_EstoqueFinAntId.GetBoolean(); set => m_EstoqueFinAntId.Value = value; }
        public int EstoqueFinalAnterior { get => m_EstoqueFinalAnterior.GetInt32(); set => m_EstoqueFinalAnterior.Value = value; }
        public bool EstoqueIniAtualId { get => m_EstoqueIniAtualId.GetBoolean(); set => m_EstoqueIniAtualId.Value = value; }
        public int EstoqueIncialAtual { get => m_EstoqueIncialAtual.GetInt32(); set => m_EstoqueIncialAtual.Value = value; }
        public bool EstoqueFinAtualId { get => m_EstoqueFinAtualId.GetBoolean(); set => m_EstoqueFinAtualId.Value = value; }
        public int EstoqueFinalAtual { get => m_EstoqueFinalAtual.GetInt32(); set => m_EstoqueFinalAtual.Value = value; }
        /// <summary>
        /// Decimal columns read through GetDecimal. The setter stores the decimal as given.
        /// </summary>
        public decimal OutrasReceitasMes { get => m_OutrasReceitasMes.GetDecimal(); set => m_OutrasReceitasMes.Value = value; }
        public decimal IcmsDiferenciado { get => m_IcmsDiferenciado.GetDecimal(); set => m_IcmsDiferenciado.Value = value; }
        public decimal IcmsDiferenciadoStInterna { get => m_IcmsDiferenciadoStInterna.GetDecimal(); set => m_IcmsDiferenciadoStInterna.Value = value; }
        /// <summary>
        /// Plain auto-property with no TableAdapterField behind it, so it is not one of the table's
        /// columns. Its contents reach storage only through SaveLines in the after-add or
        /// after-update handler. Replacing the list after construction is allowed, and the handler
        /// saves whatever list is set when the event fires.
        /// </summary>
        public List<ContasContabeisDiefPa> ContasContabeisDiefPa { get; set; }
        #endregion
    }
}
