/*
 * Describes one PIS/COFINS provision rule line, stored in the ConfiguracaoProvisaoPISCOFINS table
 * and owned by a ConfiguracaoProvisaoContabilizacaoPISCOFINS header through
 * ConfiguracaoRateioProporcionalPISCOFINSId. Each property reads and writes a TableAdapterField
 * declared above it. Each field takes its column name from FieldsName and its caption from
 * FieldsDescription. The header loads these lines by that foreign key and saves them through
 * SaveLines. The class itself does nothing beyond construction and copying.
 */
using System;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao
{
    public class ConfiguracaoProvisaoPISCOFINS : TableAdapter
    {

        /// <summary>
        /// Id is declared with the same extra arguments (11, 0, true, true) as the Id of every
        /// other adapter in this namespace, while the other fields give only a DbType or a size.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Foreign key to the header's Id: the header writes it just before saving and filters on
        /// its column name when loading, so the FieldsName entry has to match the stored column.
        /// </summary>
        private TableAdapterField _ConfiguracaoRateioProporcionalPISCOFINSId = new TableAdapterField(FieldsName.ConfiguracaoRateioProporcionalPISCOFINSId, FieldsDescription.ConfiguracaoRateioProporcionalPISCOFINSId, System.Data.DbType.Int32);
        /// <summary>
        /// Text fields pass a number where numeric fields pass a DbType, here 15 for the tax name;
        /// HistoricoProvisaoPISCOFINS uses the same 15 for its Imposto.
        /// </summary>
        private TableAdapterField _Imposto = new TableAdapterField(FieldsName.Imposto, FieldsDescription.Imposto, 15);
        private TableAdapterField _CodParceiro = new TableAdapterField(FieldsName.CodParceiro, FieldsDescription.CodParceiro, 20);
        private TableAdapterField _NomeParceiro = new TableAdapterField(FieldsName.NomeParceiro, FieldsDescription.NomeParceiro, 100);
        private TableAdapterField _CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 6);
        /// <summary>
        /// CodSeq is an integer code, while its name, NomeSeq, is a text field of size 8.
        /// </summary>
        private TableAdapterField _CodSeq = new TableAdapterField(FieldsName.CodSeq, FieldsDescription.CodSeq, System.Data.DbType.Int32);
        private TableAdapterField _NomeSeq = new TableAdapterField(FieldsName.NomeSeq, FieldsDescription.NomeSeq, 8);
        private TableAdapterField _CodPagamento = new TableAdapterField(FieldsName.CodPagamento, FieldsDescription.CodPagamento, 100);
        private TableAdapterField _ModelId = new TableAdapterField(FieldsName.ModelId, FieldsDescription.ModelId, System.Data.DbType.Int32);
        /// <summary>
        /// Account data comes in pairs, a code of size 20 and a name of size 100, once for the main
        /// account and once for the control account.
        /// </summary>
        private TableAdapterField _CodigoImposto = new TableAdapterField(FieldsName.CodigoImposto, FieldsDescription.CodigoImposto, 20);
        private TableAdapterField _CodigoConta = new TableAdapterField(FieldsName.CodigoConta, FieldsDescription.CodigoConta, 20);
        private TableAdapterField _NomeConta = new TableAdapterField(FieldsName.NomeConta, FieldsDescription.NomeConta, 100);
        private TableAdapterField _CodigoContaControle = new TableAdapterField(FieldsName.CodigoContaControle, FieldsDescription.CodigoContaControle, 20);
        private TableAdapterField _NomeContaControle = new TableAdapterField(FieldsName.NomeContaControle, FieldsDescription.NomeContaControle, 100);
        /// <summary>
        /// The column name keeps the spelling Obervacoes while its caption reads Observações;
        /// renaming the FieldsName entry would bind the field to a different column.
        /// </summary>
        private TableAdapterField _Obervacoes = new TableAdapterField(FieldsName.Obervacoes, FieldsDescription.Obervacoes, 200);

        /// <summary>
        /// The field initialisers above run before the base constructor receives the table name, so
        /// every field exists when TableAdapter is set up.
        /// </summary>
        public ConfiguracaoProvisaoPISCOFINS() : base(Definition.TableName)
        {

        }

        /// <summary>
        /// Builds a fresh instance, then fills it from the given line through CopyBy.
        /// </summary>
        public ConfiguracaoProvisaoPISCOFINS(ConfiguracaoProvisaoPISCOFINS configuracaoProvisaoPISCOFINS) : this()
        {
            CopyBy(configuracaoProvisaoPISCOFINS);
        }

        public int Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }

        /// <summary>
        /// The header's after-save handler sets this to the header's Id for every line in its list.
        /// </summary>
        public int ConfiguracaoRateioProporcionalPISCOFINSId { get { return _ConfiguracaoRateioProporcionalPISCOFINSId.GetInt32(); } set { _ConfiguracaoRateioProporcionalPISCOFINSId.Value = value; } }

        public string Imposto { get { return _Imposto.GetString(); } set { _Imposto.Value = value; } }

        public string CodParceiro { get { return _CodParceiro.GetString(); } set { _CodParceiro.Value = value; } }

        public string NomeParceiro { get { return _NomeParceiro.GetString(); } set { _NomeParceiro.Value = value; } }

        public string CFOP { get { return _CFOP.GetString(); } set { _CFOP.Value = value; } }

        public int CodSeq { get { return _CodSeq.GetInt32(); } set { _CodSeq.Value = value; } }

        public string NomeSeq { get { return _NomeSeq.GetString(); } set { _NomeSeq.Value = value; } }

        public string CodPagamento { get { return _CodPagamento.GetString(); } set { _CodPagamento.Value = value; } }

        public int ModelId { get { return _ModelId.GetInt32(); } set { _ModelId.Value = value; } }

        public string CodigoImposto { get { return _CodigoImposto.GetString(); } set { _CodigoImposto.Value = value; } }

        public string CodigoConta { get { return _CodigoConta.GetString(); } set { _CodigoConta.Value = value; } }

        public string NomeConta { get { return _NomeConta.GetString(); } set { _NomeConta.Value = value; } }

        public string CodigoContaControle { get { return _CodigoContaControle.GetString(); } set { _CodigoContaControle.Value = value; } }

        public string NomeContaControle { get { return _NomeContaControle.GetString(); } set { _NomeContaControle.Value = value; } }

        public string Obervacoes{ get { return _Obervacoes.GetString(); } set { _Obervacoes.Value = value; } }

        public struct Definition
        {
            public static readonly string TableName = "ConfiguracaoProvisaoPISCOFINS";

        }

        /// <summary>
        /// Column names; the header also takes ConfiguracaoRateioProporcionalPISCOFINSId from here
        /// as the key of its load filter.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ConfiguracaoRateioProporcionalPISCOFINSId = "ConfiguracaoRateioProporcionalPISCOFINSId";
            public static readonly string Imposto  = "Imposto";
            public static readonly string CodParceiro = "CodParceiro";
            public static readonly string NomeParceiro = "NomeParceiro";
            public static readonly string CFOP = "CFOP";
            public static readonly string CodSeq = "CodSeq";
            public static readonly string NomeSeq = "NomeSeq";
            public static readonly string CodPagamento = "CodPagamento";
            public static readonly string ModelId = "ModelId";
            public static readonly string CodigoImposto = "CodigoImposto";
            public static readonly string CodigoConta = "CodigoConta";
            public static readonly string NomeConta = "NomeConta";
            public static readonly string CodigoContaControle = "CodigoContaControle";
            public static readonly string NomeContaControle = "NomeContaControle";
            public static readonly string Obervacoes = "Obervacoes";

        }

        /// <summary>
        /// Captions paired with each column, entry by entry with FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string ConfiguracaoRateioProporcionalPISCOFINSId = "Nº Configuração";
            public static readonly string Imposto = "Imposto";
            public static readonly string CodParceiro = "Cod. Parceiro";
            public static readonly string NomeParceiro = "Nome Parceiro";
            public static readonly string CFOP = "CFOP";
            public static readonly string CodSeq = "Cod. Sequencia";
            public static readonly string NomeSeq = "Nome Sequência";
            public static readonly string CodPagamento = "Cod. Pagamento";
            public static readonly string ModelId = "Modelo";
            public static readonly string CodigoImposto = "Código Imposto";
            public static readonly string CodigoConta = "Código Conta";
            public static readonly string NomeConta = "Nome Conta";
            public static readonly string CodigoContaControle = "Código Conta Controle";
            public static readonly string NomeContaControle = "Nome Conta Controle";
            public static readonly string Obervacoes = "Observações";
        }


    }

}
