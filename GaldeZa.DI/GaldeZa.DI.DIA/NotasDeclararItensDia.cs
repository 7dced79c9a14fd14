/*
 * Maps one item row of the NotasDeclararItensDia table onto typed properties. Each property is
 * backed by a TableAdapterField, which takes its column name from FieldsName and its label from
 * FieldsDescription. After the base adapter raises OnAfterSelect, PreencherLinhas loads the
 * related NotasDeclararItensProdAcabadosDia rows into ProdutosAcabados. Those rows are matched on
 * this item's CodProdutoNfe and NotasDeclararDiaID. The child list therefore depends on those two
 * columns being filled first, and it is kept apart from the column fields.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.DIA
{
    public class NotasDeclararItensDia : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with the extra numeric and boolean arguments. The others pass
        /// a name, a description and either a DbType or, for the columns read through GetString,
        /// the overload that takes 200 in place of a DbType.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_NotasDeclararDiaID = new TableAdapterField(FieldsName.NotasDeclararDiaID, FieldsDescription.NotasDeclararDiaID, DbType.Int32);
        private TableAdapterField m_OrdemNotasDeclarar = new TableAdapterField(FieldsName.OrdemNotasDeclarar, FieldsDescription.OrdemNotasDeclarar, DbType.Int32);
        private TableAdapterField m_Ordem = new TableAdapterField(FieldsName.Ordem, FieldsDescription.Ordem, DbType.Int32);
        private TableAdapterField m_CodProdutoNfe = new TableAdapterField(FieldsName.CodProdutoNfe, FieldsDescription.CodProdutoNfe, 200);
        private TableAdapterField m_DescricaoProduto = new TableAdapterField(FieldsName.DescricaoProduto, FieldsDescription.DescricaoProduto, 200);
        private TableAdapterField m_CodOrigem = new TableAdapterField(FieldsName.CodOrigem, FieldsDescription.CodOrigem, 200);
        private TableAdapterField m_CodPais = new TableAdapterField(FieldsName.CodPais, FieldsDescription.CodPais, 200);
        private TableAdapterField m_DescricaoPais = new TableAdapterField(FieldsName.DescricaoPais, FieldsDescription.DescricaoPais, 200);
        private TableAdapterField m_CodEan = new TableAdapterField(FieldsName.CodEan, FieldsDescription.CodEan, 200);
        private TableAdapterField m_CodNcm = new TableAdapterField(FieldsName.CodNcm, FieldsDescription.CodNcm, 200);
        /// <summary>
        /// ValorItem and ValorMultiplicador are the only decimal columns, and their properties read
        /// them back through GetDecimal.
        /// </summary>
        private TableAdapterField m_ValorItem = new TableAdapterField(FieldsName.ValorItem, FieldsDescription.ValorItem, DbType.Decimal);
        private TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, FieldsDescription.ItemCode, 200);
        private TableAdapterField m_ItemName = new TableAdapterField(FieldsName.ItemName, FieldsDescription.ItemName, 200);
        private TableAdapterField m_DocLineId = new TableAdapterField(FieldsName.DocLineId, FieldsDescription.DocLineId, DbType.Int32);
        private TableAdapterField m_CodTributacao = new TableAdapterField(FieldsName.CodTributacao, FieldsDescription.CodTributacao, 200);
        private TableAdapterField m_DescTributacao = new TableAdapterField(FieldsName.DescTributacao, FieldsDescription.DescTributacao, 200);
        private TableAdapterField m_IndiceCodGeralProduto = new TableAdapterField(FieldsName.IndiceCodGeralProduto, FieldsDescription.IndiceCodGeralProduto, DbType.Int32);
        private TableAdapterField m_ProdutoAcabado = new TableAdapterField(FieldsName.ProdutoAcabado, FieldsDescription.ProdutoAcabado, 200);
        private TableAdapterField m_NcmProdutoAcabado = new TableAdapterField(FieldsName.NcmProdutoAcabado, FieldsDescription.NcmProdutoAcabado, 200);
        private TableAdapterField m_ValorMultiplicador = new TableAdapterField(FieldsName.ValorMultiplicador, FieldsDescription.ValorMultiplicador, DbType.Decimal);


        /// <summary>
        /// Passes the table name and false to the base adapter, then prepares the child list and
        /// hooks the select event.
        /// </summary>
        public NotasDeclararItensDia() :
            base(Definition.TableName, false)
        {
            // Makes sure ProdutosAcabados is an empty list rather than null, so code that
            // enumerates it before any select sees no items instead of throwing.
            if (this.ProdutosAcabados == null)
            {
                ProdutosAcabados = new List<NotasDeclararItensProdAcabadosDia>();
            }
            // Ties the reload of child rows to every completed select; without this hook,
            // ProdutosAcabados would stay empty after an item is loaded from the database.
            OnAfterSelect += new TableAdapterEventHandler(NotasDeclararItensDia_OnAfterSelect);

        }

        /// <summary>
        /// Chains to the default constructor first, so the list and the event hook exist before
        /// CopyBy takes values from the given instance.
        /// </summary>
        public NotasDeclararItensDia(NotasDeclararItensDia pNotasDeclararItensDia) :
            this()
        {
            CopyBy(pNotasDeclararItensDia);
        }

        /// <summary>
        /// Runs after a select has filled the column fields, which is when CodProdutoNfe and
        /// NotasDeclararDiaID hold the values the child query needs.
        /// </summary>
        private void NotasDeclararItensDia_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            PreencherLinhas();
        }

        /// <summary>
        /// Replaces ProdutosAcabados with whatever DBTaxOne.GetAll returns for two filter pairs. It
        /// can also be called directly to refresh the list after either key property changes. For
        /// example, an item with CodProdutoNfe "P10" and NotasDeclararDiaID 7 passes the pairs
        /// (CodProdutoNfe, "P10") and (NotasDeclararDiaID, 7).
        /// </summary>
        public void PreencherLinhas()
        {
            // The keys come from the child class's FieldsName, so they name columns of the child
            // table, while the values are read from this item's current fields.
            this.ProdutosAcabados = DBTaxOne.GetAll<NotasDeclararItensProdAcabadosDia>(
                new KeyValuePair<string, object>(NotasDeclararItensProdAcabadosDia.FieldsName.CodProdutoNfe, this.CodProdutoNfe),
                new KeyValuePair<string, object>(NotasDeclararItensProdAcabadosDia.FieldsName.NotasDeclararDiaID, this.NotasDeclararDiaID));
        }
        #region Definitions
        /// <summary>
        /// Holds the table name handed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "NotasDeclararItensDia";
        }

        /// <summary>
        /// Lists the column names each TableAdapterField is bound to. PreencherLinhas also filters
        /// on the matching child names, so renaming a string here detaches its property from the
        /// stored column.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string NotasDeclararDiaID = "NotasDeclararDiaID";
            public static readonly string OrdemNotasDeclarar = "OrdemNotasDeclarar";
            public static readonly string Ordem = "Ordem";
            public static readonly string CodProdutoNfe = "CodProdutoNfe";
            public static readonly string DescricaoProduto = "DescricaoProduto";
            public static readonly string CodOrigem = "CodOrigem";
            public static readonly string CodPais = "CodPais";
            public static readonly string DescricaoPais = "DescricaoPais";
            public static readonly string CodEan = "CodEan";
            public static readonly string CodNcm = "CodNcm";
            public static readonly string ValorItem = "ValorItem";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string ItemName = "ItemName";
            public static readonly string DocLineId = "DocLineId";
            public static readonly string CodTributacao = "CodTributacao";
            public static readonly string DescTributacao = "DescTributacao";
            public static readonly string IndiceCodGeralProduto = "IndiceCodGeralProduto";
            public static readonly string ProdutoAcabado = "ProdutoAcabado";
            public static readonly string NcmProdutoAcabado = "NcmProdutoAcabado";
            public static readonly string ValorMultiplicador = "ValorMultiplicador";
        }

        /// <summary>
        /// Holds the Portuguese display labels passed to each field alongside its name; each entry
        /// must stay paired with the FieldsName entry of the same member name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string NotasDeclararDiaID = "Nf-e";
            public static readonly string OrdemNotasDeclarar = "Ordem Nf-e";
            public static readonly string Ordem = "Ordem do Item";
            public static readonly string CodProdutoNfe = "Código do Produto Nf-e";
            public static readonly string DescricaoProduto = "Descrição do Produto";
            public static readonly string CodOrigem = "Codigo Origem";
            public static readonly string CodPais = "Cód. País";
            public static readonly string DescricaoPais = "Pais";
            public static readonly string CodEan = "Código do Ean";
            public static readonly string CodNcm = "Código NCM";
            public static readonly string ValorItem = "Valor do Item";
            public static readonly string ItemCode = "Código do Item";
            public static readonly string ItemName = "Nome do Item";
            public static readonly string DocLineId = "Linha";
            public static readonly string CodTributacao = "Código tributo";
            public static readonly string DescTributacao = "Descrição Tributo";
            public static readonly string IndiceCodGeralProduto = "Indice Cod Geral Produto";
            public static readonly string ProdutoAcabado = "Cód. Produto Acabado";
            public static readonly string NcmProdutoAcabado = "NCM Produto Acabado";
            public static readonly string ValorMultiplicador = "Valor Multiplicador";
        }

        #endregion

        #region Properties
        /// <summary>
        /// Every property below reads its field through the typed getter that matches the field's
        /// declared type. Each setter writes by assigning the raw value to the field's Value.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { this.m_Id.Value = value; }
        }


        public int NotasDeclararDiaID
        {
            get { return m_NotasDeclararDiaID.GetInt32(); }
            set { this.m_NotasDeclararDiaID.Value = value; }
        }

        public int OrdemNotasDeclarar
        {
            get { return m_OrdemNotasDeclarar.GetInt32(); }
            set { this.m_OrdemNotasDeclarar.Value = value; }
        }


        public int Ordem
        {
            get { return m_Ordem.GetInt32(); }
            set { this.m_Ordem.Value = value; }
        }

        public string CodProdutoNfe
        {
            get { return m_CodProdutoNfe.GetString(); }
            set { this.m_CodProdutoNfe.Value = value; }
        }

        public string CodOrigem
        {
            get { return m_CodOrigem.GetString(); }
            set { this.m_CodOrigem.Value = value; }
        }


        public string CodPais
        {
            get { return m_CodPais.GetString(); }
            set { this.m_CodPais.Value = value; }
        }

        public string DescricaoPais
        {
            get { return m_DescricaoPais.GetString(); }
            set { this.m_DescricaoPais.Value = value; }
        }

        public string DescricaoProduto
        {
            get { return m_DescricaoProduto.GetString(); }
            set { this.m_DescricaoProduto.Value = value; }
        }

        public string CodEan
        {
            get { return m_CodEan.GetString(); }
            set { this.m_CodEan.Value = value; }
        }

        public string CodNcm
        {
            get { return m_CodNcm.GetString(); }
            set { this.m_CodNcm.Value = value; }
        }

        public decimal ValorItem
        {
            get { return m_ValorItem.GetDecimal(); }
            set { this.m_ValorItem.Value = value; }
        }

        public string ItemCode
        {
            get { return m_ItemCode.GetString(); }
            set { this.m_ItemCode.Value = value; }
        }

        public string ItemName
        {
            get { return m_ItemName.GetString(); }
            set { this.m_ItemName.Value = value; }
        }

        public int DocLineId
        {
            get { return m_DocLineId.GetInt32(); }
            set { this.m_DocLineId.Value = value; }
        }

        public string CodTributacao
        {
            get { return m_CodTributacao.GetString(); }
            set { this.m_CodTributacao.Value = value; }
        }

        public string DescTributacao
        {
            get { return m_DescTributacao.GetString(); }
            set { this.m_DescTributacao.Value = value; }
        }

        public int IndiceCodGeralProduto
        {
            get { return m_IndiceCodGeralProduto.GetInt32(); }
            set { this.m_IndiceCodGeralProduto.Value = value; }
        }

        public string ProdutoAcabado
        {
            get { return m_ProdutoAcabado.GetString(); }
            set { this.m_ProdutoAcabado.Value = value; }
        }

        public string NcmProdutoAcabado
        {
            get { return m_NcmProdutoAcabado.GetString(); }
            set { this.m_NcmProdutoAcabado.Value = value; }
        }

        public decimal ValorMultiplicador
        {
            get { return m_ValorMultiplicador.GetDecimal(); }
            set { this.m_ValorMultiplicador.Value = value; }
        }


        /// <summary>
        /// Plain auto-property rather than a TableAdapterField, so it is not one of the table's
        /// columns. Its contents come from PreencherLinhas or from whatever code assigns it.
        /// </summary>
        public List<NotasDeclararItensProdAcabadosDia> ProdutosAcabados { get; set; }


        #endregion

    }
}
