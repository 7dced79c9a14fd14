/*
 * Maps HistoricoEnvioArquivoBACENModelo, a table shape that puts the sending columns of
 * EnvioArquivoBACEN (type, protocol, file, hash, status) beside the history columns of
 * HistoricoArquivoBACEN (message, sent and returned files, creation date), matched on
 * EnvioArquivoBACENId. It declares no Id column of its own. Create is overridden to do nothing, so
 * this adapter never builds its table through that call.
 */
using System;
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.COSIF.Dominio.ComunicacaoBACEN
{
    public class HistoricoEnvioArquivoBACENModelo : TableAdapter
    {
        /// <summary>
        /// The only link column; unlike EnvioArquivoBACEN and HistoricoArquivoBACEN, no Id field is
        /// declared.
        /// </summary>
        private TableAdapterField _EnvioArquivoBACENId = new TableAdapterField(FieldsName.EnvioArquivoBACENId, FieldsDescription.EnvioArquivoBACENId, DbType.Int32);
        private TableAdapterField _TipoRegistro = new TableAdapterField(FieldsName.TipoRegistro, FieldsDescription.TipoRegistro, DbType.Int32);
        private TableAdapterField _Protocolo = new TableAdapterField(FieldsName.Protocolo, FieldsDescription.Protocolo, 100);
        private TableAdapterField _ProtocoloValido = new TableAdapterField(FieldsName.ProtocoloValido, FieldsDescription.ProtocoloValido, DbType.Boolean);
        private TableAdapterField _Arquivo = new TableAdapterField(FieldsName.Arquivo, FieldsDescription.Arquivo, DbType.Binary);
        private TableAdapterField _HashArquivo = new TableAdapterField(FieldsName.HashArquivo, FieldsDescription.HashArquivo, 500);
        private TableAdapterField _StatusId = new TableAdapterField(FieldsName.StatusId, FieldsDescription.StatusId, DbType.Int32);
        /// <summary>
        /// Declared with 1000 where HistoricoArquivoBACEN declares 200 for Mensagem.
        /// </summary>
        private TableAdapterField _Mensagem = new TableAdapterField(FieldsName.Mensagem, FieldsDescription.Mensagem, 1000);
        private TableAdapterField _ArquivoEnvio = new TableAdapterField(FieldsName.ArquivoEnvio, FieldsDescription.ArquivoEnvio, DbType.Binary);
        private TableAdapterField _ArquivoRetorno = new TableAdapterField(FieldsName.ArquivoRetorno, FieldsDescription.ArquivoRetorno, DbType.Binary);
        private TableAdapterField _DataCriacao = new TableAdapterField(FieldsName.DataCriacao, FieldsDescription.DataCriacao, DbType.Binary);

        public struct Definition
        {
            public static readonly string TableName = "HistoricoEnvioArquivoBACENModelo";
        }

        public struct FieldsName
        {
            public static readonly string EnvioArquivoBACENId = "EnvioArquivoBACENId";
            public static readonly string TipoRegistro = "TipoRegistro";
            public static readonly string Protocolo = "Protocolo";
            public static readonly string ProtocoloValido = "ProtocoloValido";
            public static readonly string Arquivo = "Arquivo";
            public static readonly string HashArquivo = "HashArquivo";
            public static readonly string StatusId = "StatusId";
            public static readonly string Mensagem = "Mensagem";
            public static readonly string ArquivoEnvio = "ArquivoEnvio";
            public static readonly string ArquivoRetorno = "ArquivoRetorno";
            public static readonly string DataCriacao = "DataCriacao";
        }

        public struct FieldsDescription
        {
            public static readonly string EnvioArquivoBACENId = "Nº Envio Arquivo";
            public static readonly string TipoRegistro = "Tipo Registro";
            public static readonly string Protocolo = "Protocolo";
            public static readonly string ProtocoloValido = "Protocolo Válido";
            public static readonly string Arquivo = "Arquivo";
            public static readonly string HashArquivo = "Hash Arquivo";
            public static readonly string StatusId = "Status";
            public static readonly string Mensagem = "Mensagem";
            public static readonly string ArquivoEnvio = "Arquivo Envio";
            public static readonly string ArquivoRetorno = "Arquivo Retorno";
            public static readonly string DataCriacao = "Data Criação";
        }

        /// <summary>
        /// Passes the table name like the other adapters, but attaches no event handlers and loads
        /// no child rows.
        /// </summary>
        public HistoricoEnvioArquivoBACENModelo() : base(Definition.TableName, false) { }

        /// <summary>
        /// Empty override: calling Create on this adapter does nothing, whatever the base
        /// TableAdapter would do.
        /// </summary>
        public override void Create()
        {
        
        }

        /// <summary>
        /// TipoRegistro, Protocolo, ProtocoloValido, Arquivo, HashArquivo and StatusId repeat the
        /// EnvioArquivoBACEN columns of the same names; StatusId is a single column here, so
        /// nothing in this class tells whether it holds the send's status or the history entry's.
        /// </summary>
        public int TipoRegistro
        {
            get { return _TipoRegistro.GetInt32(); }
            set { _TipoRegistro.Value = value; }
        }

        /// <summary>
        /// Links each row back to EnvioArquivoBACEN.Id.
        /// </summary>
        public int EnvioArquivoBACENId
        {
            get { return _EnvioArquivoBACENId.GetInt32(); }
            set { _EnvioArquivoBACENId.Value = value; }
        }

        public string Protocolo
        {
            get { return _Protocolo.GetString(); }
            set { _Protocolo.Value = value; }
        }

        public bool ProtocoloValido
        {
            get { return _ProtocoloValido.GetBool(); }
            set { _ProtocoloValido.Value = value; }
        }

        public int StatusId
        {
            get { return _StatusId.GetInt32(); }
            set { _StatusId.Value = value; }
        }

        /// <summary>
        /// Like the other byte array getters, returns a fresh empty array rather than null.
        /// </summary>
        public byte[] Arquivo
        {
            get { return _Arquivo.Value as byte[] ?? new byte[0]; }
            set { _Arquivo.Value = value; }
        }

        public string HashArquivo
        {
            get { return _HashArquivo.GetString(); }
            set { _HashArquivo.Value = value; }
        }

        public string Mensagem
        {
            get { return _Mensagem.GetString(); }
            set { _Mensagem.Value = value; }
        }

        /// <summary>
        /// ArquivoEnvio and ArquivoRetorno follow the same null-to-empty rule as Arquivo.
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
