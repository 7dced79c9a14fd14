/*
 * Maps a database table of batch records to typed properties and fills in bookkeeping values when
 * a record is added. Each property reads or writes one TableAdapterField, and StatusId and
 * StatusEnum share the same field. Adding a record runs two handlers in order: before the insert,
 * the create date and status are set; after it, a file name is built from the Id and create date
 * and saved with a second Update. GetByEntity and FillLines both query the same table and turn the
 * returned rows into new LoteNfts objects.
 */
using System;
using System.Collections.Generic;
using Obberel.DI;
using GaldeZa.DI.NFTS.ObjectTypes;

namespace GaldeZa.DI.NFTS
{
    public class LoteNfts : TableAdapter
    {
        #region TableDefinition
        /// <summary>
        /// Holds the table name that the constructor passes to the TableAdapter base class.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "LoteNfts";
        }
        /// <summary>
        /// Column names; each constant is the first argument of its TableAdapterField below, so
        /// changing a value here changes the column that property maps to.
        /// </summary>
        public struct FieldsName
        {
            #region Fields Name
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string Name = "Name";
            public static readonly string CreateDate = "CreateDate";
            public static readonly string ProcessDate = "ProcessDate";
            public static readonly string StatusId = "StatusId";
            public static readonly string NumeroNFTS = "NumeroNFTS";
            public static readonly string DataEmissaoNFTS = "DataEmissaoNFTS";
            #endregion
        }
        /// <summary>
        /// Label text paired with each column name as the second argument of its TableAdapterField.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string Name = "Nome do Arquivo";
            public static readonly string CreateDate = "Data de Criação do Lote";
            public static readonly string ProcessDate = "Data do Processamento do Lote";
            public static readonly string StatusId = "Status";
            public static readonly string NumeroNFTS = "Nº NFTS";
            public static readonly string DataEmissaoNFTS = "Data Emissão NFTS";
        } 
        #endregion

        #region Fields
        //primary key e unique
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private TableAdapterField m_Name = new TableAdapterField(FieldsName.Name, FieldsDescription.Name, 50);
        /// <summary>
        /// CreateDate, ProcessDate and DataEmissaoNFTS are declared as DbType.Date, which carries
        /// no time of day, unlike the DateTime columns of RegistroNfts.
        /// </summary>
        private TableAdapterField m_CreateDate = new TableAdapterField(FieldsName.CreateDate, FieldsDescription.CreateDate, System.Data.DbType.Date);
        private TableAdapterField m_ProcessDate = new TableAdapterField(FieldsName.ProcessDate, FieldsDescription.ProcessDate, System.Data.DbType.Date);
        private TableAdapterField m_StatusId = new TableAdapterField(FieldsName.StatusId, FieldsDescription.StatusId, System.Data.DbType.Int32);
        private TableAdapterField m_NumeroNFTS = new TableAdapterField(FieldsName.NumeroNFTS, FieldsDescription.NumeroNFTS, System.Data.DbType.Int32);
        private TableAdapterField m_DataEmissaoNFTS = new TableAdapterField(FieldsName.DataEmissaoNFTS, FieldsDescription.DataEmissaoNFTS, System.Data.DbType.Date);
        #endregion

        #region Contrutores
        /// <summary>
        /// Starts Lines as an empty list so it can be enumerated before FillLines runs, and hooks
        /// the two add handlers that fill CreateDate, status and Name.
        /// </summary>
        public LoteNfts() : base(Definition.TableName, false)
        {
            this.Lines = new List<LoteNfts>();
            this.OnBeforeAdd += new TableAdapterEventHandler(Lote_OnBeforeAdd);
            this.OnAfterAdd += new TableAdapterEventHandler(Lote_OnAfterAdd);
        }

        /// <summary>
        /// Runs before the record is added, so every new record is stored with today's date (time
        /// of day cleared by DateTime.Today) and the Process status, overwriting whatever the
        /// caller set.
        /// </summary>
        private void Lote_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            this.CreateDate = DateTime.Today;
            this.StatusEnum = StatusLoteDocEnum.Process;
        }

        /// <summary>
        /// Runs after the add, once the record has been written, and builds Name from the Id as it
        /// stands then and from the CreateDate set in the before-add handler.
        /// </summary>
        private void Lote_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // For Id 42 this gives "NTFS_42_" followed by the create date as two-digit day,
            // two-digit month and four-digit year joined by underscores, then ".txt".
            this.Name = "NTFS_" + this.Id.ToString() + "_" + this.CreateDate.ToString("dd_MM_yyyy") + ".txt";
            // The name is assigned after the add has completed, so this second write is what
            // stores it; without it the row keeps the name it was added with.
            base.Update();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the copy gets its own Lines list and
        /// add handlers before CopyBy takes values from pLote.
        /// </summary>
        public LoteNfts(LoteNfts pLote) : this()
        {
            this.CopyBy<LoteNfts>(pLote);
        }

        #endregion

        #region Properties
        public int Id
        {
            get { return this.m_Id.GetInt32(); }
            set { this.m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return this.m_Entidade.GetInt32(); }
            set { this.m_Entidade.Value = value; }
        }

        public string Name
        {
            get { return this.m_Name.GetString(); }
            set { this.m_Name.Value = value; }
        }

        public DateTime CreateDate
        {
            get { return this.m_CreateDate.GetDateTime(); }
            set { this.m_CreateDate.Value = value; }
        }

        public DateTime ProcessDate
        {
            get { return this.m_ProcessDate.GetDateTime(); }
            set { this.m_ProcessDate.Value = value; }
        }

        public int StatusId
        {
            get { return this.m_StatusId.GetInt32(); }
            set { m_StatusId.Value = value; }
        }

        /// <summary>
        /// Shares m_StatusId with StatusId, so setting either changes both; an integer with no
        /// matching member still casts to the enum without error.
        /// </summary>
        public StatusLoteDocEnum StatusEnum
        {
            get { return (StatusLoteDocEnum)this.m_StatusId.GetInt32(); }
            set { this.m_StatusId.Value = (int)value; }
        }

        public int NumeroNFTS
        {
            get { return this.m_NumeroNFTS.GetInt32(); }
            set { this.m_NumeroNFTS.Value = value; }
        }

        public DateTime DataEmissaoNFTS
        {
            get { return this.m_DataEmissaoNFTS.GetDateTime(); }
            set { this.m_DataEmissaoNFTS.Value = value; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Builds a query on this table with a single equality filter on EntidadeId and turns each
        /// returned row into a new LoteNfts; the list is returned and Lines is left unchanged.
        /// </summary>
        public List<LoteNfts> GetByEntity(int pEntity)
        {
            TableQuery pQuery = new TableQuery(this, false);
            pQuery.Where.Add(new QueryParam(this.m_Entidade, pEntity));
            return this.FillCollection<LoteNfts>(this.GetData(pQuery).Rows);
        }
        #endregion

        #region Line
        /// <summary>
        /// Replaced as a whole by FillLines rather than added to.
        /// </summary>
        public List<LoteNfts> Lines { get; set; }
        
        /// <summary>
        /// Adds no Where condition, so every row of the table is loaded, and the new list replaces
        /// whatever Lines held.
        /// </summary>
        public void FillLines()
        {
            TableQuery pQuery = new TableQuery(this, false);
            this.Lines = this.FillCollection<LoteNfts>(this.GetData(pQuery).Rows);
        }
        #endregion
    }
}
