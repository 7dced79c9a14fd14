/*
 * Maps the ConfiguracaoRegimeCaixa1900 table, which pairs an entity and an account with a PIS CST
 * and a COFINS CST. The service in ConfiguracaoLCMRegimeCompetenciaCaixa.cs reads these rows by
 * EntidadeId or by ContaContabil and inner-joins them to journal entry lines on ContaContabil. It
 * copies their CSTs into MovimentoReceitaCaixa items and saves them by StateRecord.
 */
using Obberel.DI;
using System.Data;
using System.Text;

namespace GaldeZa.DI.PisCofins.Settings.RegimeCompetenciaCaixa
{
    public class ConfiguracaoRegimeCaixa1900 : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "ConfiguracaoRegimeCaixa1900";
        }

        /// <summary>
        /// The service passes these strings as column keys to GetAll and Collumns, so each one must
        /// match its column.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string ContaContabilDescricao = "ContaContabilDescricao";
            public static readonly string CSTPIS = "CSTPIS";
            public static readonly string CSTCOFINS = "CSTCOFINS";
        }

        public struct FieldsDescription
        {
            public static readonly string ID = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string ContaContabil = "Conta Contábil";
            public static readonly string ContaContabilDescricao = "Conta Contábil Descrição";
            public static readonly string CSTPIS = "CST PIS";
            public static readonly string CSTCOFINS = "CST COFINS";
        }

        /// <summary>
        /// Each property below reads and writes the Value of one of these fields.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 20);
        private TableAdapterField _ContaContabilDescricao = new TableAdapterField(FieldsName.ContaContabilDescricao, FieldsDescription.ContaContabilDescricao, 120);
        /// <summary>
        /// The CST fields pass 10 after the label, where the regime class passes 20 for its CST
        /// fields.
        /// </summary>
        private TableAdapterField _CSTPIS = new TableAdapterField(FieldsName.CSTPIS, FieldsDescription.CSTPIS, 10);
        private TableAdapterField _CSTCOFINS = new TableAdapterField(FieldsName.CSTCOFINS, FieldsDescription.CSTCOFINS, 10);

        /// <summary>
        /// Binds the record to Definition.TableName.
        /// </summary>
        public ConfiguracaoRegimeCaixa1900() : base(Definition.TableName, true)
        {
        }

        /// <summary>
        /// Builds a copy by handing the source to CopyBy.
        /// </summary>
        public ConfiguracaoRegimeCaixa1900(ConfiguracaoRegimeCaixa1900 configuracaoRegimeCaixa1900)
        {
            CopyBy(configuracaoRegimeCaixa1900);
        }

        /// <summary>
        /// Getters convert the stored Value with GetInt32 or GetString, and setters assign the raw
        /// value back to the field.
        /// </summary>
        public int ID
        {
            get { return _ID.GetInt32(); }
            set { _ID.Value = value; }
        }
        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
        }
        public string ContaContabil
        {
            get { return _ContaContabil.GetString(); }
            set { _ContaContabil.Value = value; }
        }
        public string ContaContabilDescricao
        {
            get { return _ContaContabilDescricao.GetString(); }
            set { _ContaContabilDescricao.Value = value; }
        }
        public string CSTPIS
        {
            get { return _CSTPIS.GetString(); }
            set { _CSTPIS.Value = value; }
        }
        public string CSTCOFINS
        {
            get { return _CSTCOFINS.GetString(); }
            set { _CSTCOFINS.Value = value; }
        }
    }
}
