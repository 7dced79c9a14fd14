/*
 * Maps the ConfiguracaoFCIFonte table onto typed properties. It has an integer Fonte, a 240-sized
 * Descricao, and a decimal Percentual column. Each property reads its private field through a
 * typed getter and writes through Value. Construction gives the table name to the TableAdapter
 * base and then hands the instance to the relation log service.
 */
using System.Data;
using Obberel.DI;
using GaldeZa.DI.LogTables;

namespace GaldeZa.DI.FCI
{
    public class ConfiguracaoFCIFonte : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with extra arguments after its DbType.
        /// </summary>
        readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 10, 0, true, true);
        readonly TableAdapterField _ConfiguracaoFCIId = new TableAdapterField(FieldsName.ConfiguracaoFCIId, FieldsDescription.ConfiguracaoFCIId, DbType.Int32);
        /// <summary>
        /// Fonte is an Int32 column, like Despesa in ConfiguracaoFCIDespesa.
        /// </summary>
        readonly TableAdapterField _Fonte = new TableAdapterField(FieldsName.Fonte, FieldsDescription.Fonte, DbType.Int32);
        readonly TableAdapterField _Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 240);
        /// <summary>
        /// Percentual is a DbType.Decimal field with no size arguments. No range is enforced here,
        /// so any decimal the setter receives is stored.
        /// </summary>
        readonly TableAdapterField _Percentual = new TableAdapterField(FieldsName.Percentual, FieldsDescription.Percentual, DbType.Decimal);

        public ConfiguracaoFCIFonte()
            : base(Definition.TableName, false)
        {
            // Field initializers run before the base constructor, so all five fields exist when
            // the instance is logged.
            ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);
        }

        /// <summary>
        /// Chaining to this() completes the base and log setup before CopyBy copies the source's
        /// values.
        /// </summary>
        public ConfiguracaoFCIFonte(ConfiguracaoFCIFonte configuracaoFCICFonte)
            : this()
        {
            CopyBy(configuracaoFCICFonte);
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

        public int Fonte
        {
            get { return _Fonte.GetInt32(); }
            set { _Fonte.Value = value; }
        }

        public string Descricao
        {
            get { return _Descricao.GetString(); }
            set { _Descricao.Value = value; }
        }

        public decimal Percentual
        {
            // GetDecimal returns the field as decimal, matching the column's declared
            // DbType.Decimal.
            get { return _Percentual.GetDecimal(); }
            set { _Percentual.Value = value; }
        }

        #region Nested type: Definitions

        public struct Definition
        {
            public static readonly string TableName = "ConfiguracaoFCIFonte";
        }

        #endregion

        #region Nested type: FieldsDescription

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ConfiguracaoFCIId = "ConfiguracaoFCIId";
            public static readonly string Fonte = "Fonte";
            public static readonly string Descricao = "Descricao";
            public static readonly string Percentual = "Percentual";
        }

        /// <summary>
        /// Id and Descricao are the only descriptions that differ from their FieldsName entries.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string ConfiguracaoFCIId = "ConfiguracaoFCIId";
            public static readonly string Fonte = "Fonte";
            public static readonly string Descricao = "Descrição";
            public static readonly string Percentual = "Percentual";
        }

        #endregion
    }
}
