/*
 * Maps one period row of the BlocoKPeriodo table through the TableAdapter base: an id, an entity,
 * start and end dates, a status and a stock-only flag. It also owns ten lists of child Bloco K
 * records that are linked to the period by its Id. After an add or an update, one handler writes
 * the period's Id into every child and saves each list. After a remove, another handler loads any
 * list that is still empty from the database, marks every item Deleted and saves it. The Load
 * methods replace a list with the records stored under the current Id, so Id must be set before
 * they run.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    public class BlocoKPeriodo : TableAdapter
    {
        /// <summary>
        /// Holds the table name that the constructor passes to the TableAdapter base.
        /// </summary>
        public struct Definition
        {
            static public readonly string TableName = "BlocoKPeriodo";
        }
        /// <summary>
        /// Column names, used both to build the TableAdapterField members and as keys when the
        /// loaders query child tables.
        /// </summary>
        public struct FieldsName
        {
            static public readonly string Id = "Id";
            static public readonly string EntidadeId = "EntidadeId";
            static public readonly string DataInicio = "DataInicio";
            static public readonly string DataFim = "DataFim";
            static public readonly string StatusPeriodo = "StatusPeriodo";
            static public readonly string SomenteEstoque = "SomenteEstoque";

        }

        // Descrição dos Campos
        public struct FieldsDescription
        {
            static public readonly string Id = "Nº";
            static public readonly string EntidadeId = "Entidade";
            static public readonly string DataInicio = "Data Inicial";
            static public readonly string DataFim = "Data Final";
            static public readonly string StatusPeriodo = "StatusPeriodo";
            static public readonly string SomenteEstoque = "Somente Estoque";
        }

        /// <summary>
        /// Each field ties a column name and description to a DbType, and the properties below read
        /// and write through these objects. Only Id is given the extra constructor arguments.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DataInicio = new TableAdapterField(FieldsName.DataInicio, FieldsDescription.DataInicio, DbType.DateTime);
        private TableAdapterField m_DataFim = new TableAdapterField(FieldsName.DataFim, FieldsDescription.DataFim, DbType.DateTime);
        /// <summary>
        /// The status is stored as Int32. StatusPeriodo and StatusEnum both read and write this one
        /// field.
        /// </summary>
        private TableAdapterField m_StatusPeriodo = new TableAdapterField(FieldsName.StatusPeriodo, FieldsDescription.StatusPeriodo, DbType.Int32);
        private TableAdapterField m_SomenteEstoque = new TableAdapterField(FieldsName.SomenteEstoque, FieldsDescription.SomenteEstoque, DbType.Boolean);

        /// <summary>
        /// Every child list starts empty rather than null, because the save and remove handlers
        /// call ForEach, SetState and IsEmpty on all of them without null checks.
        /// </summary>
        public BlocoKPeriodo()
            : base(Definition.TableName, false)
        {
            EstoquesEscriturados = new List<BlocoKEstoqueEscriturado>();
            OutrasMovimentacoes = new List<BlocoKOutrasMovimentacoes>();
            ItensProduzidos = new List<BlocoKItensProduzidos>();
            IndTerItensProduzidos = new List<BlocoKIndTerItensProduzidos>();
            DesmontagemMercadoriaOrigem = new List<BlocoKDesmontagemMercadoriaOrigem>();
            ReprocessamentoReparoDeProdutoInsumos = new List<BlocoKReprocessamentoReparoDeProdutoInsumo>();
            CorrecaoDeApontamento = new List<BlocoKCorrecaoDeApontamentoK270>();
            CorrecaoDeApontamentoEstoqueEscriturados = new List<BlocoKCorrecaoDeApontamentoEstoqueEscriturado>();
            BlocoK300ProducaoConjuntaPorTerceirosList = new List<BlocoK300ProducaoConjuntaPorTerceiros>();
            BlocoK290ProdConjOrdensDeProducao = new List<BlocoK290ProdConjOrdemDeProducao>();
            OnAfterRemove += new TableAdapterEventHandler(BlocoKPeriodo_OnAfterRemove);
            OnAfterSelect += new TableAdapterEventHandler(BlocoKPeriodo_OnAfterSelect);

            // The same handler runs after both add and update, so children are stamped and saved
            // whether the period is new or existing.
            OnAfterAdd += BlocoKPeriodo_OnAfterSave;
            OnAfterUpdate += BlocoKPeriodo_OnAfterSave;
        }

        /// <summary>
        /// Saves the lists one after another: estoques, outras movimentações, itens produzidos,
        /// industrialização por terceiros, desmontagem, reprocessamento, the two corrections, then
        /// K290 and K300. Each list is stamped with the period's current Id before its SaveLines
        /// call, so its rows reference this period.
        /// </summary>
        private void BlocoKPeriodo_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            // Stamping comes before SaveLines so new children carry the parent key. For example, a
            // period saved with Id 15 writes 15 into BlocoKPeriodoId of every estoque item before
            // that list is saved.
            EstoquesEscriturados.ForEach(c => c.BlocoKPeriodoId = Id);
            SaveLines(EstoquesEscriturados);

            OutrasMovimentacoes.ForEach(c => c.BlocoKPeriodoId = Id);
            SaveLines(OutrasMovimentacoes);

            ItensProduzidos.ForEach(c => c.BlocoKPeriodoId = Id);
            SaveLines(ItensProduzidos);

            IndTerItensProduzidos.ForEach(c => c.BlocoKPeriodoId = Id);
            SaveLines(IndTerItensProduzidos);

            // From here on the child types name their foreign key BlocoPeriodoId instead of
            // BlocoKPeriodoId; both hold the same period Id.
            DesmontagemMercadoriaOrigem.ForEach(c => c.BlocoPeriodoId = Id);
            SaveLines(DesmontagemMercadoriaOrigem);

            ReprocessamentoReparoDeProdutoInsumos.ForEach(c => c.BlocoPeriodoId = Id);
            SaveLines(ReprocessamentoReparoDeProdutoInsumos);

            CorrecaoDeApontamento.ForEach(c => c.BlocoPeriodoId = Id);
            SaveLines(CorrecaoDeApontamento);

            CorrecaoDeApontamentoEstoqueEscriturados.ForEach(c => c.BlocoPeriodoId = Id);
            SaveLines(CorrecaoDeApontamentoEstoqueEscriturados);


            BlocoK290ProdConjOrdensDeProducao.ForEach(c => c.BlocoPeriodoId = Id);
            SaveLines(BlocoK290ProdConjOrdensDeProducao);

            BlocoK300ProducaoConjuntaPorTerceirosList.ForEach(c => c.BlocoPeriodoId = Id);
            SaveLines(BlocoK300ProducaoConjuntaPorTerceirosList);
        }

        private void BlocoKPeriodo_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            
        }

        /// <summary>
        /// Replaces the list with all records whose BlocoPeriodoId equals this Id, dropping
        /// whatever the list held in memory. It then marks each fetched record Unchanged.
        /// </summary>
        public void LoadDesmontagemMercadoriaOrigem()
        {
            DesmontagemMercadoriaOrigem = DBGaldeZa.GetAll<BlocoKDesmontagemMercadoriaOrigem>(new KeyValuePair<string, object>(BlocoKDesmontagemMercadoriaOrigem.FieldsName.BlocoPeriodoId, Id));
            DesmontagemMercadoriaOrigem.ForEach(x => x.StateRecord = eState.Unchanged);
        }

        /// <summary>
        /// Unlike some other loaders, this one does not reset StateRecord, so records keep whatever
        /// state GetAll assigned.
        /// </summary>
        public void LoadOutrasMovimentacoes()
        {
            OutrasMovimentacoes = DBGaldeZa.GetAll<BlocoKOutrasMovimentacoes>(new KeyValuePair<string, object>(BlocoKOutrasMovimentacoes.FieldsName.BlocoKPeriodoId, Id));
        }


        /// <summary>
        /// Also leaves StateRecord as GetAll set it. The query is filtered on BlocoKPeriodoId.
        /// </summary>
        public void LoadEstoquesEscriturados()
        {
            EstoquesEscriturados = DBGaldeZa.GetAll<BlocoKEstoqueEscriturado>(new KeyValuePair<string, object>(BlocoKEstoqueEscriturado.FieldsName.BlocoKPeriodoId, Id));
        }

        /// <summary>
        /// Fetches by BlocoKPeriodoId, then marks every record Unchanged.
        /// </summary>
        public void LoadItensProduzidos()
        {
            ItensProduzidos = DBGaldeZa.GetAll<BlocoKItensProduzidos>(new KeyValuePair<string, object>(BlocoKItensProduzidos.FieldsName.BlocoKPeriodoId, Id));
            ItensProduzidos.ForEach(x => x.StateRecord = eState.Unchanged);
        }

        public void LoadIndTerItensProduzidos()
        {
            IndTerItensProduzidos = DBGaldeZa.GetAll<BlocoKIndTerItensProduzidos>(new KeyValuePair<string, object>(BlocoKIndTerItensProduzidos.FieldsName.BlocoKPeriodoId, Id));
            IndTerItensProduzidos.ForEach(x => x.StateRecord = eState.Unchanged);
        }

        /// <summary>
        /// Fetches by BlocoPeriodoId, then marks every record Unchanged.
        /// </summary>
        public void LoadReprocessamentoReparoDeProdutoInsumos()
        {
            ReprocessamentoReparoDeProdutoInsumos = DBGaldeZa.GetAll<BlocoKReprocessamentoReparoDeProdutoInsumo>(new KeyValuePair<string, object>(BlocoKReprocessamentoReparoDeProdutoInsumo.FieldsName.BlocoPeriodoId, Id));
            ReprocessamentoReparoDeProdutoInsumos.ForEach(c => c.StateRecord = eState.Unchanged);
        }

        public void LoadCorrecaoDeApontamento()
        {
            CorrecaoDeApontamento = DBGaldeZa.GetAll<BlocoKCorrecaoDeApontamentoK270>(new KeyValuePair<string, object>(BlocoKCorrecaoDeApontamentoK270.FieldsName.BlocoPeriodoId, Id));
            CorrecaoDeApontamento.ForEach(x => x.StateRecord = eState.Unchanged);
        }

        public void LoadCorrecaoDeApontamentoEstoqueEscriturados()
        {
            // Leaves StateRecord as GetAll set it, like the estoque and outras movimentações
            // loaders.
            CorrecaoDeApontamentoEstoqueEscriturados = DBGaldeZa.GetAll<BlocoKCorrecaoDeApontamentoEstoqueEscriturado>(new KeyValuePair<string, object>(BlocoKCorrecaoDeApontamentoEstoqueEscriturado.FieldsName.BlocoPeriodoId, Id));
        }

        /// <summary>
        /// Deletes the children along with the period. Each list goes through the same three steps:
        /// load it if it is empty, mark all items Deleted, save. If a list already holds items in
        /// memory, only those items are marked and saved, because no load happens. For example, a
        /// period with three estoque items loaded and no other lists loaded deletes those three and
        /// queries the other nine child tables by Id.
        /// </summary>
        private void BlocoKPeriodo_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // The emptiness check decides between using the in-memory list and fetching from the
            // database; a list left empty after loading is simply saved with no items.
            if (EstoquesEscriturados.IsEmpty())
            {
                LoadEstoquesEscriturados();
            }
            // SetState applies Deleted to every item in the list, so the SaveLines call that
            // follows handles the whole list as deletions.
            EstoquesEscriturados.SetState(eState.Deleted);
            SaveLines(EstoquesEscriturados);

            if (OutrasMovimentacoes.IsEmpty())
            {
                LoadOutrasMovimentacoes();
            }
            OutrasMovimentacoes.SetState(eState.Deleted);
            SaveLines(OutrasMovimentacoes);

            if (ItensProduzidos.IsEmpty())
            {
                LoadItensProduzidos();
            }
            ItensProduzidos.SetState(eState.Deleted);
            SaveLines(ItensProduzidos);

            if (IndTerItensProduzidos.IsEmpty())
            {
                LoadIndTerItensProduzidos();
            }
            IndTerItensProduzidos.SetState(eState.Deleted);
            SaveLines(IndTerItensProduzidos);

            if (DesmontagemMercadoriaOrigem.IsEmpty())
            {
                LoadDesmontagemMercadoriaOrigem();
            }
            DesmontagemMercadoriaOrigem.SetState(eState.Deleted);
            SaveLines(DesmontagemMercadoriaOrigem);

            if (ReprocessamentoReparoDeProdutoInsumos.IsEmpty())
            {
                LoadReprocessamentoReparoDeProdutoInsumos();
            }
            ReprocessamentoReparoDeProdutoInsumos.SetState(eState.Deleted);
            SaveLines(ReprocessamentoReparoDeProdutoInsumos);

            if (CorrecaoDeApontamento.IsEmpty())
            {
                LoadCorrecaoDeApontamento();
            }
            CorrecaoDeApontamento.SetState(eState.Deleted);
            SaveLines(CorrecaoDeApontamento);

            if (CorrecaoDeApontamentoEstoqueEscriturados.IsEmpty())
            {
                LoadCorrecaoDeApontamentoEstoqueEscriturados();
            }
            CorrecaoDeApontamentoEstoqueEscriturados.SetState(eState.Deleted);
            SaveLines(CorrecaoDeApontamentoEstoqueEscriturados);


            // The K290 and K300 lists follow the same load, mark and save steps; their loaders are
            // defined below the handler.
            if (BlocoK290ProdConjOrdensDeProducao.IsEmpty())
            {
                LoadBlocoK290ProdConjOrdensDeProducao();
            }
            BlocoK290ProdConjOrdensDeProducao.SetState(eState.Deleted);
            SaveLines(BlocoK290ProdConjOrdensDeProducao);

            if (BlocoK300ProducaoConjuntaPorTerceirosList.IsEmpty())
            {
                LoadBlocoK300ProducaoConjuntaPorTerceiros();
            }
            BlocoK300ProducaoConjuntaPorTerceirosList.SetState(eState.Deleted);
            SaveLines(BlocoK300ProducaoConjuntaPorTerceirosList);
        }

        /// <summary>
        /// Fetches K300 records by BlocoPeriodoId and marks each Unchanged, so the list is in the
        /// same state as the other loaded lists before the remove handler marks it Deleted.
        /// </summary>
        public void LoadBlocoK300ProducaoConjuntaPorTerceiros()
        {
            BlocoK300ProducaoConjuntaPorTerceirosList = DBGaldeZa.GetAll<BlocoK300ProducaoConjuntaPorTerceiros>(new KeyValuePair<string, object>(BlocoK300ProducaoConjuntaPorTerceiros.FieldsName.BlocoPeriodoId, Id));
            BlocoK300ProducaoConjuntaPorTerceirosList.ForEach(c => c.StateRecord = eState.Unchanged);
        }

        /// <summary>
        /// Fetches K290 records by BlocoPeriodoId and marks each Unchanged.
        /// </summary>
        public void LoadBlocoK290ProdConjOrdensDeProducao()
        {
            BlocoK290ProdConjOrdensDeProducao = DBGaldeZa.GetAll<BlocoK290ProdConjOrdemDeProducao>(new KeyValuePair<string, object>(BlocoK290ProdConjOrdemDeProducao.FieldsName.BlocoPeriodoId, Id));
            BlocoK290ProdConjOrdensDeProducao.ForEach(x => x.StateRecord = eState.Unchanged);
        }

        /// <summary>
        /// Calls this() first so the lists exist and the event handlers are attached before CopyBy
        /// copies the given instance.
        /// </summary>
        public BlocoKPeriodo(BlocoKPeriodo pBlocoKPeriodo)
            : this()
        {
            CopyBy(pBlocoKPeriodo);
        }
        /// <summary>
        /// Id is the key that every child list is stamped with and queried by, so it must be set
        /// before saving children or calling a Load method.
        /// </summary>
        public int Id { get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }
        public int EntidadeId { get { return m_EntidadeId.GetInt32(); } set { m_EntidadeId.Value = value; } }
        public DateTime DataInicio { get { return m_DataInicio.GetDateTime(); } set { m_DataInicio.Value = value; } }
        public DateTime DataFim { get { return m_DataFim.GetDateTime(); } set { m_DataFim.Value = value; } }
        public int StatusPeriodo { get { return m_StatusPeriodo.GetInt32(); } set { m_StatusPeriodo.Value = value; } }
        /// <summary>
        /// Shares storage with StatusPeriodo. For example, setting StatusPeriodo to 2 makes
        /// StatusEnum read (StatusPeriodoEnum)2, and setting StatusEnum writes its integer value
        /// back.
        /// </summary>
        public Apuracao.StatusPeriodoEnum StatusEnum { get { return (Apuracao.StatusPeriodoEnum)m_StatusPeriodo.GetInt32(); } set { m_StatusPeriodo.Value = (int)value; } }
        public bool SomenteEstoque { get { return m_SomenteEstoque.GetBool(); } set { m_SomenteEstoque.Value = value; } }

        /// <summary>
        /// The child lists have public setters. Assigning null makes the save and remove handlers
        /// throw, because they dereference every list.
        /// </summary>
        public List<BlocoKEstoqueEscriturado> EstoquesEscriturados { get; set; }
        
        public List<BlocoKOutrasMovimentacoes> OutrasMovimentacoes { get; set; }

        public List<BlocoKItensProduzidos> ItensProduzidos { get; set; }

        public List<BlocoKIndTerItensProduzidos> IndTerItensProduzidos { get; set; }

        public List<BlocoKDesmontagemMercadoriaOrigem> DesmontagemMercadoriaOrigem { get; set; }

        public List<BlocoKReprocessamentoReparoDeProdutoInsumo> ReprocessamentoReparoDeProdutoInsumos { get; set; }

        public List<BlocoKCorrecaoDeApontamentoK270> CorrecaoDeApontamento { get; set; }

        public List<BlocoKCorrecaoDeApontamentoEstoqueEscriturado> CorrecaoDeApontamentoEstoqueEscriturados { get; set; }

        /// <summary>
        /// The K290 and K300 lists are saved last in both handlers and are matched by
        /// BlocoPeriodoId.
        /// </summary>
        public List<BlocoK290ProdConjOrdemDeProducao> BlocoK290ProdConjOrdensDeProducao { get; set; }

        public List<BlocoK300ProducaoConjuntaPorTerceiros> BlocoK300ProducaoConjuntaPorTerceirosList { get; set; }
    }
}
