/*
 * Maps the ConfiguracaoFCIDespesa table onto typed properties. It has an integer Despesa column, a
 * 240-sized text Descricao, and two boolean columns, Nacional and Estrangeiro. Each property reads
 * its private field through a typed getter (GetInt32, GetString, GetBool) and writes through
 * Value. Construction passes the table name to the TableAdapter base and then registers the
 * instance with the relation log service.
 */
using System.Data;
using Obberel.DI;
using GaldeZa.DI.LogTables;

namespace GaldeZa.DI.FCI
{
    public class ConfiguracaoFCIDespesa : TableAdapter
    {
        /// <summary>
        /// Id is the only field given extra arguments after its DbType, as in the other tables of
        /// this namespace.
        /// </summary>
        readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 10, 0, true, true);
        readonly TableAdapterField _ConfiguracaoFCIId = new TableAdapterField(FieldsName.ConfiguracaoFCIId, FieldsDescription.ConfiguracaoFCIId, DbType.Int32);
        /// <summary>
        /// Despesa is stored as Int32, not text; its readable text belongs in Descricao.
        /// </summary>
        readonly TableAdapterField _Despesa = new TableAdapterField(FieldsName.Despesa, FieldsDescription.Despesa, DbType.Int32);
        readonly TableAdapterField _Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 240);
        /// <summary>
        /// Nacional and Estrangeiro are independent Boolean columns; nothing here keeps them
        /// exclusive, so both may be true or both false.
        /// </summary>
        readonly TableAdapterField _Nacional = new TableAdapterField(FieldsName.Nacional, FieldsDescription.Nacional, DbType.Boolean);
        readonly TableAdapterField _Estrangeiro = new TableAdapterField(FieldsName.Estrangeiro, FieldsDescription.Estrangeiro, DbType.Boolean);

        public ConfiguracaoFCIDespesa()
            : base(Definition.TableName, false)
        {
            // Field initializers have already run by this point, so the log service sees all six
            // fields.
            ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);
        }

        /// <summary>
        /// this() runs first, so a copy gets the same base and log setup as a new instance before
        /// CopyBy reads the source.
        /// </summary>
        public ConfiguracaoFCIDespesa(ConfiguracaoFCIDespesa configuracaoFCIDespesa)
            : this()
        {
            CopyBy(configuracaoFCIDespesa);
        }

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public int ConfiguracaoFCIId
        {
            get { return _ConfiguracaoFCIId.GetInt32(); }
            set { _ConfiguracaoFCIId.Value = value; }
        }

        public int Despesa
        {
            get { return _Despesa.GetInt32(); }
            set { _Despesa.Value = value; }
        }

        public string Descricao
        {
            get { return _Descricao.GetString(); }
            set { _Descricao.Value = value; }
        }

        public bool Nacional
        {
            // GetBool converts the stored value; whatever it returns for an unset field is what
            // callers see.
            get { return _Nacional.GetBool(); }
            set { _Nacional.Value = value; }
        }

        public bool Estrangeiro
        {
            get { return _Estrangeiro.GetBool(); }
            set { _Estrangeiro.Value = value; }
        }

        #region Nested type: Definitions

        public struct Definition
        {
            public static readonly string TableName = "ConfiguracaoFCIDespesa";
        }

        #endregion

        #region Nested type: FieldsDescription

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ConfiguracaoFCIId = "ConfiguracaoFCIId";
            public static readonly string Despesa = "Despesa";
            public static readonly string Descricao = "Descricao";
            public static readonly string Nacional = "Nacional";
            public static readonly string Estrangeiro = "Estrangeiro";
        }

        /// <summary>
        /// Only Id and Descricao differ from their FieldsName entries; the other four descriptions
        /// repeat the column names.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string ConfiguracaoFCIId = "ConfiguracaoFCIId";
            public static readonly string Despesa = "Despesa";
            public static readonly string Descricao = "Descrição";
            public static readonly string Nacional = "Nacional";
            public static readonly string Estrangeiro = "Estrangeiro";
        }

        #endregion
    }
}
