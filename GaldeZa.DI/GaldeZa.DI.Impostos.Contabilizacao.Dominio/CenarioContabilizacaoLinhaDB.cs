/*
 * Maps one scenario line and owns its adjustments, the middle level between CenarioContabilizacao
 * and CenarioContabilizacaoAjuste. The parent stamps CenarioContabilizacaoId and saves the line.
 * The line's own after-add and after-update handler then stamps its Id onto each adjustment and
 * saves them through SaveLines. Removing a line calls Remove on each adjustment. CarregarLinhas
 * loads the adjustments by this line's Id, and the parent calls it for every line it loads.
 */
namespace GaldeZa.DI.Impostos.Contabilizacao.Dominio
{
    using Obberel.DI;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public class CenarioContabilizacaoLinha : TableAdapter
    {
        #region Definition

        public struct Definition
        {
            public static readonly string TableName = "CenarioContabilizacaoLinha";
        }

        #endregion

        #region Constants

        /// <summary>
        /// Column names for the line table. The parent's CarregarLinhas uses
        /// CenarioContabilizacaoId as its filter column, so renaming it changes how lines are
        /// found.
        /// </summary>
        public struct FieldsName
        {
            public static readonly String Id = "Id";
            public static readonly String CenarioContabilizacaoId = "CenarioContabilizacaoId";
            public static readonly String CampoApuracao = "CampoApuracao";
            public static readonly String Observacoes = "Observacoes";
            public static readonly String Dimensao1 = "Dimensao1";
            public static readonly String Dimensao2 = "Dimensao2";
            public static readonly String Dimensao3 = "Dimensao3";
            public static readonly String Dimensao4 = "Dimensao4";
            public static readonly String Dimensao5 = "Dimensao5";
            public static readonly String CodigoProjeto = "CodigoProjeto";
            public static readonly String CodigoContaDebito = "CodigoContaDebito";
            public static readonly String CodigoParceiroDebito = "CodigoParceiroDebito";
            public static readonly String CodigoContaCredito = "CodigoContaCredito";
            public static readonly String CodigoParceiroCredito = "CodigoParceiroCredito";
            public static readonly String Estado = "Estado";
            public static readonly String ContabilizarAjuste = "ContabilizarAjuste";
        }

        /// <summary>
        /// Display labels, one for each FieldsName entry of the same name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly String Id = "Nº";
            public static readonly String CenarioContabilizacaoId = "Nº Cenário Contabilização";
            public static readonly String CampoApuracao = "Campo Apuração";
            public static readonly String Observacoes = "Observações";
            public static readonly String Dimensao1 = "Dimensão 1";
            public static readonly String Dimensao2 = "Dimensão 2";
            public static readonly String Dimensao3 = "Dimensão 3";
            public static readonly String Dimensao4 = "Dimensão 4";
            public static readonly String Dimensao5 = "Dimensão 5";
            public static readonly String CodigoProjeto = "Projeto";
            public static readonly String CodigoContaDebito = "Código Conta Débito";
            public static readonly String CodigoParceiroDebito = "Código Parceiro Débito";
            public static readonly String CodigoContaCredito = "Código Conta Crédito";
            public static readonly String CodigoParceiroCredito = "Código Parceiro Crédito";
            public static readonly String Estado = "Estado";
            public static readonly String ContabilizarAjuste = "Contabilizar Ajuste";
        }

        #endregion

        #region Atributos

        /// <summary>
        /// Id is the only field built with the extra 11, 0, true, true arguments. The adjustments
        /// read it in the save handler as their link back to this line.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Set by the parent's save handler from the parent's Id, and used by the parent's
        /// CarregarLinhas to select this line.
        /// </summary>
        private readonly TableAdapterField _CenarioContabilizacaoId = new TableAdapterField(FieldsName.CenarioContabilizacaoId, FieldsDescription.CenarioContabilizacaoId, DbType.Int32);
        /// <summary>
        /// Stored as Int32, unlike the string columns around it.
        /// </summary>
        private readonly TableAdapterField _CampoApuracao = new TableAdapterField(FieldsName.CampoApuracao, FieldsDescription.CampoApuracao, DbType.Int32);
        private readonly TableAdapterField _Observacoes = new TableAdapterField(FieldsName.Observacoes, FieldsDescription.Observacoes, 255);
        /// <summary>
        /// Dimensao1 through Dimensao5 are all declared alike, each passing 8 in place of a DbType.
        /// </summary>
        private readonly TableAdapterField _Dimensao1 = new TableAdapterField(FieldsName.Dimensao1, FieldsDescription.Dimensao1, 8);
        private readonly TableAdapterField _Dimensao2 = new TableAdapterField(FieldsName.Dimensao2, FieldsDescription.Dimensao2, 8);
        private readonly TableAdapterField _Dimensao3 = new TableAdapterField(FieldsName.Dimensao3, FieldsDescription.Dimensao3, 8);
        private readonly TableAdapterField _Dimensao4 = new TableAdapterField(FieldsName.Dimensao4, FieldsDescription.Dimensao4, 8);
        private readonly TableAdapterField _Dimensao5 = new TableAdapterField(FieldsName.Dimensao5, FieldsDescription.Dimensao5, 8);
        private readonly TableAdapterField _CodigoProjeto = new TableAdapterField(FieldsName.CodigoProjeto, FieldsDescription.CodigoProjeto, 25);
        /// <summary>
        /// The debit and credit account and partner codes all pass 20 in place of a DbType.
        /// </summary>
        private readonly TableAdapterField _CodigoContaDebito = new TableAdapterField(FieldsName.CodigoContaDebito, FieldsDescription.CodigoContaDebito, 20);
        private readonly TableAdapterField _CodigoParceiroDebito = new TableAdapterField(FieldsName.CodigoParceiroDebito, FieldsDescription.CodigoParceiroDebito, 20);
        private readonly TableAdapterField _CodigoContaCredito = new TableAdapterField(FieldsName.CodigoContaCredito, FieldsDescription.CodigoContaCredito, 20);
        private readonly TableAdapterField _CodigoParceiroCredito = new TableAdapterField(FieldsName.CodigoParceiroCredito, FieldsDescription.CodigoParceiroCredito, 20);
        /// <summary>
        /// Estado passes 5 in place of a DbType. It is a string, not one of the Int32 fields.
        /// </summary>
        private readonly TableAdapterField _Estado = new TableAdapterField(FieldsName.Estado, FieldsDescription.Estado, 5);
        /// <summary>
        /// The only Boolean column in the scenario tables. Its property reads it through GetBool.
        /// </summary>
        private readonly TableAdapterField _ContabilizarAjuste = new TableAdapterField(FieldsName.ContabilizarAjuste, FieldsDescription.ContabilizarAjuste, DbType.Boolean);

        /// <summary>
        /// Public and replaced wholesale by CarregarLinhas. The save and remove handlers act on the
        /// list's contents at the time they run.
        /// </summary>
        public List<CenarioContabilizacaoAjuste> CenarioContabilizacaoAjustes = new List<CenarioContabilizacaoAjuste>();

        #endregion Atributos

        #region Construtores

        /// <summary>
        /// Wires the same cascade as the parent one level down. A single handler covers both add
        /// and update.
        /// </summary>
        public CenarioContabilizacaoLinha() : base(Definition.TableName, false)
        {
            OnAfterAdd += CenarioContabilizacaoLinha_OnAfterSave;
            OnAfterUpdate += CenarioContabilizacaoLinha_OnAfterSave;
            OnAfterRemove += CenarioContabilizacaoLinha_OnAfterRemove;
        }

        /// <summary>
        /// Runs after this line is written, so this.Id is read then and stamped on each adjustment
        /// before SaveLines. The adjustments are then reset to Unchanged to match what was saved.
        /// </summary>
        void CenarioContabilizacaoLinha_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            CenarioContabilizacaoAjustes.ForEach(c => c.CenarioContabilizacaoLinhaId = this.Id);
            SaveLines(CenarioContabilizacaoAjustes);
            CenarioContabilizacaoAjustes.ForEach(c => c.StateRecord = eState.Unchanged);
        }

        /// <summary>
        /// Calls Remove on every adjustment in the list. Adjustments have no handlers of their own,
        /// so the cascade stops here.
        /// </summary>
        void CenarioContabilizacaoLinha_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            CenarioContabilizacaoAjustes.ForEach(c => c.Remove());
        }
        #endregion Construtores

        #region Propriedades

        /// <summary>
        /// Typed wrappers over the fields above. Each getter converts the stored value, and each
        /// setter writes the raw value back.
        /// </summary>
        public Int32 Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }
        public Int32 CenarioContabilizacaoId { get { return _CenarioContabilizacaoId.GetInt32(); } set { _CenarioContabilizacaoId.Value = value; } }
        public Int32 CampoApuracao { get { return _CampoApuracao.GetInt32(); } set { _CampoApuracao.Value = value; } }
        public String Observacoes { get { return _Observacoes.GetString(); } set { _Observacoes.Value = value; } }
        public String Dimensao1 { get { return _Dimensao1.GetString(); } set { _Dimensao1.Value = value; } }
        public String Dimensao2 { get { return _Dimensao2.GetString(); } set { _Dimensao2.Value = value; } }
        public String Dimensao3 { get { return _Dimensao3.GetString(); } set { _Dimensao3.Value = value; } }
        public String Dimensao4 { get { return _Dimensao4.GetString(); } set { _Dimensao4.Value = value; } }
        public String Dimensao5 { get { return _Dimensao5.GetString(); } set { _Dimensao5.Value = value; } }
        public String CodigoProjeto { get { return _CodigoProjeto.GetString(); } set { _CodigoProjeto.Value = value; } }
        public String CodigoContaDebito { get { return _CodigoContaDebito.GetString(); } set { _CodigoContaDebito.Value = value; } }
        public String CodigoParceiroDebito { get { return _CodigoParceiroDebito.GetString(); } set { _CodigoParceiroDebito.Value = value; } }
        public String CodigoContaCredito { get { return _CodigoContaCredito.GetString(); } set { _CodigoContaCredito.Value = value; } }
        public String CodigoParceiroCredito { get { return _CodigoParceiroCredito.GetString(); } set { _CodigoParceiroCredito.Value = value; } }
        public String Estado { get { return _Estado.GetString(); } set { _Estado.Value = value; } }
        /// <summary>
        /// Reads the Boolean field through GetBool.
        /// </summary>
        public Boolean ContabilizarAjuste { get { return _ContabilizarAjuste.GetBool(); } set { _ContabilizarAjuste.Value = value; } }

        #endregion Propriedades

        #region Funcoes

        /// <summary>
        /// Replaces the adjustment list with every adjustment whose CenarioContabilizacaoLinhaId
        /// equals this Id. It goes no deeper because adjustments have no children. Unsaved
        /// adjustments in the previous list are lost.
        /// </summary>
        public void CarregarLinhas()
        {
            CenarioContabilizacaoAjustes = DBTaxOne.GetAll<CenarioContabilizacaoAjuste>(Id, CenarioContabilizacaoAjuste.FieldsName.CenarioContabilizacaoLinhaId).ToList();
        }

        #endregion
    }
}
