/*
 * Maps a produced-item row to a database table named after the class, with each property reading
 * or writing one TableAdapterField bound to a name from FieldsName and a label from
 * FieldsDescription. Unlike the other models in this namespace, it carries no
 * BlocoKItensProduzidosId link and registers no event handlers. Saving or removing it therefore
 * touches only its own row. Besides the order, item code, name, quantity and recognition date,
 * each row stores Computador, Usuario and Entidade values.
 */
using System;
using System.Data;
using Obberel.DI;
using GaldeZa.DI.SpedFiscal.BlocoKImport.Models;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport.Models
{
    public class ItemProduzidoTerceiro : TableAdapter
    {
        /// <summary>
        /// Key column declared with the longer constructor. Its default is passed as (object)0,
        /// which boxes the zero explicitly, where the sibling models pass a bare 0.
        /// </summary>
        private TableAdapterField _Id = 
            new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, (object)0, true, true);
        /// <summary>
        /// Text column with the numeric setting 150. Usuario and Entidade below are plain Int32
        /// columns that this class stores as given without resolving them.
        /// </summary>
        private TableAdapterField _Computador = 
            new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 150);
        private TableAdapterField _Usuario = 
            new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, DbType.Int32);
        private TableAdapterField _Entidade = 
            new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
        /// <summary>
        /// Uses the setting 60, as the reprocessing models do, while InsumosConsumidos and
        /// ItensProduzidos use 30 for their order-code fields.
        /// </summary>
        private TableAdapterField _OrdemProducao = 
            new TableAdapterField(FieldsName.OrdemProducao, FieldsDescription.OrdemProducao, 60);
        /// <summary>
        /// DateTime column, read back through GetDateTime.
        /// </summary>
        private TableAdapterField _DataReconhecimentoProducao = 
            new TableAdapterField(FieldsName.DataReconhecimentoProducao, FieldsDescription.DataReconhecimentoProducao, DbType.DateTime);
        private TableAdapterField _CodigoItemProduzido = 
            new TableAdapterField(FieldsName.CodigoItemProduzido, FieldsDescription.CodigoItemProduzido, 60);
        private TableAdapterField _NomeItemProduzido = 
            new TableAdapterField(FieldsName.NomeItemProduzido, FieldsDescription.NomeItemProduzido, 200);
        private TableAdapterField _QuantidadeProduzida = 
            new TableAdapterField(FieldsName.QuantidadeProduzida, FieldsDescription.QuantidadeProduzida, DbType.Decimal);

        public struct Definition
        {
            /// <summary>
            /// Resolves to "ItemProduzidoTerceiro", so renaming the class renames the bound table.
            /// </summary>
            public static readonly string TableName = typeof(ItemProduzidoTerceiro).Name;
        }

        /// <summary>
        /// Column names, each equal to the property it backs. A change here changes the column the
        /// field maps to, not the property name.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string OrdemProducao = "OrdemProducao";
            public static readonly string DataReconhecimentoProducao = "DataReconhecimentoProducao";
            public static readonly string CodigoItemProduzido = "CodigoItemProduzido";
            public static readonly string NomeItemProduzido = "NomeItemProduzido";
            public static readonly string QuantidadeProduzida = "QuantidadeProduzida";
        }

        /// <summary>
        /// Display labels for the same columns, kept separate so a label can change without
        /// touching the column.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuário";
            public static readonly string Entidade = "Entidade";
            public static readonly string OrdemProducao = "Ordem Produção";
            public static readonly string DataReconhecimentoProducao = "Data Reconhecimento Produção";
            public static readonly string CodigoItemProduzido = "Código Item Produzido";
            public static readonly string NomeItemProduzido = "Nome Item Produzido";
            public static readonly string QuantidadeProduzida = "Quantidade Produzida";
        }

        /// <summary>
        /// Only passes the table name and the false flag to the base. No handler is attached, so
        /// add, update and remove run without the child-saving hooks that ItensProduzidos uses.
        /// </summary>
        public ItemProduzidoTerceiro()
            : base(ItemProduzidoTerceiro.Definition.TableName, false)
        {
        }

        /// <summary>
        /// Runs the default constructor first so the base is bound to its table, then takes values
        /// from the given instance through CopyBy.
        /// </summary>
        public ItemProduzidoTerceiro(ItemProduzidoTerceiro itemProduzidoTerceiro)
            : this()
        {
            this.CopyBy(itemProduzidoTerceiro);
        }

        #region Propriedades

        public Int32 Id
        {
            get { return this._Id.GetInt32(); }
            set { this._Id.Value = value; }
        }
        public String Computador
        {
            get { return this._Computador.GetString(); }
            set { this._Computador.Value = value; }
        }
        public Int32 Usuario
        {
            get { return this._Usuario.GetInt32(); }
            set { this._Usuario.Value = value; }
        }
        public Int32 Entidade
        {
            get { return this._Entidade.GetInt32(); }
            set { this._Entidade.Value = value; }
        }
        public String OrdemProducao
        {
            get { return this._OrdemProducao.GetString(); }
            set { this._OrdemProducao.Value = value; }
        }
        public DateTime DataReconhecimentoProducao
        {
            get { return this._DataReconhecimentoProducao.GetDateTime(); }
            set { this._DataReconhecimentoProducao.Value = value; }
        }
        public String CodigoItemProduzido
        {
            get { return this._CodigoItemProduzido.GetString(); }
            set { this._CodigoItemProduzido.Value = value; }
        }
        public String NomeItemProduzido
        {
            get { return this._NomeItemProduzido.GetString(); }
            set { this._NomeItemProduzido.Value = value; }
        }
        /// <summary>
        /// Decimal column, read back through GetDecimal; no range check is made here.
        /// </summary>
        public Decimal QuantidadeProduzida
        {
            get { return this._QuantidadeProduzida.GetDecimal(); }
            set { this._QuantidadeProduzida.Value = value; }
        }
        #endregion
    }
}
