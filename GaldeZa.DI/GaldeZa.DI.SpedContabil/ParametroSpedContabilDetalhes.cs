/*
 * Maps one row of the ParametroSpedContabilDetalhes table, the detail row that belongs to a
 * ParametroSpedContabil through ParametroSpedContabilID. Before every add or update, it stores the
 * attached RTF file through ArchiveService and records the returned archive id and the file name
 * on the row. It then refuses the save if another detail already points at the same parent. The
 * parent class loads these rows through GetByParametroSpedContabilID and saves them according to
 * their state.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI.Archives;

namespace GaldeZa.DI.SpedContabil
{
    public class ParametroSpedContabilDetalhes : TableAdapter
    {
        readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// This is the foreign key to the parent parameter. The parent overwrites it before each
        /// add, update or remove it performs on this row.
        /// </summary>
        readonly TableAdapterField m_ParametroSpedContabilID = new TableAdapterField(FieldsName.ParametroSpedContabilID, FieldsDescription.ParametroSpedContabilID, DbType.Int32);
        readonly TableAdapterField m_NumeroOrdem = new TableAdapterField(FieldsName.NumeroOrdem, null, DbType.Int32);
        readonly TableAdapterField m_NaturezaLivro = new TableAdapterField(FieldsName.NaturezaLivro, null, 80);
        readonly TableAdapterField m_DataArquivamento = new TableAdapterField(FieldsName.DataArquivamento, null, DbType.DateTime);
        readonly TableAdapterField m_DataArqConversao = new TableAdapterField(FieldsName.DataArqConversao, null, DbType.DateTime);
        readonly TableAdapterField m_DataEncerramento = new TableAdapterField(FieldsName.DataEncerramento, null, DbType.DateTime);
        readonly TableAdapterField m_Rtf = new TableAdapterField(FieldsName.Rtf, null, 200);
        readonly TableAdapterField m_ArquivoRftId = new TableAdapterField(FieldsName.ArquivoRftId, FieldsDescription.ArquivoRftId, DbType.Int32);

        public struct Definition
        {
            public static readonly string TableName = "ParametroSpedContabilDetalhes";
        }

        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string ParametroSpedContabilID = "ParametroSpedContabilID";
            public static readonly string NumeroOrdem = "NumeroOrdem";
            public static readonly string NaturezaLivro = "NaturezaLivro";
            public static readonly string DataArquivamento = "DataArquivamento";
            public static readonly string DataArqConversao = "DataArqConversao";
            public static readonly string DataEncerramento = "DataEncerramento";
            public static readonly string Rtf = "Rtf";
            public static readonly string ArquivoRftId = "ArquivoRftId";
        }

        public struct FieldsDescription
        {
            public static readonly string ID = "Código";
            public static readonly string ParametroSpedContabilID = "Param. Contabil ID";
            public static readonly string NumeroOrdem = "Ordem";
            public static readonly string NaturezaLivro = "Nat. Livro";
            public static readonly string DataArquivamento = "Data Arq.";
            public static readonly string DataArqConversao = "Data Arq. Conversão";
            public static readonly string DataEncerramento = "DataEncerramento";
            public static readonly string ArquivoRftId = "Arquivo RTF";
        }

        public ParametroSpedContabilDetalhes() : base(Definition.TableName)
        {
            // Add and update share one handler, so the file save and the duplicate check run on
            // both paths.
            OnBeforeAdd += ParametroSpedContabilDetalhes_OnBeforeSave;
            OnBeforeUpdate += ParametroSpedContabilDetalhes_OnBeforeSave;
        }

        private void ParametroSpedContabilDetalhes_OnBeforeSave(object sender, TableAdapterEventArgs e)
        {
            // The archive service gets the current file name and the id already on the row, and
            // its return value becomes the stored id. The file step runs before validation, so it
            // has already happened when a duplicate is rejected.
            ArquivoRftId = ArchiveService.Save(ArquivoRtfFileName, ArquivoRftId);
            // Rtf is overwritten on every save with whatever ArquivoRtfFileName holds at that
            // moment, which is null if it was never set.
            Rtf = ArquivoRtfFileName;

            ValidateDetalhe();
        }

        private void ValidateDetalhe()
        {
            // Reads every stored detail for the same parent, including this row itself when it
            // already exists.
            var spedContabilDetalhess = DBTaxOne.GetAll<ParametroSpedContabilDetalhes>(
                new KeyValuePair<string, object>(FieldsName.ParametroSpedContabilID, ParametroSpedContabilID));

            // This row is excluded by ID, so any other row for the parent makes the save throw,
            // and each parent can hold at most one detail. Example: updating row 5 when only row 5
            // exists passes. Adding a new row while row 5 exists throws, since the new row's ID is
            // not 5.
            if (spedContabilDetalhess.Exists(c => c.ID != ID && c.ParametroSpedContabilID == ParametroSpedContabilID))
                throw new Exception("Não pode haver detalhes duplicados para o mesmo parâmetro.");
        }

        public ParametroSpedContabilDetalhes(ParametroSpedContabilDetalhes pParametroSpedContabilDetalhes)
            : this()
        {
            CopyBy(pParametroSpedContabilDetalhes);
        }

        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public int ParametroSpedContabilID
        {
            get { return m_ParametroSpedContabilID.GetInt32(); }
            set { m_ParametroSpedContabilID.Value = value; }
        }

        public string NumeroOrdem
        {
            get { return m_NumeroOrdem.GetString(); }
            set { m_NumeroOrdem.Value = value; }
        }

        public string NaturezaLivro
        {
            get { return m_NaturezaLivro.GetString(); }
            set { m_NaturezaLivro.Value = value; }
        }

        public DateTime DataArquivamento
        {
            get { return m_DataArquivamento.GetDateTime(); }
            set { m_DataArquivamento.Value = value; }
        }

        public DateTime? DataArqConversao
        {
            get { return m_DataArqConversao.GetDateTime(); }
            set { m_DataArqConversao.Value = value; }
        }

        public DateTime DataEncerramento
        {
            get { return m_DataEncerramento.GetDateTime(); }
            set { m_DataEncerramento.Value = value; }
        }

        public string Rtf
        {
            get { return m_Rtf.GetString(); }
            set { m_Rtf.Value = value; }
        }

        public int ArquivoRftId
        {
            get { return m_ArquivoRftId.GetInt32(); }
            set { m_ArquivoRftId.Value = value; }
        }

        /// <summary>
        /// This is not a column and lives only in memory. It has to be set before each save, or the
        /// archive call and Rtf receive null.
        /// </summary>
        public string ArquivoRtfFileName { get; set; }

        public bool GetByKey(int pID)
        {
            // The key is assigned first so the inherited GetByKey loads the row for it.
            this.ID = pID;
            return GetByKey();
        }

        public List<ParametroSpedContabilDetalhes> GetAll()
        {
            return FillCollection<ParametroSpedContabilDetalhes>(GetData().Rows);
        }
        public List<ParametroSpedContabilDetalhes> GetByParametroSpedContabilID(int pID)
        {
            // Filters only on the parent column, so it returns every detail stored for that
            // parameter.
            TableQuery query = new TableQuery(this);
            query.Where.Add(new QueryParam(m_ParametroSpedContabilID, pID));
            return FillCollection<ParametroSpedContabilDetalhes>(query);
        }

    }
}
