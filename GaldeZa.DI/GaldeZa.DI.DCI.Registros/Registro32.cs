/*
 * Writes one line of type "32" that ties an invoice item to one of its insumos. The line holds the
 * item's line number and product code, followed by the insumo's code, NCM, description, unit and
 * quantity per product. Registro31 reuses one instance for all insumos, so every field is
 * reassigned on each call.
 */
namespace GaldeZa.DI.DCI.Registros
{
    using FileHelpers;

    [FixedLengthRecord()]
    class Registro32 : Registro<Registro32>
    {
        public Registro32(DCIStore store) : base(store) { }

        private Registro32() : base(null) { }

        [FieldFixedLength(3), FieldAlign(AlignMode.Right, '0')]
        public int NR_ITEM_NF_SAIDA;

        [FieldFixedLength(15)]
        public string CD_INT_PRODUTO;

        [FieldFixedLength(15)]
        public string CD_INT_INSUMO;

        [FieldFixedLength(8), FieldAlign(AlignMode.Right, '0')]
        public int CD_NCM_INSUMO;

        [FieldFixedLength(45)]
        public string NM_INT_INSUMO;

        [FieldFixedLength(20)]
        public string NM_UNID_MED_INSUMO;

        [FieldFixedLength(14), FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_INSUMO_POR_PROD;

        [FieldFixedLength(2)]
        public string CD_TIPO_REGISTRO = "32";

        public override void Append(string file)
        {
            AppendLine(file, this);
        }

        public void Append(string file, DCIInvoiceItem item, DCIInvoiceItem insumo)
        {
            // The line number comes from the parent item, not from the insumo, and is 0 unless the
            // DCI type is Individual.
            NR_ITEM_NF_SAIDA = TipoDCI == TipoDCI.Individual ? item.LineNum : 0;
            CD_INT_PRODUTO = item.CodigoProduto;
            CD_INT_INSUMO = insumo.CodigoProduto;
            CD_NCM_INSUMO = insumo.NCM;
            NM_INT_INSUMO = insumo.DescricaoProduto;
            NM_UNID_MED_INSUMO = insumo.UnidadeComercial;
            QT_INSUMO_POR_PROD = insumo.QuantidadePorProduto;
            Append(file);
        }

    }
}
