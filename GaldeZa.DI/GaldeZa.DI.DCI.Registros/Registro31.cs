/*
 * Writes the type "31" line for each item in ItensPISemPPB, followed at once by that item's child
 * lines. For each insumo these are a "32" line and a "33" line, then one "34", "35" or "36" line
 * per NF, DI and DSI entry document. One instance is reused across all items, and the child
 * writers it creates share the same store. The output therefore stays grouped as a parent line
 * followed by its children.
 */
namespace GaldeZa.DI.DCI.Registros
{
    using FileHelpers;

    [FixedLengthRecord()]
    class Registro31 : Registro<Registro31>
    {
        /// <summary>
        /// The child writers are created once here and reused for every insumo; the private
        /// constructor leaves them null.
        /// </summary>
        public Registro31(DCIStore store) : base(store)
        {
            Registro32 = new Registro32(store);
            Registro33 = new Registro33(store);
            Registro34 = new Registro34(store);
            Registro35 = new Registro35(store);
            Registro36 = new Registro36(store);
        }

        private Registro31() : base(null) { }

        /// <summary>
        /// FieldHidden keeps these writer references out of the fixed-width layout.
        /// </summary>
        [FieldHidden]
        private Registro32 Registro32;

        [FieldHidden]
        private Registro33 Registro33;

        [FieldHidden]
        private Registro34 Registro34;

        [FieldHidden]
        private Registro35 Registro35;

        [FieldHidden]
        private Registro36 Registro36;

        [FieldFixedLength(3), FieldAlign(AlignMode.Right, '0')]
        public int NR_ITEM_NF_SAIDA;

        [FieldFixedLength(15)]
        public string CD_INT_PRODUTO;

        [FieldFixedLength(45)]
        public string NM_INT_PRODUTO;

        [FieldFixedLength(20)]
        public string NM_UNID_MED_PROD;

        [FieldFixedLength(8), FieldAlign(AlignMode.Right, '0')]
        public int CD_NCM_PRODUTO;

        [FieldFixedLength(14), FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_INT_UNIDNFS;

        [FieldFixedLength(20), FieldConverter(typeof(DecimalConverter), 20, 7)]
        public decimal VL_INT_UNID_INS;

        [FieldFixedLength(1)]
        public int CD_LOCAL_DESTINO_AmazoniaOcidental;

        [FieldFixedLength(14), FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_PROD_LOC_DEST;

        [FieldFixedLength(1)]
        public int CD_LOCAL_DESTINO_DemaisRegioes;

        [FieldFixedLength(14), FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_PROD_LOC_DEST1;

        [FieldFixedLength(1)]
        public int CD_LOCAL_DESTINO_ALCDentroAmazonia;

        [FieldFixedLength(14), FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_PROD_LOC_DEST2;

        [FieldFixedLength(1)]
        public int CD_LOCAL_DESTINO_ALCForaAmazonia;

        [FieldFixedLength(14), FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_PROD_LOC_DEST3;

        [FieldFixedLength(2)]
        private string CD_TIPO_REGISTRO = "31";

        public override void Append(string file)
        {
            foreach (var item in store.DCIInvoice.ItensPISemPPB)
            {
                // Line number, quantity and unit value are filled only when the DCI type is
                // Individual; otherwise they are zero.
                NR_ITEM_NF_SAIDA = TipoDCI == TipoDCI.Individual ? item.LineNum : 0;
                CD_INT_PRODUTO = item.CodigoProduto;
                NM_INT_PRODUTO = item.DescricaoProduto;
                NM_UNID_MED_PROD = item.UnidadeComercial;
                CD_NCM_PRODUTO = item.NCM;
                QT_INT_UNIDNFS = TipoDCI == TipoDCI.Individual ? item.QuantidadeComercial : 0;
                VL_INT_UNID_INS = TipoDCI == TipoDCI.Individual ? item.ValorUnitario : 0;
                // Only the destination column matching the invoice's CodDestino carries that code,
                // and the others hold 0. CodDestino 3 gives 0, 0, 3, 0, and a value outside 1 to 4
                // gives all zeros. The four quantities are always zero.
                CD_LOCAL_DESTINO_AmazoniaOcidental = store.DCIInvoice.CodDestino == 1 ? 1 : 0;
                QT_PROD_LOC_DEST = 0;
                CD_LOCAL_DESTINO_DemaisRegioes = store.DCIInvoice.CodDestino == 2 ? 2 : 0;
                QT_PROD_LOC_DEST1 = 0;
                CD_LOCAL_DESTINO_ALCDentroAmazonia = store.DCIInvoice.CodDestino == 3 ? 3 : 0;
                QT_PROD_LOC_DEST2 = 0;
                CD_LOCAL_DESTINO_ALCForaAmazonia = store.DCIInvoice.CodDestino == 4 ? 4 : 0;
                QT_PROD_LOC_DEST3 = 0;
                // The item's own line must be written before AppendInsumo so that its children
                // follow it in the file.
                AppendLine(file, this);
                AppendInsumo(file, item);
            }
        }

        /// <summary>
        /// For each insumo the order is fixed: the 32 line, then the 33 line, then the NF, DI and
        /// DSI document lines in that order. An item without insumos gets no child lines.
        /// </summary>
        private void AppendInsumo(string file, DCIInvoiceItem item)
        {
            foreach (var insumo in item.Insumos)
            {
                Registro32.Append(file, item, insumo);
                Registro33.Append(file, item, insumo);
                insumo.DocumentosDeEntadaNF.ForEach(c =>
                {
                    Registro34.Append(file, c);
                });
                insumo.DocumentosDeEntadaDI.ForEach(c =>
                {
                    Registro35.Append(file, c);
                });
                insumo.DocumentosDeEntadaDSI.ForEach(c =>
                {
                    Registro36.Append(file, c);
                });
            }
        }

    }
}
