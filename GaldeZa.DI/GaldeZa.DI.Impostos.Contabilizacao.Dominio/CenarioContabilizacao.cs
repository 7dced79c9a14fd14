/*
 * Maps a posting scenario to its table and owns its lines in memory. The parent's add, update and
 * remove events cascade to those lines. After the parent is saved, each line gets the parent's Id
 * and the lines are saved through SaveLines. Loading is explicit: CarregarLinhas replaces the list
 * from the database and then loads each line's adjustments, so Id must already be set. Together
 * with CenarioContabilizacaoLinha and CenarioContabilizacaoAjuste this forms a three-level tree of
 * scenario, lines and adjustments.
 */
namespace GaldeZa.DI.Impostos.Contabilizacao.Dominio
{
    using Obberel.DI;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public class CenarioContabilizacao : TableAdapter
    {
        #region Definition

        /// <summary>
        /// Table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "CenarioContabilizacao";
        }

        #endregion

        #region Constants

        /// <summary>
        /// Column names used by the TableAdapterField definitions below. Each entry pairs with the
        /// FieldsDescription entry of the same name, which supplies its display label.
        /// </summary>
        public struct FieldsName
        {
            public static readonly String Id = "Id";
            public static readonly String TipoImpostoId = "TipoImpostoId";
            public static readonly String EntidadeId = "EntidadeId";
            public static readonly String TipoCenario = "TipoCenario";
            public static readonly String Status = "Status";
            public static readonly String CodigoProjeto = "CodigoProjeto";
            public static readonly String Observacao = "Observacao";
            public static readonly String TipoDataContabilizacao = "TipoDataContabilizacao";
        }

        public struct FieldsDescription
        {
            public static readonly String Id = "Nº";
            public static readonly String TipoImpostoId = "Tipo Imposto";
            public static readonly String EntidadeId = "Entidade";
            public static readonly String TipoCenario = "Tipo Cenário";
            public static readonly String Status = "Status";
            public static readonly String CodigoProjeto = "Projeto";
            public static readonly String Observacao = "Observação";
            public static readonly String TipoDataContabilizacao = "Tipo Data Contabilização";
        }

        #endregion

        #region Atributos

        /// <summary>
        /// Id is the only field built with the extra 11, 0, true, true arguments. The other Int32
        /// fields pass only the name, the description and the DbType.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField _TipoImpostoId = new TableAdapterField(FieldsName.TipoImpostoId, FieldsDescription.TipoImpostoId, DbType.Int32);
        private readonly TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField _TipoCenario = new TableAdapterField(FieldsName.TipoCenario, FieldsDescription.TipoCenario, DbType.Int32);
        private readonly TableAdapterField _Status = new TableAdapterField(FieldsName.Status, FieldsDescription.Status, DbType.Int32);
        /// <summary>
        /// The string fields pass a number, 25 here and 255 for Observacao, where the Int32 fields
        /// pass a DbType.
        /// </summary>
        private readonly TableAdapterField _CodigoProjeto = new TableAdapterField(FieldsName.CodigoProjeto, FieldsDescription.CodigoProjeto, 25);
        private readonly TableAdapterField _Observacao = new TableAdapterField(FieldsName.Observacao, FieldsDescription.Observacao, 255);
        private readonly TableAdapterField _TipoDataContabilizacao = new TableAdapterField(FieldsName.TipoDataContabilizacao, FieldsDescription.TipoDataContabilizacao, DbType.Int32);

        /// <summary>
        /// Public and reassigned by CarregarLinhas, so any reference taken before a load goes stale
        /// afterwards. The save and remove handlers act on whatever this list holds at that moment.
        /// </summary>
        public List<CenarioContabilizacaoLinha> CenarioContabilizacaoLinhas = new List<CenarioContabilizacaoLinha>();

        #endregion Atributos

        #region Construtores

        /// <summary>
        /// The handlers subscribed here tie the lines' persistence to the parent. One method serves
        /// both add and update.
        /// </summary>
        public CenarioContabilizacao() : base(Definition.TableName, false)
        {
            OnAfterAdd += CenarioContabilizacao_OnAfterSave;
            OnAfterUpdate += CenarioContabilizacao_OnAfterSave;
            OnAfterRemove += CenarioContabilizacao_OnAfterRemove;
        }

        #endregion Construtores

        /// <summary>
        /// Runs after the parent has been written, so this.Id is read at that point and copied to
        /// every line before SaveLines. Lines saved before this stamp would not point at the
        /// parent. The lines are then reset to Unchanged so their state matches what was just
        /// saved.
        /// </summary>
        void CenarioContabilizacao_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            CenarioContabilizacaoLinhas.ForEach(c => c.CenarioContabilizacaoId = this.Id);
            SaveLines(CenarioContabilizacaoLinhas);
            CenarioContabilizacaoLinhas.ForEach(c => c.StateRecord = eState.Unchanged);
        }

        /// <summary>
        /// Calls Remove on every line in the list, including lines already marked Removed. Each
        /// line has the same cascade wired to its own adjustments.
        /// </summary>
        void CenarioContabilizacao_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            CenarioContabilizacaoLinhas.ForEach(c => c.Remove());
        }

        #region Propriedades

        public Int32 Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }
        public Int32 TipoImpostoId { get { return _TipoImpostoId.GetInt32(); } set { _TipoImpostoId.Value = value; } }
        public Int32 EntidadeId { get { return _EntidadeId.GetInt32(); } set { _EntidadeId.Value = value; } }
        public Int32 TipoCenario { get { return _TipoCenario.GetInt32(); } set { _TipoCenario.Value = value; } }
        public Int32 Status { get { return _Status.GetInt32(); } set { _Status.Value = value; } }
        public String CodigoProjeto { get { return _CodigoProjeto.GetString(); } set { _CodigoProjeto.Value = value; } }
        public String Observacao { get { return _Observacao.GetString(); } set { _Observacao.Value = value; } }
        public Int32 TipoDataContabilizacao { get { return _TipoDataContabilizacao.GetInt32(); } set { _TipoDataContabilizacao.Value = value; } }

        /// <summary>
        /// Builds a new list on each access. Lines marked Removed are only hidden here; they stay
        /// in CenarioContabilizacaoLinhas, which is the list the save handler passes to SaveLines.
        /// </summary>
        public List<CenarioContabilizacaoLinha> CenarioContabilizacaoLinhasValidos => CenarioContabilizacaoLinhas.Where(c => c.StateRecord != eState.Removed).ToList();

        #endregion Propriedades

        #region Funcoes

        /// <summary>
        /// Replaces the list with every line whose CenarioContabilizacaoId equals this Id, then
        /// loads each line's adjustments. Any unsaved edits to the previous list are dropped. With
        /// Id 0, the query filters on 0.
        /// </summary>
        public void CarregarLinhas()
        {
            CenarioContabilizacaoLinhas = DBTaxOne.GetAll<CenarioContabilizacaoLinha>(Id, CenarioContabilizacaoLinha.FieldsName.CenarioContabilizacaoId).ToList();
            CenarioContabilizacaoLinhas.ForEach(c => c.CarregarLinhas());
        }

        #endregion
    }
}
