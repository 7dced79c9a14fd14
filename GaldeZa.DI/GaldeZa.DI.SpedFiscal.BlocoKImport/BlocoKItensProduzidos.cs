/*
 * Maps one row of the BlocoKItensProduzidos table onto typed properties, each backed by a
 * TableAdapterField that holds the column name, label and database type. The row also keeps a list
 * of BlocoKInsumosConsumidos child rows, which are tied to it by their BlocoKItensProduzidosId.
 * The constructor hooks handlers into the TableAdapter lifecycle events. After an add or update,
 * the children are stamped with this row's Id and saved through SaveLines; after a remove, they
 * are loaded if needed, marked Removed and saved the same way.
 */
using Obberel.DI;
using Obberel.DI.Exceptions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    public class BlocoKItensProduzidos
        : TableAdapter
    {

        /// <summary>
        /// Holds the table name passed to the TableAdapter base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "BlocoKItensProduzidos";
        }

        /// <summary>
        /// Column names; each is the first argument of the matching TableAdapterField and the key
        /// used in ObterColunasParaExcel.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
            public static readonly string DataInicioOrdemProducao = "DataInicioOrdemProducao";
            public static readonly string DataFimOrdemProducao = "DataFimOrdemProducao";
            public static readonly string CodigoOrdemProducao = "CodigoOrdemProducao";
            public static readonly string CodigoItem = "CodigoItem";
            public static readonly string NomeItem = "NomeItem";
            public static readonly string QuantidadeProducaoAcabada = "QuantidadeProducaoAcabada";
            public static readonly string MovimentoFechado = "MovimentoFechado";
        }

        /// <summary>
        /// Labels paired with the column names; BlocoKPeriodoId has no separate label and reuses
        /// its column name as text.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
            public static readonly string DataInicioOrdemProducao = "Data de início da OP";
            public static readonly string DataFimOrdemProducao = "Data de conclusão da OP";
            public static readonly string CodigoOrdemProducao = "Código da OP";
            public static readonly string CodigoItem = "Código do item produzido";
            public static readonly string NomeItem = "Descrição";
            public static readonly string QuantidadeProducaoAcabada = "Quantidade de produção acabada";
            public static readonly string MovimentoFechado = "Movimento Fechado";
        }

        /// <summary>
        /// The child list is created before any handler is attached, so the save and remove
        /// handlers find it non-null unless a caller later assigns null to the property. OnAfterAdd
        /// and OnAfterUpdate share one handler, so children are written on both insert and update.
        /// </summary>
        public BlocoKItensProduzidos()
            : base(Definition.TableName, false)
        {
            InsumosConsumidos = new List<BlocoKInsumosConsumidos>();
            OnAfterRemove += new TableAdapterEventHandler(BlocoK_OnAfterRemove);
            OnBeforeAdd += new TableAdapterEventHandler(Validacaoes);
            OnBeforeUpdate += new TableAdapterEventHandler(Validacaoes);
            OnAfterSelect += new TableAdapterEventHandler(BlocoK_OnAfterSelect);

            OnAfterAdd += new TableAdapterEventHandler(BlocoK_OnAfterSave);
            OnAfterUpdate += new TableAdapterEventHandler(BlocoK_OnAfterSave);
        }

        void Validacaoes(object sender, TableAdapterEventArgs e)
        {
        }

        private void BlocoK_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            // This runs only after the parent row is saved, so each child gets the parent Id as it
            // stands at that point. A child added to the list of a new parent therefore receives
            // its key here rather than when it was added.
            InsumosConsumidos.ForEach(c => { c.BlocoKItensProduzidosId = Id; });
            SaveLines(InsumosConsumidos);
        }

        private void BlocoK_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
        }

        private void BlocoK_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // A parent fetched without its children has an empty list, so they are read from the
            // database first; without this step, removing such a parent would mark nothing.
            // Example: three child rows in the database and an unloaded list give IsEmpty true, so
            // three rows are loaded and all three are marked Removed. If the list already holds
            // entries, nothing is loaded and only those entries are removed.
            if (InsumosConsumidos.IsEmpty())
                LoadInsumosConsumidos();

            InsumosConsumidos.SetState(eState.Removed);
            SaveLines(InsumosConsumidos);
        }

        public void LoadInsumosConsumidos()
        {
            // Replaces rather than merges the current list with the rows whose
            // BlocoKItensProduzidosId equals this Id, so any unsaved entries in the old list are
            // dropped.
            InsumosConsumidos = DBTaxOne.GetAll<BlocoKInsumosConsumidos>(new KeyValuePair<string, object>(BlocoKInsumosConsumidos.FieldsName.BlocoKItensProduzidosId, Id));
        }

        #region Propriedades
        /// <summary>
        /// The only field built with the longer overload that takes extra size and flag arguments.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        private TableAdapterField m_BlocoKPeriodoId = new TableAdapterField(FieldsName.BlocoKPeriodoId, FieldsDescription.BlocoKPeriodoId, DbType.Int32);
        public int BlocoKPeriodoId
        {
            get { return m_BlocoKPeriodoId.GetInt32(); }
            set { m_BlocoKPeriodoId.Value = value; }
        }

        private TableAdapterField m_DataInicioOrdemProducao = new TableAdapterField(FieldsName.DataInicioOrdemProducao, FieldsDescription.DataInicioOrdemProducao, DbType.DateTime);
        public DateTime DataInicioOrdemProducao
        {
            get { return m_DataInicioOrdemProducao.GetDateTime(); }
            set { m_DataInicioOrdemProducao.Value = value; }
        }

        private TableAdapterField m_DataFimOrdemProducao = new TableAdapterField(FieldsName.DataFimOrdemProducao, FieldsDescription.DataFimOrdemProducao, DbType.DateTime);
        public DateTime? DataFimOrdemProducao
        {
            get { return m_DataFimOrdemProducao.GetDateTime(); }
            set { m_DataFimOrdemProducao.Value = value; }
        }

        /// <summary>
        /// String columns use the overload that takes an integer after the label instead of a
        /// DbType.
        /// </summary>
        private TableAdapterField m_CodigoOrdemProducao = new TableAdapterField(FieldsName.CodigoOrdemProducao, FieldsDescription.CodigoOrdemProducao, 30);
        public string CodigoOrdemProducao
        {
            get { return m_CodigoOrdemProducao.GetString(); }
            set { m_CodigoOrdemProducao.Value = value; }
        }

        private TableAdapterField m_CodigoItem = new TableAdapterField(FieldsName.CodigoItem, FieldsDescription.CodigoItem, 60);
        public string CodigoItem
        {
            get { return m_CodigoItem.GetString(); }
            set { m_CodigoItem.Value = value; }
        }

        private TableAdapterField m_NomeItem = new TableAdapterField(FieldsName.NomeItem, FieldsDescription.NomeItem, 240);
        public string NomeItem
        {
            get { return m_NomeItem.GetString(); }
            set { m_NomeItem.Value = value; }
        }

        private TableAdapterField m_QuantidadeProducaoAcabada = new TableAdapterField(FieldsName.QuantidadeProducaoAcabada, FieldsDescription.QuantidadeProducaoAcabada, DbType.Decimal);
        public decimal QuantidadeProducaoAcabada
        {
            get { return m_QuantidadeProducaoAcabada.GetDecimal(); }
            set { m_QuantidadeProducaoAcabada.Value = value; }
        }

        private TableAdapterField m_MovimentoFechado = new TableAdapterField(FieldsName.MovimentoFechado, FieldsDescription.MovimentoFechado, DbType.Boolean);
        public bool MovimentoFechado
        {
            get { return m_MovimentoFechado.GetBool(); }
            set { m_MovimentoFechado.Value = value; }
        }

        /// <summary>
        /// A plain property, not a TableAdapterField, so the child list has no column of its own
        /// and reaches the database only through SaveLines in the handlers above.
        /// </summary>
        public List<BlocoKInsumosConsumidos> InsumosConsumidos { get; set; }
        #endregion

        /// <summary>
        /// Returns a new dictionary on each call, keyed by column name with the label as value. Id
        /// is included, while BlocoKPeriodoId, NomeItem and MovimentoFechado are left out.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>
            {
                { FieldsName.Id, FieldsDescription.Id },
                { FieldsName.DataInicioOrdemProducao, FieldsDescription.DataInicioOrdemProducao },
                { FieldsName.DataFimOrdemProducao, FieldsDescription.DataFimOrdemProducao },
                { FieldsName.CodigoOrdemProducao, FieldsDescription.CodigoOrdemProducao },
                { FieldsName.CodigoItem, FieldsDescription.CodigoItem },
                { FieldsName.QuantidadeProducaoAcabada, FieldsDescription.QuantidadeProducaoAcabada }
            };
        }

        /// <summary>
        /// Chains to the parameterless constructor so the table name, handlers and empty child list
        /// are in place before CopyBy reads from the given instance.
        /// </summary>
        public BlocoKItensProduzidos(BlocoKItensProduzidos pBlocoKItensProduzidos)
            : this()
        {
            CopyBy(pBlocoKItensProduzidos);
        }
    }
}
