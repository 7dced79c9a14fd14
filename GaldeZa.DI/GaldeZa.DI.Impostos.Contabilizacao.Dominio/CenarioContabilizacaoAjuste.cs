/*
 * Maps one adjustment row, the leaf of the scenario tree, and is linked to its parent line through
 * CenarioContabilizacaoLinhaId. It subscribes no events and holds no child list. It is saved and
 * removed only by the owning CenarioContabilizacaoLinha's handlers, which set
 * CenarioContabilizacaoLinhaId before saving, and it is loaded in bulk by that line's
 * CarregarLinhas.
 */
namespace GaldeZa.DI.Impostos.Contabilizacao.Dominio
{
    using Obberel.DI;
    using System;
    using System.Data;

    public class CenarioContabilizacaoAjuste : TableAdapter
    {
        #region Definition

        public struct Definition
        {
            public static readonly string TableName = "CenarioContabilizacaoAjuste";
        }

        #endregion

        #region Constants

        /// <summary>
        /// CenarioContabilizacaoLinhaId here is the column the parent line filters on when loading
        /// its adjustments.
        /// </summary>
        public struct FieldsName
        {
            public static readonly String Id = "Id";
            public static readonly String CenarioContabilizacaoLinhaId = "CenarioContabilizacaoLinhaId";
            public static readonly String CodigoAjuste = "CodigoAjuste";
            public static readonly String DescricaoAjuste = "DescricaoAjuste";
        }

        public struct FieldsDescription
        {
            public static readonly String Id = "Nº";
            public static readonly String CenarioContabilizacaoLinhaId = "Nº Cenário Contabilização Linha";
            public static readonly String CodigoAjuste = "Código Ajuste";
            public static readonly String DescricaoAjuste = "Descrição Ajuste";
        }

        #endregion

        #region Atributos

        /// <summary>
        /// Id is the only field built with the extra 11, 0, true, true arguments, as in the other
        /// scenario tables.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Filled from the line's Id in the line's save handler. Before that save, it keeps
        /// whatever value was assigned.
        /// </summary>
        private readonly TableAdapterField _CenarioContabilizacaoLinhaId = new TableAdapterField(FieldsName.CenarioContabilizacaoLinhaId, FieldsDescription.CenarioContabilizacaoLinhaId, DbType.Int32);
        /// <summary>
        /// CodigoAjuste passes 10 and DescricaoAjuste passes 255 in place of a DbType.
        /// </summary>
        private readonly TableAdapterField _CodigoAjuste = new TableAdapterField(FieldsName.CodigoAjuste, FieldsDescription.CodigoAjuste, 10);
        private readonly TableAdapterField _DescricaoAjuste = new TableAdapterField(FieldsName.DescricaoAjuste, FieldsDescription.DescricaoAjuste, 255);

        #endregion Atributos

        #region Construtores

        /// <summary>
        /// No event handlers are attached, so saving or removing an adjustment triggers no cascade.
        /// </summary>
        public CenarioContabilizacaoAjuste() : base(Definition.TableName, false)
        {
        }

        #endregion Construtores

        #region Propriedades

        public Int32 Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }
        public Int32 CenarioContabilizacaoLinhaId { get { return _CenarioContabilizacaoLinhaId.GetInt32(); } set { _CenarioContabilizacaoLinhaId.Value = value; } }
        public String CodigoAjuste { get { return _CodigoAjuste.GetString(); } set { _CodigoAjuste.Value = value; } }
        public String DescricaoAjuste { get { return _DescricaoAjuste.GetString(); } set { _DescricaoAjuste.Value = value; } }

        #endregion Propriedades
    }
}
