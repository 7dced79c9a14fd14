/*
 * Records one PIS/COFINS accounting posting as a row of the HistoricoContabilizacaoPISCOFINS
 * table. Each row ties the apuração it came from (PisCofinsSettingId) to the journal transaction
 * created (TransId), along with both tax amounts, the user, the entity and the posting type. As in
 * the other adapters here, each property wraps a TableAdapterField named by FieldsName and
 * captioned by FieldsDescription. The class only builds, copies and exposes the row.
 */
using System;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao
{
    public class HistoricoContabilizacaoPISCOFINS : TableAdapter
    {

        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Points at the apuração, matching the caption Nº Apuração; HistoricoProvisaoPISCOFINS
        /// uses the same column name.
        /// </summary>
        private TableAdapterField _PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, System.Data.DbType.Int32);
        private TableAdapterField _StatusId = new TableAdapterField(FieldsName.StatusId, FieldsDescription.StatusId, System.Data.DbType.Int32);
        /// <summary>
        /// TransId holds the journal entry number (caption Nº LCM), while ObjType keeps the
        /// document type as an integer.
        /// </summary>
        private TableAdapterField _TransId = new TableAdapterField(FieldsName.TransId, FieldsDescription.TransId, System.Data.DbType.Int32);
        private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, System.Data.DbType.Int32);
        /// <summary>
        /// DataCriacao is stored as DateTime, and this class sets no default for it.
        /// </summary>
        private TableAdapterField _DataCriacao = new TableAdapterField(FieldsName.DataCriacao, FieldsDescription.DataCriacao, System.Data.DbType.DateTime);
        /// <summary>
        /// PIS and COFINS amounts sit in separate decimal columns on the same row, so a posting of
        /// 120.50 PIS and 555.00 COFINS is one record; HistoricoProvisaoPISCOFINS instead keeps a
        /// single Valor per tax.
        /// </summary>
        private TableAdapterField _ValorPIS = new TableAdapterField(FieldsName.ValorPIS, FieldsDescription.ValorPIS, System.Data.DbType.Decimal);
        private TableAdapterField _ValorCOFINS = new TableAdapterField(FieldsName.ValorCOFINS, FieldsDescription.ValorCOFINS, System.Data.DbType.Decimal);
        private TableAdapterField _UserId = new TableAdapterField(FieldsName.UserId, FieldsDescription.UserId, System.Data.DbType.Int32);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        /// <summary>
        /// Kept as a plain int, so a TipoContabilizacaoEnum value, such as the one in
        /// ParametrosCenarioContabilizacaoPISCOFINS, has to be cast when it is stored or read.
        /// </summary>
        private TableAdapterField _TipoContabilizacao = new TableAdapterField(FieldsName.TipoContabilizacao, FieldsDescription.TipoContabilizacao, System.Data.DbType.Int32);

        /// <summary>
        /// Binds the table name only; the field initialisers have already run by the time
        /// TableAdapter receives it.
        /// </summary>
        public HistoricoContabilizacaoPISCOFINS() : base(Definition.TableName)
        {

        }

        /// <summary>
        /// Copy constructor: creates a new row and fills it from the given one through CopyBy.
        /// </summary>
        public HistoricoContabilizacaoPISCOFINS(HistoricoContabilizacaoPISCOFINS historicoContabilizacaoPISCOFINS) : this()
        {
            CopyBy(historicoContabilizacaoPISCOFINS);
        }

        public int Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }

        public int PisCofinsSettingId { get { return _PisCofinsSettingId.GetInt32(); } set { _PisCofinsSettingId.Value = value; } }

        public int StatusId { get { return _StatusId.GetInt32(); } set { _StatusId.Value = value; } }

        public int TransId { get { return _TransId.GetInt32(); } set { _TransId.Value = value; } }

        public int ObjType { get { return _ObjType.GetInt32(); } set { _ObjType.Value = value; } }

        public DateTime DataCriacao { get { return _DataCriacao.GetDateTime(); } set { _DataCriacao.Value = value; } }

        public int UserId { get { return _UserId.GetInt32(); } set { _UserId.Value = value; } }

        public decimal ValorPIS { get { return _ValorPIS.GetDecimal(); } set { _ValorPIS.Value = value; } }

        public decimal ValorCOFINS { get { return _ValorCOFINS.GetDecimal(); } set { _ValorCOFINS.Value = value; } }

        public int EntidadeId { get { return _EntidadeId.GetInt32(); } set { _EntidadeId.Value = value; } }

        public int TipoContabilizacao { get { return _TipoContabilizacao.GetInt32(); } set { _TipoContabilizacao.Value = value; } }

        public struct Definition
        {
            public static readonly string TableName = "HistoricoContabilizacaoPISCOFINS";

        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string StatusId = "StatusId";
            public static readonly string TransId = "TransId";
            public static readonly string ObjType = "ObjType";
            public static readonly string DataCriacao = "DataCriacao";
            public static readonly string ValorPIS = "ValorPIS";
            public static readonly string ValorCOFINS = "ValorCOFINS";
            public static readonly string UserId = "UserId";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string TipoContabilizacao = "TipoContabilizacao";

        }

        /// <summary>
        /// Captions paired with each column, in the same order as FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string PisCofinsSettingId = "Nº Apuração";
            public static readonly string StatusId = "Status";
            public static readonly string TransId = "Nº LCM";
            public static readonly string ObjType = "Tipo Documento";
            public static readonly string DataCriacao = "Data Criação";
            public static readonly string ValorPIS = "Valor PIS";
            public static readonly string ValorCOFINS = "Valor COFINS";
            public static readonly string UserId = "Usuário";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string TipoContabilizacao = "Tipo Contabilização";

        }
    }
}
