/*
 * Represents a lot row of the LoteSiscoserv table and lists lots by entity and kind. Columns are
 * TableAdapterField members named by FieldsName and labelled by FieldsDescription, and properties
 * read them through typed getters and write their Value. The constructor hooks OnBeforeAdd, so a
 * lot is stamped with today's date and the New status before it is added. StatusId, TypeLote and
 * TypeFileLote each have an int property and an enum property over the same field, so setting
 * either one changes both. GetByEntity builds a TableQuery on this instance and returns the
 * matching rows as a List<LoteSiscoserv>.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SISCOSERV
{

    public class LoteSiscoserv : TableAdapter
    {

        #region Atributos

        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_Entidade = new(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private TableAdapterField m_Name = new(FieldsName.Name, FieldsDescription.Name, 50);
        /// <summary>
        /// CreateDate and ProcessDate use DbType.Date, while PedidoSiscoserv declares its date
        /// columns as DbType.DateTime.
        /// </summary>
        private TableAdapterField m_CreateDate = new(FieldsName.CreateDate, FieldsDescription.CreateDate, System.Data.DbType.Date);
        private TableAdapterField m_ProcessDate = new(FieldsName.ProcessDate, FieldsDescription.ProcessDate, System.Data.DbType.Date);
        private TableAdapterField m_StatusId = new(FieldsName.StatusId, FieldsDescription.StatusId, System.Data.DbType.Int32);
        private TableAdapterField m_TypeLote = new(FieldsName.TypeLote, FieldsDescription.TypeLote, System.Data.DbType.Int32);
        private TableAdapterField m_TypeFileLote = new(FieldsName.TypeFileLote, FieldsDescription.TypeFileLote, System.Data.DbType.Int32);

        #endregion

        #region Estruturas

        public struct Definition
        {
            public static readonly String TableName = "LoteSiscoserv";
        }
        public struct FieldsName
        {
            public static readonly String Id = "Id";
            public static readonly String EntidadeId = "EntidadeId";
            public static readonly String Name = "Name";
            public static readonly String CreateDate = "CreateDate";
            public static readonly String ProcessDate = "ProcessDate";
            public static readonly String StatusId = "StatusId";
            public static readonly String TypeLote = "TypeLote";
            public static readonly String TypeFileLote = "TypeFileLote";
        }
        public struct FieldsDescription
        {
            public static readonly String Id = "Nº";
            public static readonly String EntidadeId = "Entidade";
            public static readonly String Name = "Nome do Arquivo";
            public static readonly String CreateDate = "Data de Criação do Lote";
            public static readonly String ProcessDate = "Data do Processamento do Lote";
            public static readonly String StatusId = "StatusId";
            public static readonly String TypeLote = "Tipo de Lote";
            public static readonly String TypeFileLote = "Tipo do Arquivo de Lote";
        }
        #endregion

        #region Construtor

        /// <summary>
        /// Every instance attaches its own add handlers here, including one built by the copy
        /// constructor, which chains to this constructor.
        /// </summary>
        public LoteSiscoserv() : base(Definition.TableName)
        {
            OnBeforeAdd += Lote_OnBeforeAdd;
            OnAfterAdd += Lote_OnAfterAdd;
        }
        
        /// <summary>
        /// Overwrites whatever CreateDate and status the caller set, so a lot added through this
        /// instance starts with today's date at midnight (DateTime.Today has no time part) and
        /// StatusLoteEnum.New.
        /// </summary>
        private void Lote_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            this.CreateDate = DateTime.Today;
            this.StatusEnum = StatusLoteEnum.New;
        }
        
        private void Lote_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
        }

        public LoteSiscoserv(LoteSiscoserv pLote) : this()
        {
            CopyBy(pLote);
        }

        #endregion

        #region Propriedades

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_Entidade.GetInt32(); }
            set { m_Entidade.Value = value; }
        }

        public string Name
        {
            get { return m_Name.GetString(); }
            set { m_Name.Value = value; }
        }

        public DateTime CreateDate
        {
            get { return m_CreateDate.GetDateTime(); }
            set { m_CreateDate.Value = value; }
        }

        public DateTime ProcessDate
        {
            get { return m_ProcessDate.GetDateTime(); }
            set { m_ProcessDate.Value = value; }
        }

        public int StatusId
        {
            get { return m_StatusId.GetInt32(); }
            set { m_StatusId.Value = value; }
        }

        /// <summary>
        /// Shares m_StatusId with StatusId. The cast does not check the stored int, so a value with
        /// no StatusLoteEnum member comes back as an unnamed enum value rather than an error.
        /// </summary>
        public StatusLoteEnum StatusEnum
        {
            get { return (StatusLoteEnum)m_StatusId.GetInt32(); }
            set { m_StatusId.Value = (int)value; }
        }

        public int TypeLote
        {
            get { return m_TypeLote.GetInt32(); }
            set { m_TypeLote.Value = value; }
        }

        /// <summary>
        /// Reads and writes the same field as TypeLote, so the int view and the enum view stay in
        /// step.
        /// </summary>
        public RegTypeLoteEnum RegTypeLoteEnum
        {
            get { return (RegTypeLoteEnum)m_TypeLote.GetInt32(); }
            set { m_TypeLote.Value = (int)value; }
        }

        public int TypeFileLote
        {
            get { return m_TypeFileLote.GetInt32(); }
            set { m_TypeFileLote.Value = value; }
        }
        public TypeFileLoteEnum TypeFileLoteEnum
        {
            get { return (TypeFileLoteEnum)m_TypeFileLote.GetInt32(); }
            set { m_TypeFileLote.Value = (int)value; }
        }


        #endregion
        /// <summary>
        /// Filters on the entity column and on TypeLote, and pvenda picks the lot kind:
        /// GetByEntity(5, true) asks for lots of entity 5 stored as RegTypeLoteEnum.Venda, and
        /// GetByEntity(5, false) asks for those stored as RegTypeLoteEnum.Aquisicao. The query is
        /// built against this instance's own fields, and the rows from GetData are filled into the
        /// returned list.
        /// </summary>
        public List<LoteSiscoserv> GetByEntity(int pEntity, bool pvenda)
        {
            TableQuery lQuery = new(this);

            lQuery.Where.Add(new QueryParam(this.m_Entidade, pEntity));
            lQuery.Where.Add(new QueryParam(this.m_TypeLote, pvenda ? RegTypeLoteEnum.Venda.To<int>() : RegTypeLoteEnum.Aquisicao.To<int>()));
            return this.FillCollection<LoteSiscoserv>(this.GetData(lQuery).Rows);
        }

    }
}
