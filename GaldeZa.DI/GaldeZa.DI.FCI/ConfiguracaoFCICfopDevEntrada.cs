/*
 * Maps one row of a table named after the class itself, with a CFOP code, its description and a
 * ConfiguracaoFCIId column, each backed by a TableAdapterField. Every constructor passes the new
 * instance to ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao. The copy constructor does this
 * through this() before CopyBy fills the copy from its source.
 */
using System.Data;
using Obberel.DI;
using GaldeZa.DI.LogTables;

namespace GaldeZa.DI.FCI
{
    public class ConfiguracaoFCICfopDevEntrada : TableAdapter
    {
        public struct Definition
        {
            /// <summary>
            /// nameof ties the table name to the class name, so renaming the class changes the
            /// table name the base is given.
            /// </summary>
            public static readonly string TableName = nameof(ConfiguracaoFCICfopDevEntrada);
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ConfiguracaoFCIId = "ConfiguracaoFCIId";
            public static readonly string CFOP = "CFOP";
            public static readonly string Descricao = "Descricao";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string ConfiguracaoFCIId = "ConfiguracaoFCIId";
            public static readonly string CFOP = "CFOP";
            public static readonly string Descricao = "Descrição";
        }

        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id,
            FieldsDescription.Id, DbType.Int32, 10, 0, true, true);

        private readonly TableAdapterField _ConfiguracaoFCIId = new TableAdapterField(FieldsName.ConfiguracaoFCIId,
            FieldsDescription.ConfiguracaoFCIId, DbType.Int32);

        private readonly TableAdapterField _CFOP = new TableAdapterField(FieldsName.CFOP,
            FieldsDescription.CFOP, 10);

        private readonly TableAdapterField _Descricao = new TableAdapterField(FieldsName.Descricao,
            FieldsDescription.Descricao, 240);

        /// <summary>
        /// The base gets the table name and false before the log call below runs.
        /// </summary>
        public ConfiguracaoFCICfopDevEntrada() : base(Definition.TableName, false)
        {
            // Runs for every instance, copies included, because the copy constructor chains here
            // before CopyBy.
            ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);
        }
        public ConfiguracaoFCICfopDevEntrada(ConfiguracaoFCICfopDevEntrada configuracaoFCICfop) : this()
        {
            CopyBy(configuracaoFCICfop);
        }


        /// <summary>
        /// Properties read through the typed Get method and write the value straight to Value, as
        /// in the other table classes.
        /// </summary>
        public int Id
        {
            get => _Id.GetInt32();
            set => _Id.Value = value;
        }

        public int ConfiguracaoFCIId
        {
            get => _ConfiguracaoFCIId.GetInt32();
            set => _ConfiguracaoFCIId.Value = value;
        }

        public string CFOP
        {
            get => _CFOP.GetString();
            set => _CFOP.Value = value;
        }

        public string Descricao
        {
            get => _Descricao.GetString();
            set => _Descricao.Value = value;
        }
    }
}
