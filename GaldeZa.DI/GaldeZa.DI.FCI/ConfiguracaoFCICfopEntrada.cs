/*
 * Maps one row of the ConfiguracaoFCICfopEntrada table onto a TableAdapter subclass. The nested
 * structs hold the table name, the column names and the display labels, and each private
 * TableAdapterField pairs one name with its label and type. The public properties read and write
 * through those fields. Both constructors pass the instance to ServicoLogDeRelacao, and the copy
 * constructor then fills it from another instance.
 */
using Obberel.DI;
using System.Data;
using GaldeZa.DI.LogTables;

namespace GaldeZa.DI.FCI
{
    public class ConfiguracaoFCICfopEntrada : TableAdapter
    {
        #region Definição

        public struct Definition
        {
            public static readonly string TableName = "ConfiguracaoFCICfopEntrada";
        }

        #endregion

        #region Field's Names

        public struct FieldsName
        {
            public static readonly string Id = "Id";

            public static readonly string ConfiguracaoFCIId = "ConfiguracaoFCIId";

            public static readonly string CFOP = "CFOP";

            public static readonly string Descricao = "Descricao";
        }

        #endregion

        #region Field's Description

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";

            public static readonly string ConfiguracaoFCIId = "ConfiguracaoFCIId";

            public static readonly string CFOP = "CFOP";

            public static readonly string Descricao = "Descrição";
        }


        #endregion

        #region Private Fields

        /// <summary>
        /// Id is the only column here built with the extra arguments 10, 0, true, true after its
        /// DbType; ConfiguracaoFCIId passes just the type.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 10, 0, true, true);

        private readonly TableAdapterField _ConfiguracaoFCIId = new TableAdapterField(FieldsName.ConfiguracaoFCIId, FieldsDescription.ConfiguracaoFCIId, DbType.Int32);

        /// <summary>
        /// CFOP and Descricao pass a length (10 and 240) instead of a DbType, so they use a
        /// different TableAdapterField overload, and their properties read them back with
        /// GetString.
        /// </summary>
        private readonly TableAdapterField _CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 10);

        private readonly TableAdapterField _Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 240);

        #endregion

        /// <summary>
        /// Field initializers and the base constructor have already run when this body executes, so
        /// CriarTabelaDeLogDaRelacao receives an instance whose fields all exist.
        /// </summary>
        public ConfiguracaoFCICfopEntrada()
            : base(Definition.TableName, false)
        {
            ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);
        }

        /// <summary>
        /// Chaining to this() runs the same base setup and log registration before CopyBy fills the
        /// copy from the source.
        /// </summary>
        public ConfiguracaoFCICfopEntrada(ConfiguracaoFCICfopEntrada configuracaoFCICfop)
            : this()
        {
            CopyBy(configuracaoFCICfop);
        }

        #region Public Properties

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

        public string CFOP
        {
            get { return _CFOP.GetString(); }
            set { _CFOP.Value = value; }
        }

        public string Descricao
        {
            get { return _Descricao.GetString(); }
            set { _Descricao.Value = value; }
        }

        #endregion
    }
}
