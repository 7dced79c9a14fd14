/*
 * Maps a row of the EnvioArquivoBACEN table and keeps its HistoricoArquivoBACEN rows in step with
 * it. Each property reads or writes one TableAdapterField, named by FieldsName and labelled by
 * FieldsDescription. The parameterless constructor hooks table events: after an add or update the
 * history rows get this row's Id and are saved, after a remove each is removed, and after a select
 * they are reloaded from the database.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.COSIF.Dominio.ComunicacaoBACEN
{
    public class EnvioArquivoBACEN : TableAdapter
    {
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _CosifApuracaoId = new TableAdapterField(FieldsName.CosifApuracaoId, FieldsDescription.CosifApuracaoId, DbType.Int32);
        private TableAdapterField _TipoRegistro = new TableAdapterField(FieldsName.TipoRegistro, FieldsDescription.TipoRegistro, DbType.Int32);
        private TableAdapterField _Protocolo = new TableAdapterField(FieldsName.Protocolo, FieldsDescription.Protocolo, 100);
        private TableAdapterField _ProtocoloValido = new TableAdapterField(FieldsName.ProtocoloValido, FieldsDescription.ProtocoloValido, DbType.Boolean);
        private TableAdapterField _StatusId = new TableAdapterField(FieldsName.StatusId, FieldsDescription.StatusId, DbType.Int32);
        private TableAdapterField _Arquivo = new TableAdapterField(FieldsName.Arquivo, FieldsDescription.Arquivo, DbType.Binary);
        private TableAdapterField _HashArquivo = new TableAdapterField(FieldsName.HashArquivo, FieldsDescription.HashArquivo, 500);
        private TableAdapterField _BacenApuracaoId = new TableAdapterField(FieldsName.BacenApuracaoId, FieldsDescription.BacenApuracaoId, DbType.Int32);

        /// <summary>
        /// Define os nomes das tabelas.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "EnvioArquivoBACEN";
        }

        /// <summary>
        /// Define os campos das tabelas.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string CosifApuracaoId = "CosifApuracaoId";
            public static readonly string TipoRegistro = "TipoRegistro";
            public static readonly string Protocolo = "Protocolo";
            public static readonly string ProtocoloValido = "ProtocoloValido";
            public static readonly string StatusId = "StatusId";
            public static readonly string Arquivo = "Arquivo";
            public static readonly string HashArquivo = "HashArquivo";
            public static readonly string BacenApuracaoId = "BacenApuracaoId";
        }

        /// <summary>
        /// Define as descrições das tabelas.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string CosifApuracaoId = "Nº Cosif Apuração";
            public static readonly string TipoRegistro = "Tipo Registro";
            public static readonly string Protocolo = "Protocolo";
            public static readonly string ProtocoloValido = "Protocolo Válido";
            public static readonly string StatusId = "Status";
            public static readonly string Arquivo = "Arquivo";
            public static readonly string HashArquivo = "Hash Arquivo";
            public static readonly string BacenApuracaoId = "Nº";
        }

        public EnvioArquivoBACEN() : base(Definition.TableName, false)
        {            
            // Update reuses the add handler, so entries put into Historico are saved on either
            // path.
            OnAfterAdd += EnvioArquivoBACEN_OnAfterAdd;

            OnAfterUpdate += EnvioArquivoBACEN_OnAfterAdd;

            OnAfterRemove += EnvioArquivoBACEN_OnAfterRemove;

            OnAfterSelect += EnvioArquivoBACEN_OnAfterSelect;
        }

        /// <summary>
        /// Copies through CopyBy; this constructor attaches none of the event handlers, so it sets
        /// up none of the history syncing the other one does.
        /// </summary>
        public EnvioArquivoBACEN(EnvioArquivoBACEN envioArquivoBACEN)
        {
            CopyBy(envioArquivoBACEN);
        }

        /// <summary>
        /// Starts empty so the handlers can walk it before any select; PreencherLinhas replaces the
        /// list rather than adding to it.
        /// </summary>
        public List<HistoricoArquivoBACEN> Historico { get; set; } = new List<HistoricoArquivoBACEN>();

        /// <summary>
        /// Id must be stamped before SaveLines so each saved history row points at this row.
        /// </summary>
        private void EnvioArquivoBACEN_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            Historico.ForEach(c => { c.EnvioArquivoBACENId = Id; });
            SaveLines(Historico);
            Historico.ForEach(c => { c.StateRecord = eState.Editing; });
        }
     
        /// <summary>
        /// Calls Remove only on history rows held in memory; rows never loaded into Historico are
        /// not touched here.
        /// </summary>
        private void EnvioArquivoBACEN_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            Historico.ForEach(c => { c.Remove(); });
        }

        private void EnvioArquivoBACEN_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            PreencherLinhas();
        }

        /// <summary>
        /// Loads only the history rows whose EnvioArquivoBACENId equals the current Id and marks
        /// them Unchanged. Any entries Historico held before, saved or not, are dropped.
        /// </summary>
        public void PreencherLinhas() {

            var adapterHistoricoArquivoBACEN = DBTaxOne.CreateObject<HistoricoArquivoBACEN>();

            TableQuery query = new TableQuery(adapterHistoricoArquivoBACEN);

            query.Where.Add(new QueryParam(adapterHistoricoArquivoBACEN.Collumns[HistoricoArquivoBACEN.FieldsName.EnvioArquivoBACENId], eCondition.EqualTo, Id));

            Historico = adapterHistoricoArquivoBACEN.FillCollection<HistoricoArquivoBACEN>(query).ToList();

            Historico.ForEach(c => { c.StateRecord = eState.Unchanged; });
        }

        /// <summary>
        /// This is the value copied into each history row's EnvioArquivoBACENId.
        /// </summary>
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public int CosifApuracaoId
        {
            get { return _CosifApuracaoId.GetInt32(); }
            set { _CosifApuracaoId.Value = value; }
        }

        public int TipoRegistro
        {
            get { return _TipoRegistro.GetInt32(); }
            set { _TipoRegistro.Value = value; }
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
        /// Returns a new empty array when the stored value is null or not a byte array, so callers
        /// never get null.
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

        public int BacenApuracaoId
        {
            get { return _BacenApuracaoId.GetInt32(); }
            set { _BacenApuracaoId.Value = value; }
        }
    }
}
