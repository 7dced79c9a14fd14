/*
 * Writes one line of type "21" for each item in the union of two of the invoice's item lists,
 * which the store holds. The single instance is reused: each pass overwrites every field and then
 * calls AppendLine. The reduction document type decides which number and which unit are filled.
 * The DCI type decides whether the item's line number and quantity appear.
 */
namespace GaldeZa.DI.DCI.Registros
{
    using FileHelpers;
    using Tipos;

    [FixedLengthRecord()]
    class Registro21 : Registro<Registro21>
    {
        public Registro21(DCIStore store) : base(store) { }

        private Registro21() : base(null) { }

        [FieldFixedLength(3), FieldAlign(AlignMode.Right, '0')]
        public int NR_ITEM_NF_SAIDA;
        [FieldFixedLength(1)]
        public int CD_LOCAL_DESTINO;
        [FieldFixedLength(9), FieldAlign(AlignMode.Right, '0')]
        public long NR_DCRE;
        [FieldFixedLength(15)]
        public string CD_INT_PRODUTO;
        [FieldFixedLength(9), FieldAlign(AlignMode.Right, '0')]
        public long NR_DCR;
        [FieldFixedLength(45)]
        public string NM_INT_PRODUTO;
        [FieldFixedLength(20), FieldConverter(typeof(DecimalConverter), 20, 7)]
        public decimal VL_II_UNIT_DOLAR;
        [FieldFixedLength(5), FieldConverter(typeof(DecimalConverter), 5, 2)]
        public decimal PC_COEF_REDUCAO_II;
        [FieldFixedLength(14), FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_PRODUTO;
        [FieldFixedLength(14), FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_PROD_LOC_DEST;
        [FieldFixedLength(20)]
        public string NM_UNID_MED_DEST;
        [FieldFixedLength(20), FieldConverter(typeof(DecimalConverter), 20, 7)]
        public decimal VL_PIS;
        [FieldFixedLength(20), FieldConverter(typeof(DecimalConverter), 20, 7)]
        public decimal VL_COFINS;

        [FieldFixedLength(2)]
        public string CD_TIPO_REGISTRO = "21";

        public override void Append(string file)
        {
            // Union drops items that compare equal under the item type's equality. It keeps the
            // first list's order, then the second's. If both lists are empty, no line is written.
            foreach (var item in store.DCIInvoice.ItensPIComPPBDCR.Union(store.DCIInvoice.ItensPIComPPBDCRE))
            {
                // For any DCI type other than Individual, the line number and the quantity are
                // written as zeros.
                NR_ITEM_NF_SAIDA = TipoDCI == TipoDCI.Individual ? item.LineNum : 0;
                CD_LOCAL_DESTINO = store.DCIInvoice.CodDestino;
                // TipoDocumentoReducao 1 fills only NR_DCRE, and 0 fills NR_DCR and the unit of
                // measure. Any other value leaves both numbers zero and the unit blank.
                NR_DCRE = item.TipoDocumentoReducao == 1 ? item.NumeroDCRE : 0;
                CD_INT_PRODUTO = item.CodigoProduto;
                NR_DCR = item.TipoDocumentoReducao == 0 ? item.NumeroDCR : 0;
                NM_INT_PRODUTO = item.DescricaoProduto;
                VL_II_UNIT_DOLAR = item.DCRValorImpostoImportacao;
                PC_COEF_REDUCAO_II = item.DCRCoeficienteReducao;
                QT_PRODUTO = TipoDCI == TipoDCI.Individual ? item.QuantidadeComercial : 0;
                // The destination quantity is always zero on this line.
                QT_PROD_LOC_DEST = 0;
                NM_UNID_MED_DEST = item.TipoDocumentoReducao == 0 ? item.UnidadeComercial : string.Empty;
                VL_PIS = item.ValorPIS;
                VL_COFINS = item.ValorCOFINS;
                AppendLine(file, this);
            }

        }
    }
}
