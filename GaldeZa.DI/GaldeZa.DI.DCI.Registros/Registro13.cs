/*
 * Writes one type-13 fixed-width line for an inbound DI document. Registro11 calls Append(file,
 * doc) once per document on a reused instance. That call assigns every field and then writes
 * through the one-argument Append to AppendLine. The DI number goes into one of two fields
 * depending on whether the DI is electronic. The product, freight and insurance values and their
 * currency codes are filled only under one flag combination.
 */
using System;
using FileHelpers;
using TaxOne.Utils.ExtensionMethods;

namespace GaldeZa.DI.DCI.Registros
{
    

    [FixedLengthRecord()]
	internal class Registro13 : Registro<Registro13>
	{
		[FieldFixedLength(2)]
		public string CD_TIPO_REGISTRO = "13";

		[FieldFixedLength(10)]
		[FieldAlign(AlignMode.Right, '0')]
		public long NR_DI;

		[FieldFixedLength(15)]
		[FieldAlign(AlignMode.Right, '0')]
		public long NR_DI_ANTIGA;

		[FieldFixedLength(12)]
		public string NR_ADICAO_DI;

		[FieldFixedLength(2)]
		[FieldAlign(AlignMode.Right, '0')]
		public int NR_ITEM_ADICAO;

		[FieldFixedLength(1)]
		public string IN_DL_288_67_DI;

        [FieldFixedLength(1)]
        public string IN_OBSOLE_RESIDUO_DI;

        [FieldFixedLength(14)]
		[FieldConverter(typeof(DecimalConverter), 14, 5)]
		public decimal QT_PROD_UNID_DI;

		[FieldFixedLength(20)]
		[FieldConverter(typeof(DecimalConverter), 20, 7)]
		public decimal VL_PROD_UNID_DI;

		[FieldFixedLength(3)]
		[FieldAlign(AlignMode.Right, '0')]
		public int CD_MOEDA_NEG_DI;

		[FieldFixedLength(20)]
		[FieldConverter(typeof(DecimalConverter), 20, 7)]
		public decimal VL_FRETE_UNID_DI;

		[FieldFixedLength(3)]
		[FieldAlign(AlignMode.Right, '0')]
		public int CD_MOEDA_FRETE_DI;

		[FieldFixedLength(20)]
		[FieldConverter(typeof(DecimalConverter), 20, 7)]
		public decimal VL_SEGURO_UNID_DI;

		[FieldFixedLength(3)]
		[FieldAlign(AlignMode.Right, '0')]
		public int CD_MOEDA_SEGURO_DI;

		[FieldFixedLength(15)]
		[FieldConverter(typeof(DecimalConverter), 15, 2)]
		public decimal VL_TOT_PROD_OBSOLE_DI;

		[FieldFixedLength(1)]
		public string IN_SUSPENSAO_PIS_COFINS;

        public Registro13(DCIStore store) : base(store) { }
        private Registro13() : base(null) { }







        public override void Append(string file) => AppendLine(file, this);


        public void Append(string file, DCIDocumentoDeEntrada doc)
        {
            // Exactly one of NR_DI and NR_DI_ANTIGA comes from the document; the other is written
            // as zero.
            this.NR_DI = doc.DIEletronica ? doc.NumeroDI : 0;
            // For a non-electronic DI, the number is built by joining AnoDI, OrgaoDI and
            // SequencialDI as text and parsing the result, so 1, 23 and 456 become "123456" and
            // then 123456. long.Parse throws if the joined text is empty, holds non-digits or
            // exceeds the long range, and the exception leaves Append before any line is written.
            this.NR_DI_ANTIGA = doc.DIEletronica ? 0 : long.Parse(String.Format("{0}{1}{2}", doc.AnoDI, doc.OrgaoDI, doc.SequencialDI)); 
            this.NR_ADICAO_DI = doc.AdicaoDIN;
            this.NR_ITEM_ADICAO = doc.ItemAdicaoDI;
            this.IN_DL_288_67_DI = doc.DecretoLei ? "S" : "N";
            this.IN_OBSOLE_RESIDUO_DI = doc.Obsolescencia ? "S" : "N";
            this.QT_PROD_UNID_DI = doc.QuantidadeComercial;
            // The six value and currency fields are filled only when DecretoLei is true and
            // Obsolescencia is false. A document with both flags true gets zeros in all six,
            // though its quantity is still written.
            this.VL_PROD_UNID_DI = doc.DecretoLei && !doc.Obsolescencia? doc.ProdutoValorUnitario : 0;
            this.CD_MOEDA_NEG_DI = doc.DecretoLei && !doc.Obsolescencia ? doc.ProdutoMoeda : 0;
            this.VL_FRETE_UNID_DI = doc.DecretoLei && !doc.Obsolescencia ? doc.FreteValorUnitario : 0;
            this.CD_MOEDA_FRETE_DI = doc.DecretoLei && !doc.Obsolescencia ? doc.FreteMoeda : 0;
            this.VL_SEGURO_UNID_DI = doc.DecretoLei && !doc.Obsolescencia ? doc.SeguroValorUnitario : 0;
            this.CD_MOEDA_SEGURO_DI = doc.DecretoLei && !doc.Obsolescencia ? doc.SeguroMoeda : 0;
            // The obsolete total is always zero here, unlike Registro12, which multiplies quantity
            // by unit value.
            this.VL_TOT_PROD_OBSOLE_DI = default;
            this.IN_SUSPENSAO_PIS_COFINS = doc.DIComSuspensao ? "S" : "N";
            this.Append(file);
        }

    }


}
