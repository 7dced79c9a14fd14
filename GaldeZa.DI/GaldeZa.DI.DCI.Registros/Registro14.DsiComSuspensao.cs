/*
 * Writes one type-14 fixed-width line for an inbound DSI document, following the same flow as
 * Registro13. Append(file, doc) fills this reused instance from the document, and the one-argument
 * Append passes it to AppendLine. The number, addition and item come from the document's DI-named
 * properties (NumeroDI, AdicaoDIN, ItemAdicaoDI); only the suspension flag reads a DSI-specific
 * property.
 */
using FileHelpers;

namespace GaldeZa.DI.DCI.Registros
{
    using Utils.ExtensionMethods;
    using TiposDCI;

    [FixedLengthRecord()]
 	internal class Registro14 : Registro<Registro14>
	{
		[FieldFixedLength(2)]
		public string CD_TIPO_REGISTRO = "14";

		/// <summary>
		/// Zero-padded on the left to 15 characters, so 987 becomes 000000000000987.
		/// </summary>
		[FieldFixedLength(15)]
		[FieldAlign(AlignMode.Right, '0')]
		public long NR_DSI;

		[FieldFixedLength(12)]
		public string NR_ADICAO_DSI;

		[FieldFixedLength(2)]
		[FieldAlign(AlignMode.Right, '0')]
		public int NR_ITEM_ADICAO;

		[FieldFixedLength(1)]
		public string IN_DL_288_67_DSI;

        [FieldFixedLength(1)]
        public string IN_OBSOLE_RESIDUO_DSI;

        [FieldFixedLength(14)]
		[FieldConverter(typeof(DecimalConverter), 14, 5)]
		public decimal QT_PROD_UNID_DSI;

		[FieldFixedLength(20)]
		[FieldConverter(typeof(DecimalConverter), 20, 7)]
		public decimal VL_PROD_UNID_DSI;

		[FieldFixedLength(3)]
		[FieldAlign(AlignMode.Right, '0')]
		public int CD_MOEDA_NEG_DSI;

		[FieldFixedLength(20)]
		[FieldConverter(typeof(DecimalConverter), 20, 7)]
		public decimal VL_FRETE_UNID_DSI;

		[FieldFixedLength(3)]
		[FieldAlign(AlignMode.Right, '0')]
		public int CD_MOEDA_FRETE_DSI;

		[FieldFixedLength(20)]
		[FieldConverter(typeof(DecimalConverter), 20, 7)]
		public decimal VL_SEGURO_UNID_DSI;

		[FieldFixedLength(3)]
		[FieldAlign(AlignMode.Right, '0')]
		public int CD_MOEDA_SEGURO_DSI;

		[FieldFixedLength(15)]
		[FieldConverter(typeof(DecimalConverter), 15, 2)]
		public decimal VL_TOT_PROD_OBSOLE_DSI;

		[FieldFixedLength(1)]
		public string IN_SUSPENSAO_PIS_COFINS;

        public Registro14(DCIStore store) : base(store) { }
        private Registro14() : base(null) { }







        public override void Append(string file) => AppendLine(file, this);


        public void Append(string file, DCIDocumentoDeEntrada doc)
        {
            // There is only one number field here. When DIEletronica is false, NR_DSI is simply 0,
            // with no year, agency and sequence composition as in Registro13.
            this.NR_DSI = doc.DIEletronica ? doc.NumeroDI : 0;
            this.NR_ADICAO_DSI = doc.AdicaoDIN;
            this.NR_ITEM_ADICAO = doc.ItemAdicaoDI;
            this.IN_DL_288_67_DSI = doc.DecretoLei ? "S" : "N";
            this.IN_OBSOLE_RESIDUO_DSI = doc.Obsolescencia ? "S" : "N";
            this.QT_PROD_UNID_DSI = doc.QuantidadeComercial;
            // Same gate as Registro13: the six value and currency fields carry data only when
            // DecretoLei is true and Obsolescencia is false, and are 0 otherwise.
            this.VL_PROD_UNID_DSI = doc.DecretoLei && !doc.Obsolescencia ? doc.ProdutoValorUnitario : 0;
            this.CD_MOEDA_NEG_DSI = doc.DecretoLei && !doc.Obsolescencia ? doc.ProdutoMoeda : 0;
            this.VL_FRETE_UNID_DSI = doc.DecretoLei && !doc.Obsolescencia ? doc.FreteValorUnitario : 0;
            this.CD_MOEDA_FRETE_DSI = doc.DecretoLei && !doc.Obsolescencia ? doc.FreteMoeda : 0;
            this.VL_SEGURO_UNID_DSI = doc.DecretoLei && !doc.Obsolescencia ? doc.SeguroValorUnitario : 0;
            this.CD_MOEDA_SEGURO_DSI = doc.DecretoLei && !doc.Obsolescencia ? doc.SeguroMoeda : 0;
            // The obsolete total is always written as zero.
            this.VL_TOT_PROD_OBSOLE_DSI = default;
            // Reads DSIComSuspensao, not the DIComSuspensao flag that Registro13 uses.
            this.IN_SUSPENSAO_PIS_COFINS = doc.DSIComSuspensao ? "S" : "N";
            this.Append(file);
        }

    }


}
