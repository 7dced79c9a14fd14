/*
 * Maps one 0010 child row of an LCDPR period: a link back to the header, an integer
 * FormadeApuracao value, a template id and name, and two further columns. Rows are loaded and
 * saved through the header's list of this type. Before saving, the header sets LcprPeriodoId from
 * its own ID, so callers who go through the header need not set it.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.Lcdpr.Settings
{
    public class LcdprRegistro0010 : TableAdapter
    {
        public LcdprRegistro0010() : base(Definition.TableName, false) { }

        TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Holds the owning header's ID. LcdprRegistro0000 filters on this column when it loads and
        /// overwrites it each time the header is saved.
        /// </summary>
        TableAdapterField m_LcprPeriodoId = new TableAdapterField(FieldsName.LcprPeriodoId, FieldsDescription.LcprPeriodoId, DbType.Int32);
        /// <summary>
        /// Stored as a plain Int32, and nothing here ties it to LcdprFormaApuracaoEnum.
        /// </summary>
        TableAdapterField m_FormadeApuracao = new TableAdapterField(FieldsName.FormadeApuracao, FieldsDescription.FormadeApuracao, DbType.Int32);
        TableAdapterField m_Template = new TableAdapterField(FieldsName.Template, FieldsDescription.Template, DbType.Int32);
        TableAdapterField m_TemplateName = new TableAdapterField(FieldsName.TemplateName, FieldsDescription.TemplateName, 100);
        TableAdapterField m_ParticipacaoRateio = new TableAdapterField(FieldsName.ParticipacaoRateio, FieldsDescription.ParticipacaoRateio, DbType.Boolean);
        TableAdapterField m_ContaTransitoria = new TableAdapterField(FieldsName.ContaTransitoria, FieldsDescription.ContaTransitoria, DbType.Boolean);
        /// <summary>
        /// Every property reads through the field's getter and writes into Value, so the
        /// TableAdapterField is the only storage.
        /// </summary>
        public int ID { get { return m_ID.GetInt32(); } set { m_ID.Value = value; } }
        public int LcprPeriodoId { get { return m_LcprPeriodoId.GetInt32(); } set { m_LcprPeriodoId.Value = value; } }
        public int FormadeApuracao { get { return m_FormadeApuracao.GetInt32(); } set { m_FormadeApuracao.Value = value; } }
        public int Template { get { return m_Template.GetInt32(); } set { m_Template.Value = value; } }
        public string TemplateName { get { return m_TemplateName.GetString(); } set { m_TemplateName.Value = value; } }
        public string ParticipacaoRateio { get { return m_ParticipacaoRateio.GetString(); } set { m_ParticipacaoRateio.Value = value; } }
        public string ContaTransitoria { get { return m_ContaTransitoria.GetString(); } set { m_ContaTransitoria.Value = value; } }
        public struct Definition
        {
            public static readonly string TableName = "LcdprRegistro0010";
        }

        /// <summary>
        /// LcdprRegistro0000 uses FieldsName.LcprPeriodoId as its load filter column, so it must
        /// stay the name the LcprPeriodoId field is built with.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string LcprPeriodoId = "LcprPeriodoId";
            public static readonly string FormadeApuracao = "FormadeApuracao";
            public static readonly string Template = "Template";
            public static readonly string TemplateName = "TemplateName";
            public static readonly string ParticipacaoRateio = "ParticipacaoRateio";
            public static readonly string ContaTransitoria = "ContaTransitoria";

        }

        /// <summary>
        /// The descriptions here repeat the column names word for word.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string LcprPeriodoId = "LcprPeriodoId";
            public static readonly string FormadeApuracao = "FormadeApuracao";
            public static readonly string Template = "Template";
            public static readonly string TemplateName = "TemplateName";
            public static readonly string ParticipacaoRateio = "ParticipacaoRateio";
            public static readonly string ContaTransitoria = "ContaTransitoria";
        }
    }
}
