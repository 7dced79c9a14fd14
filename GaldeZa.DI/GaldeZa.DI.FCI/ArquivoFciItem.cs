/*
 * Maps one row of the ArquivoFciItem table onto a TableAdapter subclass. Each column gets a name
 * constant, a display label and a private TableAdapterField, and the typed properties read and
 * write those fields. The constructor hooks the adapter's select, add and update events so the
 * item's ArquivoFciItemHistorico lines follow it. After a select they are reloaded through
 * CarregarHistorico. After an add or update they are stamped with the current ArquivoFciId and
 * passed to SaveLines. Historicos is the state those handlers share, and it starts as an empty
 * list so a new item can be saved before anything was loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.FCI

{
    public class ArquivoFciItem : TableAdapter

    {
        #region Definition

        public struct Definition

        {
            #region Methods
            /// <summary>
            /// Passed as the table name to the TableAdapter base constructor.
            /// </summary>
            public static readonly string TableName = "ArquivoFciItem";
            #endregion
        }

        /// <summary>
        /// Column names. Each TableAdapterField below is built from the matching entry here and in
        /// FieldsDescription; CarregarHistorico filters with the history class's own FieldsName,
        /// not these.
        /// </summary>
        public struct FieldsName

        {
            #region Properties
            public static readonly string Id = "Id";
            public static readonly string ArquivoFciId = "ArquivoFciId";
            public static readonly string CodigoMercadoria = "CodigoMercadoria";
            public static readonly string DescricaoItem = "DescricaoItem";
            public static readonly string CodigoNcm = "CodigoNcm";
            public static readonly string CodigoGtin = "CodigoGtin";
            public static readonly string UnidadeSap = "UnidadeSap";
            public static readonly string UnidadeFciId = "UnidadeFciId";
            public static readonly string Unidade = "Unidade";
            public static readonly string ValorSaidaInterestadual = "ValorSaidaInterestadual";
            public static readonly string ValorParcelaImportada = "ValorParcelaImportada";
            public static readonly string ConteudoImportacao = "ConteudoImportacao";
            public static readonly string CodigoFci = "CodigoFci";
            public static readonly string FonteDoProduto = "FonteDoProduto";
            public static readonly string FonteDoProdutoAtual = "FonteDoProdutoAtual";
            public static readonly string OrigemCalculo = "OrigemCalculo";
            public static readonly string PeriodoSaida = "PeriodoSaida";
            public static readonly string OrigemCusto = "OrigemCusto";
            public static readonly string OrigemDeposito = "OrigemDeposito";
            #endregion
        }

        /// <summary>
        /// Portuguese labels paired with the column names. A label can differ from its name:
        /// OrigemCalculo is labelled "Origem Saída".
        /// </summary>
        public struct FieldsDescription

        {
            #region Properties
            public static readonly string Id = "Id";
            public static readonly string ArquivoFciId = "Arquivo FCI";
            public static readonly string CodigoMercadoria = "Código da Mercadoria";
            public static readonly string DescricaoItem = "Descrição do Item";
            public static readonly string CodigoNcm = "Código NCM";
            public static readonly string CodigoGtin = "Código GTIN";
            public static readonly string UnidadeSap = "Unidade de Estoque SAP";
            public static readonly string UnidadeFciId = "Unidade FCI";
            public static readonly string Unidade = "Unidade";

            public static readonly string ValorSaidaInterestadual =
                "Valor Total Saída Interestadual";

            public static readonly string ValorParcelaImportada = "Valor Parcela Importada";

            public static readonly string ConteudoImportacao =
                "Conteúdo de Importacao";

            public static readonly string CodigoFci = "Código do FCI";

            public static readonly string FonteDoProduto = "Fonte do Produto";
            public static readonly string FonteDoProdutoAtual = "Fonte do Produto Atual";
            public static readonly string OrigemCalculo = "Origem Saída";
            public static readonly string PeriodoSaida = "Período Saída";
            public static readonly string OrigemCusto = "Origem Custo";
            public static readonly string OrigemDeposito = "Origem Depósito";
            #endregion
        }

        /// <summary>
        /// Id is the only field built with the (DbType, 10, 0, true, true) overload; every other
        /// field passes either just a DbType or just a number.
        /// </summary>
        private readonly TableAdapterField m_Id =
            new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 10, 0, true,
                true);

        private readonly TableAdapterField m_ArquivoFciId =
            new TableAdapterField(FieldsName.ArquivoFciId, FieldsDescription.ArquivoFciId,
                DbType.Int32);

        /// <summary>
        /// Text columns pass a bare number instead of a DbType: 50 here, 254 for the description
        /// and GTIN, and 2 for the two product-source fields.
        /// </summary>
        private readonly TableAdapterField m_CodigoMercadoria =
            new TableAdapterField(FieldsName.CodigoMercadoria, FieldsDescription.CodigoMercadoria,
                50);

        private readonly TableAdapterField m_DescricaoItem =
            new TableAdapterField(FieldsName.DescricaoItem, FieldsDescription.DescricaoItem,
                254);

        private readonly TableAdapterField m_CodigoNcm =
            new TableAdapterField(FieldsName.CodigoNcm, FieldsDescription.CodigoNcm, 12);

        private readonly TableAdapterField m_CodigoGtin =
            new TableAdapterField(FieldsName.CodigoGtin, FieldsDescription.CodigoGtin,
                254);

        private readonly TableAdapterField m_UnidadeSap =
            new TableAdapterField(FieldsName.UnidadeSap, FieldsDescription.UnidadeSap,
                10);

        private readonly TableAdapterField m_UnidadeFciId =
            new TableAdapterField(FieldsName.UnidadeFciId, FieldsDescription.UnidadeFciId,
                DbType.Int32);

        private readonly TableAdapterField m_Unidade =
            new TableAdapterField(FieldsName.Unidade, FieldsDescription.Unidade, 10);

        /// <summary>
        /// ValorSaidaInterestadual, ValorParcelaImportada and ConteudoImportacao are the only
        /// Decimal fields, and their properties read them with GetDecimal.
        /// </summary>
        private readonly TableAdapterField m_ValorSaidaInterestadual =
            new TableAdapterField(FieldsName.ValorSaidaInterestadual,
                FieldsDescription.ValorSaidaInterestadual, DbType.Decimal);

        private readonly TableAdapterField m_ValorParcelaImportada =
            new TableAdapterField(FieldsName.ValorParcelaImportada,
                FieldsDescription.ValorParcelaImportada, DbType.Decimal);

        private readonly TableAdapterField m_ConteudoImportacao =
            new TableAdapterField(FieldsName.ConteudoImportacao,
                FieldsDescription.ConteudoImportacao, DbType.Decimal);

        private readonly TableAdapterField m_CodigoFci =
            new TableAdapterField(FieldsName.CodigoFci, FieldsDescription.CodigoFci,
                36);

        private readonly TableAdapterField m_FonteDoProduto =
            new TableAdapterField(FieldsName.FonteDoProduto, FieldsDescription.FonteDoProduto, 2);

        private readonly TableAdapterField m_FonteDoProdutoAtual =
            new TableAdapterField(FieldsName.FonteDoProdutoAtual, FieldsDescription.FonteDoProdutoAtual, 2);

        /// <summary>
        /// OrigemCalculo and OrigemCusto are Int32, while OrigemDeposito is declared with the
        /// number 50 like the text fields and read with GetString.
        /// </summary>
        private readonly TableAdapterField m_OrigemCalculo =
            new TableAdapterField(FieldsName.OrigemCalculo, FieldsDescription.OrigemCalculo,
                DbType.Int32);

        private readonly TableAdapterField m_PeriodoSaida =
            new TableAdapterField(FieldsName.PeriodoSaida, FieldsDescription.PeriodoSaida, 8);

        private readonly TableAdapterField m_OrigemCusto =
            new TableAdapterField(FieldsName.OrigemCusto, FieldsDescription.OrigemCusto,
                DbType.Int32);

        private readonly TableAdapterField m_OrigemDeposito =
            new TableAdapterField(FieldsName.OrigemDeposito, FieldsDescription.OrigemDeposito,
                50);

        #endregion

        #region Constructors

        /// <summary>
        /// Historicos must be assigned before the handlers are attached, because the save handler
        /// calls ForEach on it. An item that is added without ever being selected therefore calls
        /// SaveLines with an empty list.
        /// </summary>
        public ArquivoFciItem() : base(Definition.TableName, false)

        {
            Historicos = new List<ArquivoFciItemHistorico>();
            OnAfterSelect += ArquivoFciItem_OnAfterSelect;
            OnAfterAdd += ArquivoFciItem_OnAfterSave;
            OnAfterUpdate += ArquivoFciItem_OnAfterSave;
        }

        private void ArquivoFciItem_OnAfterSelect(object sender,
            TableAdapterEventArgs e)

        {
            // CarregarHistorico filters on ArquivoFciId and CodigoMercadoria, so it only finds the
            // matching lines once those properties hold the selected row's values.
            CarregarHistorico();
        }

        /// <summary>
        /// Replaces Historicos with the result of GetAll filtered on both ArquivoFciId and
        /// CodigoMercadoria. The lines are matched by file and merchandise code, not by this item's
        /// Id. Any lines in the previous list that were not saved are lost because the reference is
        /// replaced. It is public, so a caller can reload after changing either key.
        /// </summary>
        public void CarregarHistorico()

        {
            Historicos =
                DBTaxOne.GetAll<ArquivoFciItemHistorico>(
                    new KeyValuePair<string, object>(ArquivoFciItemHistorico.FieldsName
                        .ArquivoFciId, ArquivoFciId),
                    new KeyValuePair<string, object>(ArquivoFciItemHistorico.FieldsName
                        .CodigoMercadoria, CodigoMercadoria));
        }

        /// <summary>
        /// Handles both add and update. Each history line is first given this item's ArquivoFciId,
        /// and then all of them go to SaveLines. CodigoMercadoria is not copied, so the lines must
        /// already carry the right code. Historicos must not be null here, or ForEach throws.
        /// </summary>
        private void ArquivoFciItem_OnAfterSave(object sender,
            TableAdapterEventArgs e)

        {
            Historicos.ForEach(c => { c.ArquivoFciId = ArquivoFciId; });
            SaveLines(Historicos);
        }

        /// <summary>
        /// Chains to the default constructor first, so the empty list and the three event handlers
        /// exist before CopyBy(clone) runs.
        /// </summary>
        public ArquivoFciItem(ArquivoFciItem clone) : this()

        {
            CopyBy(clone);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each column property reads through its field's typed getter (GetInt32, GetString or
        /// GetDecimal) and writes by assigning the field's Value. The data lives in the
        /// TableAdapterField, not in the property.
        /// </summary>
        public int Id { get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }

        

        

        public int ArquivoFciId
        {
            get { return m_ArquivoFciId.GetInt32(); }
            set { m_ArquivoFciId.Value = value; }
        }

        

        

        public string CodigoMercadoria
        {
            get { return m_CodigoMercadoria.GetString(); }
            set { m_CodigoMercadoria.Value = value; }
        }

        

        

        public string DescricaoItem
        {
            get { return m_DescricaoItem.GetString(); }
            set { m_DescricaoItem.Value = value; }
        }

        

        

        public string CodigoNcm
        {
            get { return m_CodigoNcm.GetString(); }
            set { m_CodigoNcm.Value = value; }
        }

        

        

        public string CodigoGtin
        {
            get { return m_CodigoGtin.GetString(); }
            set { m_CodigoGtin.Value = value; }
        }

        

        

        public string UnidadeSap
        {
            get { return m_UnidadeSap.GetString(); }
            set { m_UnidadeSap.Value = value; }
        }

        

        

        public int UnidadeFciId
        {
            get { return m_UnidadeFciId.GetInt32(); }
            set { m_UnidadeFciId.Value = value; }
        }

        

        

        public string Unidade
        {
            get { return m_Unidade.GetString(); }
            set { m_Unidade.Value = value; }
        }

        

        

        public decimal ValorSaidaInterestadual
        {
            get { return m_ValorSaidaInterestadual.GetDecimal(); }
            set { m_ValorSaidaInterestadual.Value = value; }
        }

        

        

        public decimal ValorParcelaImportada { get { return m_ValorParcelaImportada.GetDecimal(); } set { m_ValorParcelaImportada.Value = value; } }

        

        
        public string CodigoFci
        {
            get { return m_CodigoFci.GetString(); }
            set { m_CodigoFci.Value = value; }
        }

        

        public decimal ConteudoImportacao
        {
            get { return m_ConteudoImportacao.GetDecimal(); }
            set { m_ConteudoImportacao.Value = value; }
        }

        

        

        public string FonteDoProduto { get { return m_FonteDoProduto.GetString(); } set { m_FonteDoProduto.Value = value; } }

        public string FonteDoProdutoAtual { get { return m_FonteDoProdutoAtual.GetString(); } set { m_FonteDoProdutoAtual.Value = value; } }

        

        

        public int OrigemCalculo
        {
            get { return m_OrigemCalculo.GetInt32(); }
            set { m_OrigemCalculo.Value = value; }
        }

        

        

        public string PeriodoSaida
        {
            get { return m_PeriodoSaida.GetString(); }
            set { m_PeriodoSaida.Value = value; }
        }

        

        

        public int OrigemCusto
        {
            get { return m_OrigemCusto.GetInt32(); }
            set { m_OrigemCusto.Value = value; }
        }

        

        

        public string OrigemDeposito
        {
            get { return m_OrigemDeposito.GetString(); }
            set { m_OrigemDeposito.Value = value; }
        }

        

        

        /// <summary>
        /// Not a column. It is filled only by CarregarHistorico or by callers, and it is read by
        /// the save handler. The setter accepts null, but a save fired while it is null throws.
        /// </summary>
        public List<ArquivoFciItemHistorico> Historicos { get; set; }
        
        
        

     
        /// <summary>
        /// This and the next four DateTime values are plain auto-properties with no
        /// TableAdapterField behind them, unlike the column properties above. If unset, each holds
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DataInicialConsultadaDeVenda { get; set; }

        

        

        public DateTime DataFinalConsultadaDeVenda { get; set; }

        

        

        public DateTime UltimaDataDeCompra { get; set; }

        

        

        public DateTime DataInicialConsultadaDeCompra { get; set; }

        

        

        public DateTime DataFinalConsultadaDeCompra { get; set; }
        

        #endregion
    }

}
