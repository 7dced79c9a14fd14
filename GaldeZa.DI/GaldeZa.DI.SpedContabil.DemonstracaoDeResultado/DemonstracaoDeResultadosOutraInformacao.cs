/*
 * Maps one row of the DemonstracaoDeResultadosOutraInformacao table: an extra document attached to
 * a result-statement period. The row holds ids for period, parameter and entity, a document type,
 * a description, a hash and an RTF file value with its archive id. Each public property reads or
 * writes its own TableAdapterField, so those fields hold the record's whole state. Before every
 * add or update, Salvar stores the RTF through ArchiveService and writes the returned id back into
 * ArquivoRtfId. ObterPeriodoPai loads the owning period row.
 */
using System;
using System.Data;
using Obberel.DI;
using Obberel.Framework;
using GaldeZa.DI.Archives;

namespace GaldeZa.DI.SpedContabil.DemonstracaoDeResultado
{
    public class DemonstracaoDeResultadosOutraInformacao : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "DemonstracaoDeResultadosOutraInformacao";
        }

        /// <summary>
        /// Column names. DemonstracaoDeResultadosPeriodo filters child rows by
        /// FieldsName.PeriodoId, so renaming a value here changes that query too.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ParametroEcdId = "ParametroEcdId";
            public static readonly string PeriodoId = "PeriodoId";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string TipoDocumento = "TipoDocumento";
            public static readonly string Descricao = "Descricao";
            public static readonly string Hash = "Hash";
            public static readonly string ArquivoRtf = "ArquivoRtf";
            public static readonly string ArquivoRtfId = "ArquivoRtfId";
        }

        /// <summary>
        /// Labels passed as the second TableAdapterField argument. EntidadeId is labelled
        /// "Entidade", not its column name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string PeriodoId = "PeriodoId";
            public static readonly string ParametroEcdId = "ParametroEcdId";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string TipoDocumento = "Tipo Do Documento";
            public static readonly string Descricao = "Descrição";
            public static readonly string Hash = "Hash";
            public static readonly string ArquivoRtf = "Arquivo .RTF";
            public static readonly string ArquivoRtfId = "ArquivoRtfId";
        }

        private readonly TableAdapterField m_Id
            = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private readonly TableAdapterField m_PeriodoId
            = new TableAdapterField(FieldsName.PeriodoId, FieldsDescription.PeriodoId, DbType.Int32);

        private readonly TableAdapterField m_ParametroEcdId
            = new TableAdapterField(FieldsName.ParametroEcdId, FieldsDescription.ParametroEcdId, DbType.Int32);

        private readonly TableAdapterField m_EntidadeId
            = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        private readonly TableAdapterField m_TipoDocumento
            = new TableAdapterField(FieldsName.TipoDocumento, FieldsDescription.TipoDocumento, DbType.Int32);

        /// <summary>
        /// Declared with only a size, 255, and read back through GetString.
        /// </summary>
        private readonly TableAdapterField m_Descricao
            = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 255);

        /// <summary>
        /// The Hash is a string field of size 41.
        /// </summary>
        private readonly TableAdapterField m_Hash
            = new TableAdapterField(FieldsName.Hash, FieldsDescription.Hash, 41);

        /// <summary>
        /// Holds the RTF value that Salvar hands to ArchiveService.Save; its size is 300.
        /// </summary>
        private readonly TableAdapterField m_ArquivoRtf
            = new TableAdapterField(FieldsName.ArquivoRtf, FieldsDescription.ArquivoRtf, 300);

        private readonly TableAdapterField m_ArquivoRtfId
            = new TableAdapterField(FieldsName.ArquivoRtfId, FieldsDescription.ArquivoRtfId, DbType.Int32);

        /// <summary>
        /// The same Salvar handler is attached to both add and update, so the archive step runs on
        /// every save.
        /// </summary>
        public DemonstracaoDeResultadosOutraInformacao() : base(Definition.TableName, false)
        {
            OnBeforeAdd += Salvar;
            OnBeforeUpdate += Salvar;
        }

        /// <summary>
        /// Passes the RTF value and the current archive id to ArchiveService.Save, then overwrites
        /// ArquivoRtfId with whatever Save returns. Because this runs before the add or update, the
        /// row is written with that returned id.
        /// </summary>
        private void Salvar(object sender, TableAdapterEventArgs e)
            => ArquivoRtfId = ArchiveService.Save(ArquivoRtf, ArquivoRtfId, false);

        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        public int PeriodoId
        {
            get => m_PeriodoId.GetInt32();
            set => m_PeriodoId.Value = value;
        }

        public int ParametroEcdId
        {
            get => m_ParametroEcdId.GetInt32();
            set => m_ParametroEcdId.Value = value;
        }

        public int EntidadeId
        {
            get => m_EntidadeId.GetInt32();
            set => m_EntidadeId.Value = value;
        }

        public int TipoDocumento
        {
            get => m_TipoDocumento.GetInt32();
            set => m_TipoDocumento.Value = value;
        }

        /// <summary>
        /// A plain cast with no range check: a stored 9 gives (TipoDoDocumentoEnum)9 even if no
        /// member has that value.
        /// </summary>
        public TipoDoDocumentoEnum TipoDocumentoEnum
        {
            get => (TipoDoDocumentoEnum) TipoDocumento;
            set => TipoDocumento = value.To<int>();
        }

        public string Descricao
        {
            get => m_Descricao.GetString();
            set => m_Descricao.Value = value;
        }

        public string Hash
        {
            get => m_Hash.GetString();
            set => m_Hash.Value = value;
        }

        public string ArquivoRtf
        {
            get => m_ArquivoRtf.GetString();
            set => m_ArquivoRtf.Value = value;
        }

        /// <summary>
        /// Set by Salvar from ArchiveService.Save on each add or update, so a value assigned by
        /// hand is replaced at save time.
        /// </summary>
        public int ArquivoRtfId
        {
            get => m_ArquivoRtfId.GetInt32();
            set => m_ArquivoRtfId.Value = value;
        }

        /// <summary>
        /// Queries by PeriodoId on every read; nothing is cached.
        /// </summary>
        public DemonstracaoDeResultadosPeriodo ObterPeriodoPai => DBTaxOne.GetByKey<DemonstracaoDeResultadosPeriodo>(PeriodoId);
    }
}
