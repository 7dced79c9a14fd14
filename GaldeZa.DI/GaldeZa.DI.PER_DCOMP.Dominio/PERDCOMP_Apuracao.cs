/*
 * Maps one row of the PERDCOMP_Apuracao table onto typed properties and keeps three lists of child
 * lines (R11, R12 and R13) tied to it. Each property reads and writes a TableAdapterField, which
 * holds the actual value. Those fields are built from the column names in FieldsName and the
 * captions in FieldsDescription. The constructor hooks the base class's after-add, after-update
 * and after-remove events, so persisting or removing the header cascades to the children. After a
 * save, each child is stamped with the header's ID and handed to SaveLines; after a removal, each
 * child is removed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.PER_DCOMP.Dominio
{
    /// <summary>
    /// Inherits its persistence from TableAdapter; Definition.TableName is passed to the base
    /// constructor to choose the table.
    /// </summary>
    public class PERDCOMP_Apuracao : TableAdapter
    {
        /// <summary>
        /// ID alone is built with the longer overload carrying 11, 0, true, true; every other field
        /// passes only a name, a description, and either a DbType or a number.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _QualificacaoContribuinte = new TableAdapterField(FieldsName.QualificacaoContribuinte, FieldsDescription.QualificacaoContribuinte, DbType.Int32);
        private TableAdapterField _DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private TableAdapterField _DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private TableAdapterField _TipoDocumento = new TableAdapterField(FieldsName.TipoDocumento, FieldsDescription.TipoDocumento, DbType.Int32);
        private TableAdapterField _TipoCredito = new TableAdapterField(FieldsName.TipoCredito, FieldsDescription.TipoCredito, DbType.Int32);
        private TableAdapterField _CreditoAcaoJudicial = new TableAdapterField(FieldsName.CreditoAcaoJudicial, FieldsDescription.CreditoAcaoJudicial, DbType.Boolean);
        /// <summary>
        /// The CNPJ field uses the overload that takes the number 20 in place of a DbType, and it
        /// is read back through GetString.
        /// </summary>
        private TableAdapterField _CNPJEstabelecimentoDetentorCredito = new TableAdapterField(FieldsName.CNPJEstabelecimentoDetentorCredito, FieldsDescription.CNPJEstabelecimentoDetentorCredito, 20);
        private TableAdapterField _TipoApuracaoIPIPeriodo = new TableAdapterField(FieldsName.TipoApuracaoIPIPeriodo, FieldsDescription.TipoApuracaoIPIPeriodo, DbType.Int32);
        private TableAdapterField _EmpresaNaoOptanteSimplesNacional = new TableAdapterField(FieldsName.EmpresaNaoOptanteSimplesNacional, FieldsDescription.EmpresaNaoOptanteSimplesNacional, DbType.Boolean);
        private TableAdapterField _NaoLitigandoProcessoJudicialAdministrativo = new TableAdapterField(FieldsName.NaoLitigandoProcessoJudicialAdministrativo, FieldsDescription.NaoLitigandoProcessoJudicialAdministrativo, DbType.Boolean);

        /// <summary>
        /// A nested struct with a static readonly string, acting only as a holder for the table
        /// name.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PERDCOMP_Apuracao";
        }

        /// <summary>
        /// Each column name equals its property name, so renaming a property leaves the column
        /// unchanged unless this string is changed too.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string QualificacaoContribuinte = "QualificacaoContribuinte";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string TipoDocumento = "TipoDocumento";
            public static readonly string TipoCredito = "TipoCredito";
            public static readonly string CreditoAcaoJudicial = "CreditoAcaoJudicial";
            public static readonly string CNPJEstabelecimentoDetentorCredito = "CNPJEstabelecimentoDetentorCredito";
            public static readonly string TipoApuracaoIPIPeriodo = "TipoApuracaoIPIPeriodo";
            public static readonly string EmpresaNaoOptanteSimplesNacional = "EmpresaNaoOptanteSimplesNacional";
            public static readonly string NaoLitigandoProcessoJudicialAdministrativo = "NaoLitigandoProcessoJudicialAdministrativo";
        }
        /// <summary>
        /// Portuguese captions, one per column, passed to the field constructors next to the names.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "Código";
            public static readonly string EntidadeId = "Código Entidade";
            public static readonly string QualificacaoContribuinte = "Qualificação Contribuinte";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string TipoDocumento = "Tipo Documento";
            public static readonly string TipoCredito = "Tipo Crédito";
            public static readonly string CreditoAcaoJudicial = "Crédito Ação Judicial";
            public static readonly string CNPJEstabelecimentoDetentorCredito = "CNPJ Estabelecimento Detentor Crédito";
            public static readonly string TipoApuracaoIPIPeriodo = "Tipo Apuração IPI Período";
            public static readonly string EmpresaNaoOptanteSimplesNacional = "Empresa Não Optante Simples Nacional";
            public static readonly string NaoLitigandoProcessoJudicialAdministrativo = "Não Litigando Processo Judicial Administrativo";
        }

        /// <summary>
        /// Properties keep no value of their own: getters convert the field's stored value with the
        /// typed Get method and setters assign the raw value, so the TableAdapterField is the
        /// single place each value lives.
        /// </summary>
        public int ID { get { return this._ID.GetInt32(); } set { this._ID.Value = value; } }
        public int EntidadeId { get { return this._EntidadeId.GetInt32(); } set { this._EntidadeId.Value = value; } }
        public int QualificacaoContribuinte { get { return this._QualificacaoContribuinte.GetInt32(); } set { this._QualificacaoContribuinte.Value = value; } }
        public DateTime DataInicial { get { return this._DataInicial.GetDateTime(); } set { this._DataInicial.Value = value; } }
        public DateTime DataFinal { get { return this._DataFinal.GetDateTime(); } set { this._DataFinal.Value = value; } }
        public int TipoDocumento { get { return this._TipoDocumento.GetInt32(); } set { this._TipoDocumento.Value = value; } }
        public int TipoCredito { get { return this._TipoCredito.GetInt32(); } set { this._TipoCredito.Value = value; } }
        public bool CreditoAcaoJudicial { get { return this._CreditoAcaoJudicial.GetBool(); } set { this._CreditoAcaoJudicial.Value = value; } }
        public string CNPJEstabelecimentoDetentorCredito { get { return this._CNPJEstabelecimentoDetentorCredito.GetString(); } set { this._CNPJEstabelecimentoDetentorCredito.Value = value; } }
        public int TipoApuracaoIPIPeriodo { get { return this._TipoApuracaoIPIPeriodo.GetInt32(); } set { this._TipoApuracaoIPIPeriodo.Value = value; } }
        public bool EmpresaNaoOptanteSimplesNacional { get { return this._EmpresaNaoOptanteSimplesNacional.GetBool(); } set { this._EmpresaNaoOptanteSimplesNacional.Value = value; } }
        public bool NaoLitigandoProcessoJudicialAdministrativo { get { return this._NaoLitigandoProcessoJudicialAdministrativo.GetBool(); } set { this._NaoLitigandoProcessoJudicialAdministrativo.Value = value; } }

        /// <summary>
        /// The child lists start empty, so the save and remove handlers do nothing when no lines
        /// were added; assigning null instead would make those handlers throw
        /// NullReferenceException at ForEach.
        /// </summary>
        public List<PERDCOMP_R11> RegistrosR11 { get; set; } = new List<PERDCOMP_R11>();
        public List<PERDCOMP_R12> RegistrosR12 { get; set; } = new List<PERDCOMP_R12>();
        public List<PERDCOMP_R13> RegistrosR13 { get; set; } = new List<PERDCOMP_R13>();

        /// <summary>
        /// Add and update share one handler, so inserting or updating the header both cascade to
        /// the child lines, while removal has its own handler; each instance subscribes to its own
        /// events.
        /// </summary>
        public PERDCOMP_Apuracao() : base(Definition.TableName)
        {
            this.OnAfterAdd += PERDECOP_Apuracao_OnAfterSave;
            this.OnAfterUpdate += PERDECOP_Apuracao_OnAfterSave;
            this.OnAfterRemove += PERDECOP_Apuracao_OnAfterRemove;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the table name and event handlers are
        /// in place before CopyBy fills the fields.
        /// </summary>
        public PERDCOMP_Apuracao(PERDCOMP_Apuracao apuracao) : this()
        {
            this.CopyBy(apuracao);
        }

        /// <summary>
        /// Runs after the header is added or updated. Example: a header with ID 42 and two R12
        /// lines sets both lines' PERDECOP_ApuracaoId to 42, passes each of the three lists to
        /// SaveLines, then sets every line's StateRecord to eState.Unkown.
        /// </summary>
        private void PERDECOP_Apuracao_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            // The key is stamped before SaveLines; otherwise the lines would be saved carrying
            // whatever ApuracaoId they held before.
            this.RegistrosR11.ForEach(c => c.PERDECOP_ApuracaoId = ID);
            this.RegistrosR12.ForEach(c => c.PERDECOP_ApuracaoId = ID);
            this.RegistrosR13.ForEach(c => c.PERDECOP_ApuracaoId = ID);
            this.SaveLines(this.RegistrosR11);
            this.SaveLines(this.RegistrosR12);
            this.SaveLines(this.RegistrosR13);
            // The state change comes after saving, so SaveLines still sees each line's state as it
            // was before the save.
            this.RegistrosR11.ForEach(c => c.StateRecord = eState.Unkown);
            this.RegistrosR12.ForEach(c => c.StateRecord = eState.Unkown);
            this.RegistrosR13.ForEach(c => c.StateRecord = eState.Unkown);
        }
        /// <summary>
        /// Runs after the header is removed and calls Remove on every child line; the lists
        /// themselves are not cleared, so the line objects stay attached to this header in memory.
        /// </summary>
        private void PERDECOP_Apuracao_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            this.RegistrosR11.ForEach(c => c.Remove());
            this.RegistrosR12.ForEach(c => c.Remove());
            this.RegistrosR13.ForEach(c => c.Remove());
        }
    }
}
