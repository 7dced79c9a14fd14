/*
 * Maps a row recording an item's exit and its return to stock under a production order to a
 * database table named after the class. Each property reads or writes one TableAdapterField. The
 * exit and the return each have their own date and quantity column. It links to ItensProduzidos
 * through BlocoKItensProduzidosId, but that class as shown cascades only InsumosConsumidos, so
 * these rows are saved and removed on their own. No event handlers or copy constructor are
 * defined.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport.Models
{
    public class ReprocessamentoReparoProduto : TableAdapter
    {
        /// <summary>
        /// Key column declared with the longer constructor (11, 0, true, true), as in the other
        /// models.
        /// </summary>
        private TableAdapterField m_Id =
            new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Holds the Id of an ItensProduzidos row; nothing in this class fills it, so callers must
        /// set it before saving.
        /// </summary>
        private TableAdapterField m_BlocoKItensProduzidosId =
            new TableAdapterField(FieldsName.BlocoKItensProduzidosId, FieldsDescription.BlocoKItensProduzidosId, DbType.Int32);
        private TableAdapterField m_OrdemProducao =
            new TableAdapterField(FieldsName.OrdemProducao, FieldsDescription.OrdemProducao, 60);
        private TableAdapterField m_CodigoItem =
          new TableAdapterField(FieldsName.CodigoItem, FieldsDescription.CodigoItem, 60);
        private TableAdapterField m_NomeItem =
          new TableAdapterField(FieldsName.NomeItem, FieldsDescription.NomeItem, 240);
        /// <summary>
        /// The exit date and the return date are independent DateTime columns. Nothing here checks
        /// that the return follows the exit.
        /// </summary>
        private TableAdapterField m_DataSaida =
          new TableAdapterField(FieldsName.DataSaida, FieldsDescription.DataSaida, DbType.DateTime);
        private TableAdapterField m_QuantidadeSaida =
          new TableAdapterField(FieldsName.QuantidadeSaida, FieldsDescription.QuantidadeSaida, DbType.Decimal);
        private TableAdapterField m_DataRetornoEstoque =
          new TableAdapterField(FieldsName.DataRetornoEstoque, FieldsDescription.DataRetornoEstoque, DbType.DateTime);
        /// <summary>
        /// Decimal column paired with DataRetornoEstoque. No check ties it to QuantidadeSaida, so
        /// each is stored as given.
        /// </summary>
        private TableAdapterField m_QuantidadeRetornoEstoque =
          new TableAdapterField(FieldsName.QuantidadeRetornoEstoque, FieldsDescription.QuantidadeRetornoEstoque, DbType.Decimal);

        public struct Definition
        {
            /// <summary>
            /// Resolves to "ReprocessamentoReparoProduto", so renaming the class renames the bound
            /// table.
            /// </summary>
            public static readonly string TableName = typeof(ReprocessamentoReparoProduto).Name;
        }

        /// <summary>
        /// Column names, each equal to the property it backs.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoKItensProduzidosId = "BlocoKItensProduzidosId";
            public static readonly string OrdemProducao = "OrdemProducao";
            public static readonly string CodigoItem = "CodigoItem";
            public static readonly string NomeItem = "NomeItem";
            public static readonly string DataSaida = "DataSaida";
            public static readonly string QuantidadeSaida = "QuantidadeSaida";
            public static readonly string DataRetornoEstoque = "DataRetornoEstoque";
            public static readonly string QuantidadeRetornoEstoque = "QuantidadeRetornoEstoque";
        }
        /// <summary>
        /// Display labels for the same columns, kept separate so a label can change without
        /// touching the column.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string BlocoKItensProduzidosId = "BlocoKItensProduzidosId";
            public static readonly string OrdemProducao = "Ordem Produção";
            public static readonly string CodigoItem = "Código do Item insumo";
            public static readonly string NomeItem = "Descrição";
            public static readonly string DataSaida =  "Data de Saída";
            public static readonly string QuantidadeSaida = "Quantidade de Saída";
            public static readonly string DataRetornoEstoque = "Data de Retorno ao Estoque (entrada)";
            public static readonly string QuantidadeRetornoEstoque = "Quantidade de Retorno ao Estoque (entrada)";

        }

        /// <summary>
        /// Only binds the base to its table; with no handlers attached, add, update and remove run
        /// without any extra steps.
        /// </summary>
        public ReprocessamentoReparoProduto()
            : base(ReprocessamentoReparoProduto.Definition.TableName, false)
        {
        }
        #region Propriedades

        public int Id
        {
            get { return this.m_Id.GetInt32(); }
            set { this.m_Id.Value = value; }
        }
        public int BlocoKItensProduzidosId
        {
            get { return this.m_BlocoKItensProduzidosId.GetInt32(); }
            set { this.m_BlocoKItensProduzidosId.Value = value; }
        }
        public string OrdemProducao
        {
            get { return this.m_OrdemProducao.GetString(); }
            set { this.m_OrdemProducao.Value = value; }
        }
        public string CodigoItem
        {
            get { return this.m_CodigoItem.GetString(); }
            set { this.m_CodigoItem.Value = value; }
        }
        public string NomeItem
        {
            get { return this.m_NomeItem.GetString(); }
            set { this.m_NomeItem.Value = value; }
        }
        /// <summary>
        /// Written out as System.DateTime because this file imports only Obberel.DI and
        /// System.Data.
        /// </summary>
        public System.DateTime DataSaida
        {
            get { return this.m_DataSaida.GetDateTime(); }
            set { this.m_DataSaida.Value = value; }
        }
        public decimal QuantidadeSaida
        {
            get { return this.m_QuantidadeSaida.GetDecimal(); }
            set { this.m_QuantidadeSaida.Value = value; }
        }
        /// <summary>
        /// DateTime column, read back through GetDateTime, like DataSaida.
        /// </summary>
        public System.DateTime DataRetornoEstoque
        {
            get { return this.m_DataRetornoEstoque.GetDateTime(); }
            set { this.m_DataRetornoEstoque.Value = value; }
        }
        /// <summary>
        /// Decimal column, read back through GetDecimal.
        /// </summary>
        public decimal QuantidadeRetornoEstoque
        {
            get { return this.m_QuantidadeRetornoEstoque.GetDecimal(); }
            set { this.m_QuantidadeRetornoEstoque.Value = value; }
        }

        #endregion
    }
}
