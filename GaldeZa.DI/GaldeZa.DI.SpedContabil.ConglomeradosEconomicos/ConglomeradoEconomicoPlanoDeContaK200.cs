/*
 * Stores one consolidated chart-of-accounts row for a period, along with the K210 mapping rows
 * that belong to it. Each property reads and writes its value through a TableAdapterField. The
 * constructor hooks validation and child handling onto the base class events. Before an add or
 * update, Salvar checks the level rule and, except in Edit state, looks for duplicates. Removal is
 * refused while another row in the same period names this code as its superior, and the in-memory
 * children are deleted after a removal. After an add, the parent's keys are copied onto the
 * children before they are saved.
 */
using Obberel.DI;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using GaldeZa.DI.Entidades;
using GaldeZa.DI.SpedContabil;
using GaldeZa.DI.SpedContabil.ConglomeradosEconomicos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedContabil.ConglomeradosEconomicos
{
    public class ConglomeradoEconomicoPlanoDeContaK200 : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with the extra numeric and flag arguments. Fields built with
        /// a number in place of a DbType back the string properties below.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_BlocoKPeriodoId = new TableAdapterField(FieldsName.BlocoKPeriodoId, FieldsDescription.BlocoKPeriodoId, DbType.Int32);
        private readonly TableAdapterField m_ParametroEcdId = new TableAdapterField(FieldsName.ParametroEcdId, FieldsDescription.ParametroEcdId, DbType.Int32);
        private readonly TableAdapterField m_NaturazaDaConta = new TableAdapterField(FieldsName.NaturazaDaConta, FieldsDescription.NaturazaDaConta, DbType.Int32);
        private readonly TableAdapterField m_TipoDaConta = new TableAdapterField(FieldsName.TipoDaConta, FieldsDescription.TipoDaConta, 1);
        private readonly TableAdapterField m_NivelDaConta = new TableAdapterField(FieldsName.NivelDaConta, FieldsDescription.NivelDaConta, DbType.Int32);
        private readonly TableAdapterField m_CodigoPlanoDeConta = new TableAdapterField(FieldsName.CodigoPlanoDeConta, FieldsDescription.CodigoPlanoDeConta, 60);
        private readonly TableAdapterField m_DescPlanoDeConta = new TableAdapterField(FieldsName.DescPlanoDeConta, FieldsDescription.DescPlanoDeConta, 500);
        private readonly TableAdapterField m_CodigoPlanoDeContaSup = new TableAdapterField(FieldsName.CodigoPlanoDeContaSup, FieldsDescription.CodigoPlanoDeContaSup, 60);
        private readonly TableAdapterField m_DescPlanoDeContaSup = new TableAdapterField(FieldsName.DescPlanoDeContaSup, FieldsDescription.DescPlanoDeContaSup, 500);
        private readonly TableAdapterField m_Nome = new TableAdapterField(FieldsName.Nome, FieldsDescription.Nome, 500);

        /// <summary>
        /// Holds the table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ConglomeradoEconomicoPlanoDeContaK200";
        }

        /// <summary>
        /// Column names used as lookup keys in GetAll filters, in query columns and in
        /// ObterColunas.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
            public static readonly string ParametroEcdId = "ParametroEcdId";
            public static readonly string NaturazaDaConta = "NaturazaDaConta";
            public static readonly string TipoDaConta = "TipoDaConta";
            public static readonly string NivelDaConta = "NivelDaConta";
            public static readonly string CodigoPlanoDeConta = "CodigoPlanoDeConta";
            public static readonly string DescPlanoDeConta = "DescPlanoDeConta";
            public static readonly string CodigoPlanoDeContaSup = "CodigoPlanoDeContaSup";
            public static readonly string DescPlanoDeContaSup = "DescPlanoDeContaSup";
            public static readonly string Nome = "Nome";
        }

        /// <summary>
        /// Display labels that ObterColunas pairs with the column names.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
            public static readonly string ParametroEcdId = "Parametro Ecd Id";
            public static readonly string NaturazaDaConta = "Natureza Da Conta";
            public static readonly string TipoDaConta = "Tipo Da Conta";
            public static readonly string NivelDaConta = "Nível Da Conta";
            public static readonly string CodigoPlanoDeConta = "Cód. Plano de Conta";
            public static readonly string DescPlanoDeConta = "Desc. Plano de Conta";
            public static readonly string CodigoPlanoDeContaSup = "Cód. Plano de Conta Superior";
            public static readonly string DescPlanoDeContaSup = "Dec. Plano de Conta Superior";
            public static readonly string Nome = "Nome da conta";
        }

        /// <summary>
        /// The child list is created here so the remove and save handlers can iterate it even if
        /// PreencherLinhas never ran. Salvar runs before both add and update. SalvarFilhos is
        /// hooked only to OnAfterAdd, so children are not saved by this class when the row is
        /// updated.
        /// </summary>
        public ConglomeradoEconomicoPlanoDeContaK200() : base(Definition.TableName, false)
        {
            ConglomeradoEconomicoMapeamentoPlanoDeContasK210 = new List<ConglomeradoEconomicoMapeamentoPlanoDeContaK210>();
            OnBeforeAdd += Salvar;
            OnBeforeUpdate += Salvar;
            OnBeforeRemove += PlanoDeContaConsolidado_OnBeforeRemove;
            OnAfterAdd += SalvarFilhos;
            OnAfterRemove += ConglomeradoEconomicoPlanoDeContaK200_OnAfterRemove;
        }

        /// <summary>
        /// Searches the same BlocoKPeriodoId for any row whose CodigoPlanoDeContaSup equals this
        /// row's code. For example, if this code is "1.01" and another row in the period has
        /// superior "1.01", it throws before the remove takes place.
        /// </summary>
        private void PlanoDeContaConsolidado_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            if (DBGaldeZa.GetAll<ConglomeradoEconomicoPlanoDeContaK200>(
                new KeyValuePair<string, object>(FieldsName.CodigoPlanoDeContaSup, CodigoPlanoDeConta),
                new KeyValuePair<string, object>(FieldsName.BlocoKPeriodoId, BlocoKPeriodoId)).Any())
                throw new Exception($"Plano de contas [{Nome}], não pode ser removido pois está vinculado como conta superior de outro plano de contas!");
        }

        /// <summary>
        /// Works only on the in-memory list: children that were neither loaded by PreencherLinhas
        /// nor assigned by the caller are not deleted here. Each one is set to the Delete state
        /// before its own Remove is called.
        /// </summary>
        private void ConglomeradoEconomicoPlanoDeContaK200_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            foreach (var mapeamento in ConglomeradoEconomicoMapeamentoPlanoDeContasK210)
            {
                mapeamento.StateRecord = eState.Delete;
                mapeamento.Remove();
            }
        }

        /// <summary>
        /// Runs after the add, so the children receive whatever Id the row holds at that point,
        /// together with its period and ParametroEcdId, before SaveLines writes them.
        /// </summary>
        private void SalvarFilhos(object sender, TableAdapterEventArgs e)
        {
            ConglomeradoEconomicoMapeamentoPlanoDeContasK210.ForEach(c => c.PlanoDeContaId = Id);
            ConglomeradoEconomicoMapeamentoPlanoDeContasK210.ForEach(c => c.PeriodoId = BlocoKPeriodoId);
            ConglomeradoEconomicoMapeamentoPlanoDeContasK210.ForEach(c => c.ParametroEcdId = ParametroEcdId);
            SaveLines(ConglomeradoEconomicoMapeamentoPlanoDeContasK210);
            // After saving, each child's StateRecord is set back to the default eState value.
            ConglomeradoEconomicoMapeamentoPlanoDeContasK210.ForEach(c => c.StateRecord = default(eState));
        }

        /// <summary>
        /// Shared by add and update, and an exception here stops the operation.
        /// </summary>
        private void Salvar(object sender, TableAdapterEventArgs e)
        {
            // The level rule applies in every state. For example, TipoDaConta "A" with
            // NivelDaConta 1 throws, while "A" at level 2, or "S" at level 1, passes.
            if (TipoDaConta == "A" && NivelDaConta < 2)
                throw new Exception("O Plano de Contas Consolidado com todas as suas contas sintéticas e analíticas deve conter no mínimo dois níveis. Desse modo, contas analíticas devem ser de nível 2 ou maior");

            // Rows in Edit state skip the duplicate check below, so it runs only for other states,
            // such as a new row.
            if (StateRecord == eState.Edit)
                return;

            // A duplicate needs all three values to match: code, Nome and period. A row with the
            // same code but a different Nome is accepted, even though the message mentions only
            // the name.
            if (DBGaldeZa.GetAll<ConglomeradoEconomicoPlanoDeContaK200>(
                new KeyValuePair<string, object>(FieldsName.CodigoPlanoDeConta, CodigoPlanoDeConta),
                new KeyValuePair<string, object>(FieldsName.Nome, Nome),
                new KeyValuePair<string, object>(FieldsName.BlocoKPeriodoId, BlocoKPeriodoId)).Any())
            {
                throw new Exception($"O nome \"{Nome}\" já existe, escolha outro nome");
            }
        }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        public int BlocoKPeriodoId
        {
            get { return m_BlocoKPeriodoId.GetInt32(); }
            set { m_BlocoKPeriodoId.Value = value; }
        }
        public int ParametroEcdId
        {
            get { return m_ParametroEcdId.GetInt32(); }
            set { m_ParametroEcdId.Value = value; }
        }
        public int NaturazaDaConta
        {
            get { return m_NaturazaDaConta.GetInt32(); }
            set { m_NaturazaDaConta.Value = value; }
        }

        /// <summary>
        /// Typed view of NaturazaDaConta. The getter casts the stored int, and the setter converts
        /// the enum with To&lt;int&gt;.
        /// </summary>
        public NaturezaDaContaEnum PlanoContaEnum
        {
            get { return (NaturezaDaContaEnum)NaturazaDaConta; }
            set { NaturazaDaConta = value.To<int>(); }
        }
        public string TipoDaConta
        {
            get { return m_TipoDaConta.GetString(); }
            set { m_TipoDaConta.Value = value; }
        }

        public int NivelDaConta
        {
            get { return m_NivelDaConta.GetInt32(); }
            set { m_NivelDaConta.Value = value; }
        }
        public string CodigoPlanoDeConta
        {
            get { return m_CodigoPlanoDeConta.GetString(); }
            set { m_CodigoPlanoDeConta.Value = value; }
        }
        public string DescPlanoDeConta
        {
            get { return m_DescPlanoDeConta.GetString(); }
            set { m_DescPlanoDeConta.Value = value; }
        }
        public string CodigoPlanoDeContaSup
        {
            get { return m_CodigoPlanoDeContaSup.GetString(); }
            set { m_CodigoPlanoDeContaSup.Value = value; }
        }
        public string DescPlanoDeContaSup
        {
            get { return m_DescPlanoDeContaSup.GetString(); }
            set { m_DescPlanoDeContaSup.Value = value; }
        }
        public string Nome
        {
            get { return m_Nome.GetString(); }
            set { m_Nome.Value = value; }
        }
        /// <summary>
        /// Child K210 mappings. They are filled by PreencherLinhas or by the caller, and read by
        /// SalvarFilhos and the after-remove handler.
        /// </summary>
        public List<ConglomeradoEconomicoMapeamentoPlanoDeContaK210> ConglomeradoEconomicoMapeamentoPlanoDeContasK210 { get; set; }

        /// <summary>
        /// Builds its query on a fresh adapter, not on this instance. The Where clause holds two
        /// conditions: TipoDaConta equal to "S", and CodigoPlanoDeConta equal to this row's own
        /// CodigoPlanoDeConta.
        /// </summary>
        public TableQuery ObterQueryPlanoDeContaSuperior()
        {
            var planoDeContaAdapter = DBGaldeZa.CreateObject<ConglomeradoEconomicoPlanoDeContaK200>();
            var query = new TableQuery(planoDeContaAdapter, false);
            query.Where.Add(new QueryParam(planoDeContaAdapter.Collumns[FieldsName.TipoDaConta], eCondition.Equals, "S"));
            query.Where.Add(new QueryParam(planoDeContaAdapter.Collumns[FieldsName.CodigoPlanoDeConta], eCondition.Equals, CodigoPlanoDeConta));
            return query;
        }

        /// <summary>
        /// Fetches the K030 period by using BlocoKPeriodoId as its key.
        /// </summary>
        public ConglomeradoEconomicoPeriodoK030 ObterPeriodo() => DBGaldeZa.GetByKey<ConglomeradoEconomicoPeriodoK030>(this.BlocoKPeriodoId);

        /// <summary>
        /// Builds a new column-to-label map on each call. Id, BlocoKPeriodoId and ParametroEcdId
        /// are left out, so only the eight visible account columns appear.
        /// </summary>
        public static Dictionary<string, string> ObterColunas() =>
                new Dictionary<string, string>()
            {
                {FieldsName.NaturazaDaConta, FieldsDescription.NaturazaDaConta},
                {FieldsName.TipoDaConta, FieldsDescription.TipoDaConta},
                {FieldsName.NivelDaConta, FieldsDescription.NivelDaConta},
                {FieldsName.CodigoPlanoDeConta, FieldsDescription.CodigoPlanoDeConta},
                {FieldsName.DescPlanoDeConta, FieldsDescription.DescPlanoDeConta},
                {FieldsName.CodigoPlanoDeContaSup, FieldsDescription.CodigoPlanoDeContaSup},
                {FieldsName.DescPlanoDeContaSup, FieldsDescription.DescPlanoDeContaSup},
                {FieldsName.Nome, FieldsDescription.Nome }
            };

        /// <summary>
        /// Replaces the child list with the mappings whose PlanoDeContaId equals this Id.
        /// </summary>
        public void PreencherLinhas()
        {
            ConglomeradoEconomicoMapeamentoPlanoDeContasK210 = DBGaldeZa.GetAll<ConglomeradoEconomicoMapeamentoPlanoDeContaK210>(Id, ConglomeradoEconomicoMapeamentoPlanoDeContaK210.FieldsName.PlanoDeContaId).ToList();
            DBGaldeZa.GetAll<ConglomeradoEconomicoMapeamentoPlanoDeContaK210>(CodigoPlanoDeContaSup, ConglomeradoEconomicoMapeamentoPlanoDeContaK210.FieldsName.CodigoPlanoDeConta).ToList();
            // Marks every loaded child as Edit.
            ConglomeradoEconomicoMapeamentoPlanoDeContasK210.ForEach(c => c.StateRecord = eState.Edit);
        }

        /// <summary>
        /// Queries the database on each call and returns a new list. The
        /// ConglomeradoEconomicoMapeamentoPlanoDeContasK210 property is neither read nor changed.
        /// </summary>
        public List<ConglomeradoEconomicoMapeamentoPlanoDeContaK210> ObterMapeamentosParaPlanosDeContas() =>
            DBGaldeZa.GetAll<ConglomeradoEconomicoMapeamentoPlanoDeContaK210>(new KeyValuePair<string, object>(ConglomeradoEconomicoMapeamentoPlanoDeContaK210.FieldsName.PlanoDeContaId, Id));
    }
}
