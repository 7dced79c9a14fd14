/*
 * Maps one consumed-input row under a production-order record to a database table. Each private
 * TableAdapterField pairs a column name from FieldsName with a label from FieldsDescription, and
 * each public property reads or writes one of those fields. Rows are tied to their parent through
 * BlocoKItensProduzidosId. ItensProduzidos fills that column with its own Id, saves these rows in
 * bulk, and reloads them by filtering on the same column. Add and update both pass through the
 * Validacaoes handler registered in the constructor.
 */
using Obberel.DI;
using System;
using System.Data;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport.Models
{
    public class InsumosConsumidos : TableAdapter
    {
        /// <summary>
        /// Key column, and the only field here built with the longer constructor (11, 0, true,
        /// true), so any change to how the key is declared belongs on this line.
        /// </summary>
        private TableAdapterField m_Id =
            new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Parent link holding the Id of the owning ItensProduzidos row. That class overwrites it
        /// with its own Id after every add or update of the parent, so a value set here by hand
        /// does not survive a parent save.
        /// </summary>
        private TableAdapterField m_BlocoKItensProduzidosId =
            new TableAdapterField(FieldsName.BlocoKItensProduzidosId, FieldsDescription.BlocoKItensProduzidosId, DbType.Int32);
        private TableAdapterField m_DataSaida =
            new TableAdapterField(FieldsName.DataSaida, FieldsDescription.DataSaida, DbType.DateTime);
        /// <summary>
        /// Text columns take a number in place of a DbType. Here OrdemProducao uses 30, while
        /// ItemProduzidoTerceiro and the reprocessing models declare their OrdemProducao with 60.
        /// </summary>
        private TableAdapterField m_OrdemProducao =
            new TableAdapterField(FieldsName.OrdemProducao, FieldsDescription.OrdemProducao, 30);
        private TableAdapterField m_CodigoItem =
          new TableAdapterField(FieldsName.CodigoItem, FieldsDescription.CodigoItem, 60);
        private TableAdapterField m_NomeItem =
          new TableAdapterField(FieldsName.NomeItem, FieldsDescription.NomeItem, 240);
        private TableAdapterField m_QuantidadeConsumida =
          new TableAdapterField(FieldsName.QuantidadeConsumida, FieldsDescription.QuantidadeConsumida, DbType.Decimal);
        private TableAdapterField m_CodigoInsumoSubstituido =
          new TableAdapterField(FieldsName.CodigoInsumoSubstituido, FieldsDescription.CodigoInsumoSubstituido, 60);
        private TableAdapterField m_NomeInsumoSubstituido =
          new TableAdapterField(FieldsName.NomeInsumoSubstituido, FieldsDescription.NomeInsumoSubstituido, 240);
        private TableAdapterField m_TipoOperacao =
          new TableAdapterField(FieldsName.TipoOperacao, FieldsDescription.TipoOperacao, 1);

        public struct Definition
        {
            /// <summary>
            /// Resolves by reflection to "InsumosConsumidos", so renaming the class also renames
            /// the table the base adapter is bound to.
            /// </summary>
            public static readonly string TableName = typeof(InsumosConsumidos).Name;
        }

        /// <summary>
        /// Column names, each equal to the property it backs. ItensProduzidos reads
        /// BlocoKItensProduzidosId from here to build its load filter, so changing that value
        /// changes the query too.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoKItensProduzidosId = "BlocoKItensProduzidosId";
            public static readonly string DataSaida = "DataSaida";
            public static readonly string OrdemProducao = "OrdemProducao";
            public static readonly string CodigoItem = "CodigoItem";
            public static readonly string NomeItem = "NomeItem";
            public static readonly string QuantidadeConsumida = "QuantidadeConsumida";
            public static readonly string CodigoInsumoSubstituido = "CodigoInsumoSubstituido";
            public static readonly string NomeInsumoSubstituido = "NomeInsumoSubstituido";
            public static readonly string TipoOperacao = "TipoOperacao";
        }
        /// <summary>
        /// Display labels for the same columns, kept apart from the names so a label can change
        /// without touching the column it describes.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string BlocoKItensProduzidosId = "BlocoKItensProduzidosId";
            public static readonly string DataSaida = "Data de Saída";
            public static readonly string OrdemProducao = "Código da OP";
            public static readonly string CodigoItem = "Código do Item insumo";
            public static readonly string NomeItem = "Descrição";
            public static readonly string QuantidadeConsumida =  "Quantidade Consumida";
            public static readonly string CodigoInsumoSubstituido = "Código do Insumo que foi substituído";
            public static readonly string NomeInsumoSubstituido = "Descrição";
            public static readonly string TipoOperacao = "Tipo Operação";
        }

        /// <summary>
        /// The same Validacaoes handler is registered for both the before-add and before-update
        /// events, so any check placed there applies to inserts and updates alike.
        /// </summary>
        public InsumosConsumidos()
            : base(InsumosConsumidos.Definition.TableName, false)
        {
            base.OnBeforeAdd += Validacaoes;
            base.OnBeforeUpdate += Validacaoes;
        }

        private void Validacaoes(object sender, TableAdapterEventArgs e)
        {

        }

        /// <summary>
        /// Runs the default constructor first so the table name and both event handlers are in
        /// place, then takes values from the given instance through CopyBy.
        /// </summary>
        public InsumosConsumidos(InsumosConsumidos pBlocoKInsumosConsumidos)
            : this()
        {
            this.CopyBy(pBlocoKInsumosConsumidos);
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
        /// <summary>
        /// DateTime column, read back through GetDateTime.
        /// </summary>
        public DateTime DataSaida
        {
            get { return this.m_DataSaida.GetDateTime(); }
            set { this.m_DataSaida.Value = value; }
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
        /// Decimal column, read back through GetDecimal; nothing in this class restricts its sign
        /// or size.
        /// </summary>
        public decimal QuantidadeConsumida
        {
            get { return this.m_QuantidadeConsumida.GetDecimal(); }
            set { this.m_QuantidadeConsumida.Value = value; }
        }
        public string CodigoInsumoSubstituido
        {
            get { return this.m_CodigoInsumoSubstituido.GetString(); }
            set { this.m_CodigoInsumoSubstituido.Value = value; }
        }
        public string NomeInsumoSubstituido
        {
            get { return this.m_NomeInsumoSubstituido.GetString(); }
            set { this.m_NomeInsumoSubstituido.Value = value; }
        }
        /// <summary>
        /// Declared with the numeric setting 1, the same setting TipoOperacao has on
        /// ItensProduzidos.
        /// </summary>
        public string TipoOperacao
        {
            get { return this.m_TipoOperacao.GetString(); }
            set { this.m_TipoOperacao.Value = value; }
        }
        #endregion
    }
}
