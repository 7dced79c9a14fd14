using GaldeZa.DI.DCI.Mensal.Registros.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DCI.Mensal.Registros
{
    /// <summary>
    /// Writes one record for every national item of every invoice in the store settings, in invoice
    /// and item order.
    /// </summary>
    public class Registro41 : RegistroDCI
    {
        private readonly DCIStore _dciStore;

        /// <summary>
        /// Preencher com “000”
        /// </summary>
        private readonly AlphaDCI FILLER01 = new AlphaDCI("FILLER", 3);

        /// <summary>
        /// Rastreamento do Código NCM do Produto
        /// </summary>
        private readonly AlphaDCI CD_NCM_RODUTO = new AlphaDCI("CD_NCM_RODUTO", 8);

        /// <summary>
        /// Código Interno da Mercadoria
        /// </summary>
        private readonly AlphaDCI CD_INT_PRODUTO = new AlphaDCI("CD_INT_PRODUTO", 15);

        /// <summary>
        /// Descrição Complementar do Produto
        /// </summary>
        private readonly AlphaDCI NM_INT_PRODUTO = new AlphaDCI("NM_INT_PRODUTO", 45);

        /// <summary>
        /// Unidade de Estocagem da Empresa
        /// </summary>
        private readonly AlphaDCI NM_UNID_MED_PROD = new AlphaDCI("NM_UNID_MED_PROD", 20);


        /// <summary>
        /// Preencher com “00000000000000e”
        /// </summary>
        private readonly AlphaDCI FILLER02 = new AlphaDCI("FILLER02", 14);

        /// <summary>
        /// Preencher com “00000000000000e”
        /// </summary>
        private readonly AlphaDCI FILLER03 = new AlphaDCI("FILLER03", 14);

        /// <summary>
        /// Preencher com “000000000000e00000e”
        /// </summary>
        private readonly AlphaDCI FILLER04 = new AlphaDCI("FILLER04", 20);

        /// <summary>
        /// Valor Total da Unidade de Compra(quantidade total de itens comprados)
        /// </summary>
        private readonly NumericoDCI VL_TOT_PROD = new NumericoDCI("VL_TOT_PROD", 15, scale: 2);


        /// <summary>
        /// Quantidade de Produto na Unidade da nota fiscal
        /// </summary>
        private readonly NumericoDCI QT_PROD_UNID_PROD = new NumericoDCI("QT_PROD_UNID_PROD", 14, scale: 5);

        /// <summary>
        /// Quantidade de Produto na Unidade de Estoque
        /// </summary>
        private readonly NumericoDCI QT_PROD_UNID_EST = new NumericoDCI("QT_PROD_UNID_EST", 14, scale: 5);

        public Registro41(DCIStore dciStore) : base("41")
        {
            _dciStore = dciStore;

            // Records are written without the leading pipe, as fixed-width columns.
            NotIncludeLineDelimiter = true;

            AddFields();
        }

        private void AddFields()
        {
            AddField(FILLER01);
            AddField(CD_NCM_RODUTO);
            AddField(CD_INT_PRODUTO);
            AddField(NM_INT_PRODUTO);
            AddField(NM_UNID_MED_PROD);
            AddField(FILLER02);
            AddField(FILLER03);
            AddField(FILLER04);
            AddField(VL_TOT_PROD);
            AddField(QT_PROD_UNID_PROD);
            AddField(QT_PROD_UNID_EST);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var notaFiscais in _dciStore.setting.Invoices)
            {
                foreach (var insumo in notaFiscais.ItensNacional)
                {
                    // The filler values are set on every pass because the field objects are shared
                    // across records. FILLER02 to FILLER04 hold exactly 14, 14 and 20 zeros to
                    // match their declared lengths.
                    FILLER01.Value = "000";
                    CD_NCM_RODUTO.Value = insumo.NCM;
                    // The product code is cut to the 15 characters of CD_INT_PRODUTO.
                    CD_INT_PRODUTO.Value = insumo.CodigoProduto.Length > 15 ? insumo.CodigoProduto.Substring(0, 15) : insumo.CodigoProduto;
                    NM_INT_PRODUTO.Value = insumo.DescricaoProduto;
                    NM_UNID_MED_PROD.Value = insumo.UnidadeComercial;
                    FILLER02.Value = "00000000000000";
                    FILLER03.Value = "00000000000000";
                    FILLER04.Value = "00000000000000000000";
                    // As its description says, VL_TOT_PROD carries the quantity bought. It is
                    // written with 2 implied decimals, while the two quantity columns below use 5.
                    VL_TOT_PROD.Value = insumo.QuantidadeComercial;
                    QT_PROD_UNID_PROD.Value = insumo.QuantidadeComercial;
                    QT_PROD_UNID_EST.Value = insumo.QuantidadeComercial;

                    AppendLine(stringBuilder);
                }
            }
        }
    }

}
