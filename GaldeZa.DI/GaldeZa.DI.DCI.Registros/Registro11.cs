/*
 * Writes one type-11 line per foreign-product item of the stored DCI invoice. Each line is
 * followed directly by that item's entry-document lines: Registro12 for invoices, then Registro13
 * for DI, then Registro14 for DSI. A single instance is reused for every item, so Append
 * overwrites each field on every pass. The three child writers are created once in the constructor
 * and share the same store.
 */
using FileHelpers;

namespace GaldeZa.DI.DCI.Registros
{
	[FixedLengthRecord()]
	internal class Registro11 : Registro<Registro11>
	{
		[FieldFixedLength(2)]
		public string CD_TIPO_REGISTRO = "11";

		[FieldFixedLength(3)]
		[FieldAlign(AlignMode.Right, '0')]
		public int NR_ITEM_NF_SAIDA;

		[FieldFixedLength(8)]
		[FieldAlign(AlignMode.Right, '0')]
		public int CD_NCM_PRODUTO;

		[FieldFixedLength(15)]
		public string CD_INT_PRODUTO;

		[FieldFixedLength(1)]
		public int CD_LOCAL_DESTINO;

		[FieldFixedLength(45)]
		public string NM_INT_PRODUTO;

		[FieldFixedLength(253)]
		public string TX_JUSTI_II_DIF_TEC;

		[FieldFixedLength(5)]
		[FieldConverter(typeof(DecimalConverter), 5, 2)]
		public decimal PC_ALIQ_II_DIF_TEC;

		[FieldFixedLength(253)]
		public string TX_JUSTI_IPI_DIF_TIPI;

		[FieldFixedLength(5)]
		[FieldConverter(typeof(DecimalConverter), 5, 2)]
		public decimal PC_ALIQ_IPI_DIF_TIPI;

		[FieldFixedLength(20)]
		public string NM_UNID_MED_NFS;

		[FieldFixedLength(14)]
		[FieldConverter(typeof(DecimalConverter), 14, 5)]
		public decimal QT_INT_UNID_NFS;

        [FieldFixedLength(14)]
        [FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_PROD_UNID_EST;

        [FieldFixedLength(20)]
        [FieldConverter(typeof(DecimalConverter), 20, 7)]
        public decimal VL_INT_UNID_NFS;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
		public decimal VL_IPI_DESTACADO;

        [FieldFixedLength(14)]
        [FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_PROD_LOC_DEST;

        [FieldFixedLength(20)]
        public string NM_UNID_MED_PROD;

        /// <summary>
        /// FieldHidden keeps these child writers out of the fixed-width layout, so they add nothing
        /// to the type-11 line.
        /// </summary>
        [FieldHidden]
        private Registro12 Registro12;
        [FieldHidden]
        private Registro13 Registro13;
        [FieldHidden]
        private Registro14 Registro14;

        public Registro11(DCIStore store) : base(store)
        {
            // The children are created here, not in the private constructor, which passes a null
            // store. An instance built that way has null children and cannot run Append.
            Registro12 = new Registro12(store);
            Registro13 = new Registro13(store);
            Registro14 = new Registro14(store);
        }
        private Registro11() : base(null) { }

 


        public override void Append(string file)
        {
            foreach(var item in store.DCIInvoice.ItensProdutoEstrangeiro)
            {

                // Line number, sales unit, quantity, unit value and highlighted IPI are written
                // only for TipoDCI.Individual; any other type gets 0 or an empty string. NCM,
                // product code, description and statistical quantity are copied for every type.
                this.NR_ITEM_NF_SAIDA = this.TipoDCI == TipoDCI.Individual ? item.LineNum : 0;
                this.CD_NCM_PRODUTO = item.NCM;
                this.CD_INT_PRODUTO = item.CodigoProduto;
                this.CD_LOCAL_DESTINO = this.store.DCIInvoice.CodDestino;
                this.NM_INT_PRODUTO = item.DescricaoProduto;
                // Justification and rate are paired. When DiferenteTEC is false both are blanked,
                // so an item with AliquotaII 14 but DiferenteTEC false is written with rate 0. The
                // TIPI pair below follows the same rule.
                this.TX_JUSTI_II_DIF_TEC = item.DiferenteTEC ? item.FundamentacaoTEC : string.Empty;
                this.PC_ALIQ_II_DIF_TEC = item.DiferenteTEC ? item.AliquotaII : 0;
                this.TX_JUSTI_IPI_DIF_TIPI = item.DiferenteTIPI ? item.FundamentacaoTIPI : string.Empty;
                this.PC_ALIQ_IPI_DIF_TIPI = item.DiferenteTIPI ? item.AliquotaIPI : 0;
                this.NM_UNID_MED_NFS = this.TipoDCI == TipoDCI.Individual ? item.UnidadeComercial : string.Empty;
                this.QT_INT_UNID_NFS = this.TipoDCI == TipoDCI.Individual ? item.QuantidadeComercial : 0;
                this.QT_PROD_UNID_EST = item.QuantidadeEstatistica;
                this.VL_INT_UNID_NFS = this.TipoDCI == TipoDCI.Individual ? item.ValorUnitario : 0;
                this.VL_IPI_DESTACADO = this.TipoDCI == TipoDCI.Individual ? item.IPIDestacado : 0;
                // These two are always zero and empty, but they are set on every pass so that
                // nothing can carry over from the previous item on the reused instance.
                this.QT_PROD_LOC_DEST = default;
                this.NM_UNID_MED_PROD = string.Empty;
                this.AppendLine(file, this);

                // Runs after the item's own line is written, so the child lines sit directly below
                // their parent item.
                this.AppendDocumentoEntrada(file, item);

            }

        }

        /// <summary>
        /// An empty list writes nothing for that kind. All NF lines for the item come before any DI
        /// line, and all DI lines before any DSI line.
        /// </summary>
        private void AppendDocumentoEntrada(string file, DCIInvoiceItem item)
        {
            item.DocumentosDeEntadaNF.ForEach(c => this.Registro12.Append(file, c));
            item.DocumentosDeEntadaDI.ForEach(c => this.Registro13.Append(file, c));
            item.DocumentosDeEntadaDSI.ForEach(c => this.Registro14.Append(file, c));
        }

    }
}
