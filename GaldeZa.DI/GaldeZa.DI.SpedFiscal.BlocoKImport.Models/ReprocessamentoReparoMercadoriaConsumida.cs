/*
 * Maps a row of consumed and returned quantities for an item under a production order to a
 * database table named after the class. Each property reads or writes one TableAdapterField. It
 * links to ItensProduzidos through BlocoKItensProduzidosId. However, ItensProduzidos as shown
 * loads and saves only InsumosConsumidos, so rows of this type are read, saved and removed on
 * their own. No event handlers or copy constructor are defined.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport.Models
{
    public class ReprocessamentoReparoMercadoriaConsumida : TableAdapter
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
        /// Consumed and returned quantities are separate decimal columns. Nothing here relates one
        /// to the other, so each is stored as given.
        /// </summary>
        private TableAdapterField m_QuantidadeConsumida =
          new TableAdapterField(FieldsName.QuantidadeConsumida, FieldsDescription.QuantidadeConsumida, DbType.Decimal);
        private TableAdapterField m_QuantidadeRetornada =
          new TableAdapterField(FieldsName.QuantidadeRetornada, FieldsDescription.QuantidadeRetornada, DbType.Decimal);

        public struct Definition
        {
            /// <summary>
            /// Resolves to "ReprocessamentoReparoMercadoriaConsumida", so renaming the class
            /// renames the bound table.
            /// </summary>
            public static readonly string TableName = typeof(ReprocessamentoReparoMercadoriaConsumida).Name;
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
            public static readonly string QuantidadeConsumida = "QuantidadeConsumida";
            public static readonly string QuantidadeRetornada = "QuantidadeRetornada";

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
            public static readonly string QuantidadeConsumida =  "Quantidade consumida – saída do estoque";
            public static readonly string QuantidadeRetornada = "Quantidade retornada – entrada em estoque";

        }

        /// <summary>
        /// Only binds the base to its table; with no handlers attached, add, update and remove run
        /// without any extra steps.
        /// </summary>
        public ReprocessamentoReparoMercadoriaConsumida()
            : base(ReprocessamentoReparoMercadoriaConsumida.Definition.TableName, false)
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
        public decimal QuantidadeConsumida
        {
            get { return this.m_QuantidadeConsumida.GetDecimal(); }
            set { this.m_QuantidadeConsumida.Value = value; }
        }
        public decimal QuantidadeRetornada
        {
            get { return this.m_QuantidadeRetornada.GetDecimal(); }
            set { this.m_QuantidadeRetornada.Value = value; }
        }

        #endregion
    }
}
