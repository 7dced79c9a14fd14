/*
 * Maps one row of the BlocoK300ProducaoConjuntaPorTerceiros table, holding a period key and a
 * production date, and owns two child lists linked back through their BlocoK300Id column. After an
 * add or update, Salvar copies the current Id into every child and saves both lists. After a
 * remove, Remover reloads the children, marks each one for deletion and saves them, so deletion
 * goes through SaveLines rather than a per-row Remove call. The Load methods fill the lists from
 * storage when called.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    public class BlocoK300ProducaoConjuntaPorTerceiros : TableAdapter
    {
        #region Nome/Descricao dos Campos
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoPeriodoId = "BlocoPeriodoId";
            public static readonly string DataProducao = "DataProducao";
        }
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            /// <summary>
            /// BlocoPeriodoId and DataProducao get readable labels; Id keeps its column name.
            /// </summary>
            public static readonly string BlocoPeriodoId = "Id. Bloco Periodo";
            public static readonly string DataProducao = "Data da Produção";
        }
        #endregion

        public struct Definition
        {
            public static readonly string TableName = "BlocoK300ProducaoConjuntaPorTerceiros";
        }

        #region Campos

        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_BlocoPeriodoId = new TableAdapterField(FieldsName.BlocoPeriodoId, FieldsDescription.BlocoPeriodoId, DbType.Int32);
        private readonly TableAdapterField m_DataProducao = new TableAdapterField(FieldsName.DataProducao, FieldsDescription.DataProducao, DbType.DateTime);

        #endregion

        #region Construtor
        /// <summary>
        /// The lists start empty so Salvar never meets a null list on a record with no children.
        /// Handlers are attached for add, update and remove.
        /// </summary>
        public BlocoK300ProducaoConjuntaPorTerceiros() : base(Definition.TableName, false)
        {
            BlocoK301ItensProduzidos = new List<BlocoK301ItemProduzido>();
            BlocoK302InsumosConsumidos = new List<BlocoK302InsumoConsumido>();

            OnAfterAdd += Salvar;
            OnAfterUpdate += Salvar;
            OnAfterRemove += Remover;

        }

        #endregion

        #region Salvar/deletar
        /// <summary>
        /// Deletes children by state. Both lists are first replaced with the rows stored under the
        /// current Id, each row is set to eState.Delete, and SaveLines then processes both lists,
        /// K301 first. Children that were only in memory before the reload are no longer in the
        /// lists and are not touched.
        /// </summary>
        private void Remover(object sender, TableAdapterEventArgs e)
        {
            LoadBlocoK301ItensProduzidos();
            LoadBlocoK302InsumosConsumidos();

            BlocoK301ItensProduzidos.ForEach(c => { c.StateRecord = eState.Delete; });
            BlocoK302InsumosConsumidos.ForEach(c => { c.StateRecord = eState.Delete; });

            SaveLines(BlocoK301ItensProduzidos);
            SaveLines(BlocoK302InsumosConsumidos);

        }

        /// <summary>
        /// Replaces the consumed-inputs list with the stored K302 rows whose BlocoK300Id equals
        /// this Id. Earlier contents are discarded.
        /// </summary>
        public void LoadBlocoK302InsumosConsumidos()
        {
            BlocoK302InsumosConsumidos = DBTaxOne.GetAll<BlocoK302InsumoConsumido>(new KeyValuePair<string, object>(BlocoK302InsumoConsumido.FieldsName.BlocoK300Id, Id));
        }

        /// <summary>
        /// Same pattern for the produced items, filtered on the K301 BlocoK300Id column.
        /// </summary>
        public void LoadBlocoK301ItensProduzidos()
        {
            BlocoK301ItensProduzidos = DBTaxOne.GetAll<BlocoK301ItemProduzido>(new KeyValuePair<string, object>(BlocoK301ItemProduzido.FieldsName.BlocoK300Id, Id));
        }


        /// <summary>
        /// Stamps each child with the current Id before saving its list, K301 before K302, so the
        /// saved children are keyed to this row whatever BlocoK300Id they held before.
        /// </summary>
        private void Salvar(object sender, TableAdapterEventArgs e)
        {

            BlocoK301ItensProduzidos.ForEach(c => { c.BlocoK300Id = Id; });

            SaveLines(BlocoK301ItensProduzidos);

            BlocoK302InsumosConsumidos.ForEach(c => { c.BlocoK300Id = Id; });

            SaveLines(BlocoK302InsumosConsumidos);


        }



        /// <summary>
        /// Returns a new two-column map of Id and production date. BlocoPeriodoId is not listed.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            Dictionary<string, string> campos = new Dictionary<string, string>
            {
                { FieldsName.Id, FieldsDescription.Id },
                { FieldsName.DataProducao, FieldsDescription.DataProducao },

            };
            return campos;
        }
        #endregion

        #region Propriedades

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        public int BlocoPeriodoId
        {
            get { return m_BlocoPeriodoId.GetInt32(); }
            set { m_BlocoPeriodoId.Value = value; }
        }

        public DateTime DataProducao
        {
            get { return m_DataProducao.GetDateTime(); }
            set { m_DataProducao.Value = value; }
        }



        #endregion

        #region Lista
        /// <summary>
        /// These lists can be replaced. The handlers act on whichever list instances are assigned
        /// when they run.
        /// </summary>
        public List<BlocoK301ItemProduzido> BlocoK301ItensProduzidos { get; set; }
        public List<BlocoK302InsumoConsumido> BlocoK302InsumosConsumidos { get; set; }


        #endregion


    }
}
