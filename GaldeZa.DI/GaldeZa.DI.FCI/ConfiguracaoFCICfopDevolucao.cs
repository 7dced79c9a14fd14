/*
 * Maps one row of the ConfiguracaoFCICfopDevolucao table: a CFOP code and its description, tied to
 * a parent configuration through ConfiguracaoFCIId. The parent ConfiguracaoFCI holds these rows in
 * ConfiguracaoFCICfopDevolucaoSaidaLista. It loads them filtered on that column, and stamps them
 * with its own Id before passing the list to DBTaxOne.SaveLines.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.FCI
{
    /// <summary>
    ///Objetivo: CFOPs - Devolução Saída
    ///</summary>
    public class ConfiguracaoFCICfopDevolucao : TableAdapter
    {
        /// <summary>
        /// Passes this new instance to ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao during
        /// construction, which happens on every instantiation, including through the copy
        /// constructor.
        /// </summary>
        public ConfiguracaoFCICfopDevolucao() : base(Definition.TableName, false)
        {
            GaldeZa.DI.LogTables.ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);
        }
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 10, 0, true, true);
        /// <summary>
        /// This column links the row to its parent. ConfiguracaoFCI overwrites it with its own Id
        /// after every add or update of the parent, and filters on it when loading.
        /// </summary>
        private readonly TableAdapterField _ConfiguracaoFCIId = new TableAdapterField(FieldsName.ConfiguracaoFCIId, FieldsDescription.ConfiguracaoFCIId, DbType.Int32);
        private readonly TableAdapterField _CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 10);
        private readonly TableAdapterField _Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 240);

        /// <summary>
        /// Calls this() first, so the log-table call runs before CopyBy takes over the values of
        /// the given row.
        /// </summary>
        public ConfiguracaoFCICfopDevolucao(ConfiguracaoFCICfopDevolucao configuracaoFCICfop) : this()
        {
            CopyBy(configuracaoFCICfop);
        }
        #region Propriedades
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
        #region Enumeradores
        public struct Definition
        {
            public static readonly string TableName = "ConfiguracaoFCICfopDevolucao";
        }
        /// <summary>
        /// The ConfiguracaoFCIId string here is the column name the parent uses as its filter key
        /// in LoadLines.
        /// </summary>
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
        #endregion
    }
}
