/*
 * Records one PIS/COFINS provision entry as a row of the HistoricoProvisaoPISCOFINS table. A row
 * holds the apuração, the tax named in Imposto, the generated document (DocEntry and ObjType), its
 * amount, the creation date, the user and the entity. Unlike HistoricoContabilizacaoPISCOFINS, a
 * row holds a single Valor for one tax, so a provision covering both PIS and COFINS would take two
 * rows. Properties wrap TableAdapterFields named by FieldsName and captioned by FieldsDescription.
 */
using System;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao
{
    public class HistoricoProvisaoPISCOFINS : TableAdapter
    {

        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField _PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, System.Data.DbType.Int32);
        /// <summary>
        /// Imposto is text of size 15, the same size used for the tax name in
        /// ConfiguracaoProvisaoPISCOFINS.
        /// </summary>
        private TableAdapterField _Imposto = new TableAdapterField(FieldsName.Imposto, FieldsDescription.Imposto, 15);
        private TableAdapterField _StatusId = new TableAdapterField(FieldsName.StatusId, FieldsDescription.StatusId, System.Data.DbType.Int32);
        /// <summary>
        /// DocEntry identifies the generated document (caption Nº Documento) and ObjType its type,
        /// both stored as integers; the posting history keeps a TransId instead.
        /// </summary>
        private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, System.Data.DbType.Int32);
        private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, System.Data.DbType.Int32);
        private TableAdapterField _DataCriacao = new TableAdapterField(FieldsName.DataCriacao, FieldsDescription.DataCriacao, System.Data.DbType.DateTime);
        /// <summary>
        /// Single decimal amount for the tax in Imposto; for example, a row with Imposto PIS and
        /// Valor 120.50 holds only the PIS part.
        /// </summary>
        private TableAdapterField _Valor = new TableAdapterField(FieldsName.Valor, FieldsDescription.Valor, System.Data.DbType.Decimal);

        private TableAdapterField _UserId = new TableAdapterField(FieldsName.UserId, FieldsDescription.UserId, System.Data.DbType.Int32);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);

        /// <summary>
        /// Only binds the table name; StatusId, DataCriacao and the other fields get no defaults
        /// here.
        /// </summary>
        public HistoricoProvisaoPISCOFINS() : base(Definition.TableName)
        {

        }

        /// <summary>
        /// Builds a new row and fills it from the given one through CopyBy.
        /// </summary>
        public HistoricoProvisaoPISCOFINS(HistoricoProvisaoPISCOFINS historicoProvisaoPISCOFINS) : this()
        {
            CopyBy(historicoProvisaoPISCOFINS);
        }

        public int Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }

        public int PisCofinsSettingId { get { return _PisCofinsSettingId.GetInt32(); } set { _PisCofinsSettingId.Value = value; } }

        public string Imposto { get { return _Imposto.GetString(); } set { _Imposto.Value = value; } }

        public int StatusId { get { return _StatusId.GetInt32(); } set { _StatusId.Value = value; } }

        public int DocEntry { get { return _DocEntry.GetInt32(); } set { _DocEntry.Value = value; } }

        public int ObjType { get { return _ObjType.GetInt32(); } set { _ObjType.Value = value; } }

        public DateTime DataCriacao { get { return _DataCriacao.GetDateTime(); } set { _DataCriacao.Value = value; } }

        public decimal UserId { get { return _UserId.GetInt32(); } set { _UserId.Value = value; } }

        public decimal Valor { get { return _Valor.GetDecimal(); } set { _Valor.Value = value; } }

        public int EntidadeId { get { return _EntidadeId.GetInt32(); } set { _EntidadeId.Value = value; } }

        public struct Definition
        {
            public static readonly string TableName = "HistoricoProvisaoPISCOFINS";

        }

        /// <summary>
        /// Column names; PisCofinsSettingId, StatusId, ObjType, DataCriacao, UserId and EntidadeId
        /// share their names with HistoricoContabilizacaoPISCOFINS.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string Imposto = "Imposto";
            public static readonly string StatusId = "StatusId";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
            public static readonly string DataCriacao = "DataCriacao";
            public static readonly string Valor = "Valor";
            public static readonly string UserId = "UserId";
            public static readonly string EntidadeId = "EntidadeId";
        }

        /// <summary>
        /// Captions paired with each column in FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string PisCofinsSettingId = "Nº Apuração";
            public static readonly string Imposto = "Imposto";
            public static readonly string StatusId = "Status";
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string ObjType = "Tipo Documento";
            public static readonly string DataCriacao = "Data Criação";
            public static readonly string Valor = "Valor";
            public static readonly string UserId = "Nº Usuário";
            public static readonly string EntidadeId = "Nº Entidade";

        }
    }
}
