/*
 * Maps the export declaration header table to a TableAdapter and keeps its child item rows in step
 * with it. The constructor hooks four lifecycle events. After a select, the items whose
 * DeclaracaoExportacaoId equals the header Id are loaded into Itens. After an add or update, every
 * item in Itens is stamped with the header Id and handed to SaveLines. Before a remove, the items
 * are read back from the table and each one is removed. Field objects hold the column values, and
 * the properties read and write them.
 */
#region ImportsGlobals

using Obberel.Core;
using Obberel.DI;
using Obberel.DI.B1.Documents;
using System;
using System.Collections.Generic;
using System.Data;
using TaxOne.Ecf.UI;

#endregion

namespace GaldeZa.DI.DeclaracaoExportacoes
{
    public class DeclaracaoExportacao : TableAdapter
    {
        #region Constructors

        /// <summary>
        /// Itens is created empty here, so the add and update handlers can run on a header that was
        /// never selected; with an empty list their stamping loop does nothing.
        /// </summary>
        public DeclaracaoExportacao() : base(Definition.TableName, false)
        {
            this.Itens = new List<DeclaracaoExportacaoItens>();

            // Handlers are attached per instance, so every object built through either
            // constructor, including the copy constructor that chains here, carries its own
            // subscriptions.
            this.OnAfterSelect += DeclaracaoExportacao_OnAfterSelect;
            this.OnAfterAdd += DeclaracaoExportacao_OnAfterAdd;
            this.OnAfterUpdate += DeclaracaoExportacao_OnAfterUpdate;
            this.OnBeforeRemove += DeclaracaoExportacao_OnBeforeRemove;
        }

        /// <summary>
        /// Reloads the items from the table instead of using whatever Itens holds. This way the
        /// rows removed are exactly those stored under the current Id; items that were only added
        /// to the list in memory are dropped from it and not touched.
        /// </summary>
        private void DeclaracaoExportacao_OnBeforeRemove(object Sender, TableAdapterEventArgs e)
        {
            this.PreencherItens();

            Itens.ForEach(c =>
            {
                // Each item's Remove fires that item's own before-remove handler, which deletes
                // its key rows first. A header delete therefore goes keys, then items, then the
                // header itself.
                c.Remove();
            });
        }

        /// <summary>
        /// Restamps every item with the header Id before saving, so items added to Itens after the
        /// header was loaded become linked to it as well; SaveLines then receives the whole list.
        /// </summary>
        private void DeclaracaoExportacao_OnAfterUpdate(object Sender, TableAdapterEventArgs e)
        {
            Itens.ForEach(c =>
            {
                c.DeclaracaoExportacaoId = this.Id;
            });

            SaveLines<DeclaracaoExportacaoItens>(Itens);
        }

        /// <summary>
        /// Same steps as the update handler, but after an insert, so the Id read here is the
        /// header's once it has been added. For example, a header saved as Id 7 leaves each item
        /// with DeclaracaoExportacaoId 7, which is the value PreencherItens filters on later.
        /// </summary>
        private void DeclaracaoExportacao_OnAfterAdd(object Sender, TableAdapterEventArgs e)
        {
            Itens.ForEach(c =>
            {
                c.DeclaracaoExportacaoId = this.Id;
            });

            SaveLines<DeclaracaoExportacaoItens>(Itens);
        }

        private void DeclaracaoExportacao_OnAfterSelect(object Sender, TableAdapterEventArgs e)
        {
            this.PreencherItens();
        }

        /// <summary>
        /// Queries the item table for rows whose DeclaracaoExportacaoId equals this Id and replaces
        /// Itens with the result. Any reference to the old list taken before the call no longer
        /// reflects Itens afterwards.
        /// </summary>
        public void PreencherItens()
        {
            // This instance only supplies the table and column metadata the query is built on; it
            // is never saved.
            DeclaracaoExportacaoItens declaracaoExportacaoItens = DBTaxOne.CreateObject<DeclaracaoExportacaoItens>();

            TableQuery query = new TableQuery(declaracaoExportacaoItens, false);
            // If Id is 0, the filter looks for items with DeclaracaoExportacaoId 0.
            query.Where.Add(new QueryParam(declaracaoExportacaoItens.Collumns[DeclaracaoExportacaoItens.FieldsName.DeclaracaoExportacaoId], this.Id));

            this.Itens = FillCollection<DeclaracaoExportacaoItens>(query, null);
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the event handlers and the empty Itens
        /// exist before CopyBy fills the fields from the source.
        /// </summary>
        public DeclaracaoExportacao(DeclaracaoExportacao pDeclaracaoExportacao) : this()
        {
            CopyBy(pDeclaracaoExportacao);
        }
        #endregion

        #region Structure

        /// <summary>
        /// Table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DeclaracaoExportacao";
        }

        /// <summary>
        /// Column names given to the field objects below and used in queries against this table.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string NumeroDeclaracao = "NumeroDeclaracao";
            public static readonly string NumeroRegistro = "NumeroRegistro";
            public static readonly string NumeroConhecimento = "NumeroConhecimento";
            public static readonly string PaisDestino = "PaisDestino";
            public static readonly string UFDestino = "UFDesctino";
            public static readonly string DataDeclaracao = "DataDeclaracao";
            public static readonly string DataRegistro = "DataRegistro";
            public static readonly string DataConhecimento = "DataConhecimento";
            public static readonly string DataAverbacao = "DataAverbacao";
            public static readonly string Local = "Local";
            public static readonly string NaturezaId = "NaturezaId";
            public static readonly string TipoConhecimentoId = "TipoConhecimentoId";
            public static readonly string TipoDocumentoId = "TipoDocumentoId";
        }

        /// <summary>
        /// Captions paired with each column when its field object is built.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string NumeroDeclaracao = "Nº Declaração";
            public static readonly string NumeroRegistro = "Nº Registro";
            public static readonly string NumeroConhecimento = "Nº Conhecimento";
            public static readonly string PaisDestino = "País Destino";
            public static readonly string UFDestino = "UF Destino";
            public static readonly string DataDeclaracao = "Data Declaração";
            public static readonly string DataRegistro = "Data Registro";
            public static readonly string DataConhecimento = "Data Conhecimento";
            public static readonly string DataAverbacao = "Data Averbação";
            public static readonly string Local = "Local";
            public static readonly string NaturezaId = "Natureza";
            public static readonly string TipoConhecimentoId = "Tipo Conhecimento";
            public static readonly string TipoDocumentoId = "Tipo de Documento";
        }

        #endregion
        #region Fields
        /// <summary>
        /// Id is the only field built with a type, a size of 11, the value (object)0 and two flags;
        /// the other fields give either a DbType or just a number.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, (object)0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_NumeroDeclaracao = new TableAdapterField(FieldsName.NumeroDeclaracao, FieldsDescription.NumeroDeclaracao, 14);
        private readonly TableAdapterField m_NumeroRegistro = new TableAdapterField(FieldsName.NumeroRegistro, FieldsDescription.NumeroRegistro, 14);
        private readonly TableAdapterField m_NumeroConhecimento = new TableAdapterField(FieldsName.NumeroConhecimento, FieldsDescription.NumeroConhecimento, 18);
        private readonly TableAdapterField m_PaisDestino = new TableAdapterField(FieldsName.PaisDestino, FieldsDescription.PaisDestino, 3);
        private readonly TableAdapterField m_UFDestino = new TableAdapterField(FieldsName.UFDestino, FieldsDescription.UFDestino, 2);
        private readonly TableAdapterField m_DataDeclaracao = new TableAdapterField(FieldsName.DataDeclaracao, FieldsDescription.DataDeclaracao, DbType.DateTime);
        private readonly TableAdapterField m_DataRegistro = new TableAdapterField(FieldsName.DataRegistro, FieldsDescription.DataRegistro, DbType.DateTime);
        private readonly TableAdapterField m_DataConhecimento = new TableAdapterField(FieldsName.DataConhecimento, FieldsDescription.DataConhecimento, DbType.DateTime);
        private readonly TableAdapterField m_DataAverbacao = new TableAdapterField(FieldsName.DataAverbacao, FieldsDescription.DataAverbacao, DbType.DateTime);
        private readonly TableAdapterField m_Local = new TableAdapterField(FieldsName.Local, FieldsDescription.Local, 200);
        private readonly TableAdapterField m_NaturezaId = new TableAdapterField(FieldsName.NaturezaId, FieldsDescription.NaturezaId, DbType.Int32);
        private readonly TableAdapterField m_TipoConhecimento = new TableAdapterField(FieldsName.TipoConhecimentoId, FieldsDescription.TipoConhecimentoId, DbType.Int32);
        private readonly TableAdapterField m_TipoDocumentoId = new TableAdapterField(FieldsName.TipoDocumentoId, FieldsDescription.TipoDocumentoId, DbType.Int32);
        #endregion

        #region Properties
        /// <summary>
        /// Each property reads its field through the typed getter and stores into that field's
        /// Value.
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

        public string NumeroDeclaracao
        {
            get { return m_NumeroDeclaracao.GetString(); }
            set { m_NumeroDeclaracao.Value = value; }
        }

        public string NumeroRegistro
        {
            get { return m_NumeroRegistro.GetString(); }
            set { m_NumeroRegistro.Value = value; }
        }

        public string NumeroConhecimento
        {
            get { return m_NumeroConhecimento.GetString(); }
            set { m_NumeroConhecimento.Value = value; }
        }

        public string PaisDestino
        {
            get { return m_PaisDestino.GetString(); }
            set { m_PaisDestino.Value = value; }
        }

        public string UFDestino
        {
            get { return m_UFDestino.GetString(); }
            set { m_UFDestino.Value = value; }
        }

        public DateTime DataDeclaracao
        {
            get { return m_DataDeclaracao.GetDateTime(); }
            set { m_DataDeclaracao.Value = value; }
        }

        public DateTime DataRegistro
        {
            get { return m_DataRegistro.GetDateTime(); }
            set { m_DataRegistro.Value = value; }
        }

        public DateTime? DataAverbacao
        {
            get { return m_DataAverbacao.GetDateTime(); }
            set { m_DataAverbacao.Value = value; }
        }

        public DateTime DataConhecimento
        {
            get { return m_DataConhecimento.GetDateTime(); }
            set { m_DataConhecimento.Value = value; }
        }

        public string Local
        {
            get { return m_Local.GetString(); }
            set { m_Local.Value = value; }
        }

        public int NaturezaId
        {
            get { return m_NaturezaId.GetInt32(); }
            set { m_NaturezaId.Value = value; }
        }

        public int TipoConhecimentoId
        {
            get { return m_TipoConhecimento.GetInt32(); }
            set { m_TipoConhecimento.Value = value; }
        }

        public int TipoDocumentoId
        {
            get { return m_TipoDocumentoId.GetInt32(); }
            set { m_TipoDocumentoId.Value = value; }
        }

        /// <summary>
        /// Filled by PreencherItens and read by the add, update and remove handlers; assigning a
        /// new list changes what the next add or update writes.
        /// </summary>
        public List<DeclaracaoExportacaoItens> Itens { get; set; }

        public bool FillClass { get; set; }
        #endregion
    }
}
