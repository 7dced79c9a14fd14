/*
 * Maps a row of the ConfiguracaoFCITipoMaterial table, which holds a material-type number, a
 * selected flag and a description against a ConfiguracaoFCIId. It uses the same pattern of name
 * structs, TableAdapterField members and forwarding properties. Construction passes each instance
 * to ServicoLogDeRelacao, and copying first runs that setup, then CopyBy. A static method supplies
 * a fixed set of material-type numbers and labels that does not depend on any instance.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI.LogTables;

namespace GaldeZa.DI.FCI
{
    public class ConfiguracaoFCITipoMaterial : TableAdapter
    {
        #region Definição

        public struct Definition
        {
            public static readonly string TableName = "ConfiguracaoFCITipoMaterial";
        }

        #endregion

        #region Field's Names

        public struct FieldsName
        {
            public static readonly string Id = "Id";

            public static readonly string ConfiguracaoFCIId = "ConfiguracaoFCIId";

            public static readonly string Selecionado = "Selecionado";

            public static readonly string TipoMaterial = "TipoMaterial";

            public static readonly string Descricao = "Descricao";
        }

        #endregion

        #region Field's Description

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";

            public static readonly string ConfiguracaoFCIId = "ConfiguracaoFCIId";

            public static readonly string Selecionado = "Selecionado";

            public static readonly string TipoMaterial = "Tipo de Material";

            public static readonly string Descricao = "Descrição";
        }


        #endregion

        #region Private Fields

        /// <summary>
        /// Id gets the extra arguments 10, 0, true, true, while the other Int32 and Boolean columns
        /// pass only their DbType.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 10, 0, true, true);

        private readonly TableAdapterField _ConfiguracaoFCIId = new TableAdapterField(FieldsName.ConfiguracaoFCIId, FieldsDescription.ConfiguracaoFCIId, DbType.Int32);

        /// <summary>
        /// Selecionado is the only Boolean column here, and its property reads it with GetBool
        /// rather than GetInt32.
        /// </summary>
        private readonly TableAdapterField _Selecionado = new TableAdapterField(FieldsName.Selecionado, FieldsDescription.Selecionado, DbType.Boolean);

        /// <summary>
        /// TipoMaterial is stored as Int32, the same key type that GetInitialValues uses.
        /// </summary>
        private readonly TableAdapterField _TipoMaterial = new TableAdapterField(FieldsName.TipoMaterial, FieldsDescription.TipoMaterial, DbType.Int32);

        private readonly TableAdapterField _Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 240);

        #endregion

        public ConfiguracaoFCITipoMaterial()
            : base(Definition.TableName, false)
        {
            ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);
        }

        /// <summary>
        /// The source is copied only after this() has set up the base and called
        /// ServicoLogDeRelacao, so the copy is registered as well.
        /// </summary>
        public ConfiguracaoFCITipoMaterial(ConfiguracaoFCITipoMaterial configuracaoFCICfop)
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

        public bool Selecionado
        {
            get { return _Selecionado.GetBool(); }
            set { _Selecionado.Value = value; }
        }

        public int TipoMaterial
        {
            get { return _TipoMaterial.GetInt32(); }
            set { _TipoMaterial.Value = value; }
        }

        public string Descricao
        {
            get { return _Descricao.GetString(); }
            set { _Descricao.Value = value; }
        }

        #endregion

        #region Valores Iniciais.

        /// <summary>
        /// Builds a new dictionary on every call, so a caller that adds or removes entries does not
        /// change what later callers get. It holds 12 entries, with keys 0 through 10 and then 99,
        /// so the keys are not positions: Count is 12 but the largest key is 99. Reading key 11
        /// through 98 with the indexer throws KeyNotFoundException, so unknown numbers need
        /// TryGetValue or ContainsKey.
        /// </summary>
        public static Dictionary<int, string> GetInitialValues()
        {
            var values = new Dictionary<int, string>()
            {
                { 0, "Mercadoria para Revenda" },
                { 1, "Matéria-Prima" },
                { 2, "Embalagem" },
                { 3, "Produto em Processo" },
                { 4, "Produto Acabado" },
                { 5, "Subproduto" },
                { 6, "Produto Intermediário" },
                { 7, "Material de Uso e Consumo" },
                { 8, "Ativo Imobilizado" },
                { 9, "Serviços" },
                { 10, "Outros insumos" },
                { 99, "Outras" },
            };

            return values;
        }
        #endregion
    }
}
