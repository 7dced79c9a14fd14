/*
 * Maps one row of the HistoricoArquivoBACEN table, tied to its parent through EnvioArquivoBACENId.
 * Each property reads or writes one TableAdapterField named by FieldsName and labelled by
 * FieldsDescription. EnvioArquivoBACEN loads these rows by its Id, stamps that Id on them before
 * saving and removes them along with itself.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.COSIF.Dominio.ComunicacaoBACEN
{
    public class HistoricoArquivoBACEN : TableAdapter
    {
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// EnvioArquivoBACEN overwrites this right before saving its Historico list, so a value set
        /// earlier does not survive an add or update of the parent.
        /// </summary>
        private TableAdapterField _EnvioArquivoBACENId = new TableAdapterField(FieldsName.EnvioArquivoBACENId, FieldsDescription.EnvioArquivoBACENId, DbType.Int32);
        private TableAdapterField _StatusId = new TableAdapterField(FieldsName.StatusId, FieldsDescription.StatusId, DbType.Int32);
        /// <summary>
        /// Declared with 200 here, while HistoricoEnvioArquivoBACENModelo declares 1000 for a
        /// column of the same name.
        /// </summary>
        private TableAdapterField _Mensagem = new TableAdapterField(FieldsName.Mensagem, FieldsDescription.Mensagem, 200);
        private TableAdapterField _ArquivoEnvio = new TableAdapterField(FieldsName.ArquivoEnvio, FieldsDescription.ArquivoEnvio, DbType.Binary);
        private TableAdapterField _ArquivoRetorno = new TableAdapterField(FieldsName.ArquivoRetorno, FieldsDescription.ArquivoRetorno, DbType.Binary);
        private TableAdapterField _DataCriacao = new TableAdapterField(FieldsName.DataCriacao, FieldsDescription.DataCriacao, DbType.DateTime);

        /// <summary>
        /// Define os nomes das tabelas.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "HistoricoArquivoBACEN";
        }

        /// <summary>
        /// Define os campos das tabelas.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EnvioArquivoBACENId = "EnvioArquivoBACENId";
            public static readonly string StatusId = "StatusId";
            public static readonly string Mensagem = "Mensagem";
            public static readonly string ArquivoEnvio = "ArquivoEnvio";
            public static readonly string ArquivoRetorno = "ArquivoRetorno";
            public static readonly string DataCriacao = "DataCriacao";
        }

        /// <summary>
        /// Define as descrições das tabelas.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EnvioArquivoBACENId = "Nº Envio Arquivo BACEN";
            public static readonly string StatusId = "Status";
            public static readonly string Mensagem = "Mensagem";
            public static readonly string ArquivoEnvio = "Arquivo Envio";
            public static readonly string ArquivoRetorno = "Arquivo Retorno";
            public static readonly string DataCriacao = "Data Criação";
        }

        /// <summary>
        /// Unlike EnvioArquivoBACEN, this constructor attaches no event handlers.
        /// </summary>
        public HistoricoArquivoBACEN() : base(Definition.TableName, false) { }

        /// <summary>
        /// Builds a copy through CopyBy and does not pass Definition.TableName to the base
        /// constructor as the other one does.
        /// </summary>
        public HistoricoArquivoBACEN(HistoricoArquivoBACEN historicoArquivoBACEN)
        {
            CopyBy(historicoArquivoBACEN);
        }

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public int EnvioArquivoBACENId
        {
            get { return _EnvioArquivoBACENId.GetInt32(); }
            set { _EnvioArquivoBACENId.Value = value; }
        }

        public int StatusId
        {
            get { return _StatusId.GetInt32(); }
            set { _StatusId.Value = value; }
        }

        public string Mensagem
        {
            get { return _Mensagem.GetString(); }
            set { _Mensagem.Value = value; }
        }

        /// <summary>
        /// Both byte array getters return a fresh empty array instead of null when nothing binary
        /// is stored.
        /// </summary>
        public byte[] ArquivoEnvio
        {
            get { return _ArquivoEnvio.Value as byte[] ?? new byte[0]; }
            set { _ArquivoEnvio.Value = value; }
        }

        public byte[] ArquivoRetorno
        {
            get { return _ArquivoRetorno.Value as byte[] ?? new byte[0]; }
            set { _ArquivoRetorno.Value = value; }
        }

        public DateTime DataCriacao
        {
            get { return _DataCriacao.GetDateTime(); }
            set { _DataCriacao.Value = value; }
        }
    }
}
