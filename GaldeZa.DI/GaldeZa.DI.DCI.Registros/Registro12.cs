/*
 * Writes one type-12 fixed-width line for an inbound nota fiscal document. Append(file, doc)
 * copies the document's fields onto this reused instance and derives the S/N flags and the
 * obsolete total. It then calls the one-argument Append, which passes the instance to AppendLine.
 */
using System;

using FileHelpers;
using TaxOne.Utils.ExtensionMethods;

using GaldeZa.DI.DCI.TiposDCI;

namespace GaldeZa.DI.DCI.Registros
{
    

    [FixedLengthRecord()]
	internal class Registro12 : Registro<Registro12>
	{
		[FieldFixedLength(2)]
		public string NR_TIPO_REGISTRO = "12";

		[FieldFixedLength(14)]
		[FieldAlign(AlignMode.Right, '0')]
		public string NR_CNPJ_FORNECEDOR;

		[FieldFixedLength(5)]
		public string NR_SERIE_NF_AQUIS;

		[FieldFixedLength(6)]
		[FieldAlign(AlignMode.Right, '0')]
		public int NR_NF_AQUIS;

		[FieldFixedLength(3)]
		[FieldAlign(AlignMode.Right, '0')]
		public int NR_ITEM_NF_AQUIS;

		/// <summary>
		/// A nullable date written in the yyyyMMdd pattern, which is eight characters when a date
		/// is present.
		/// </summary>
		[FieldFixedLength(8)]
		[FieldConverter(ConverterKind.Date, "yyyyMMdd")]
		public DateTime? DT_EMISS_NF_AQUIS;

		[FieldFixedLength(4)]
		[FieldAlign(AlignMode.Right, '0')]
		public int CD_CFOP_NF_AQUIS;

		[FieldFixedLength(1)]
		public string IN_DL_288_67_NFA;

        [FieldFixedLength(1)]
        public string IN_OBSOLE_RESIDUO_NFA;

        [FieldFixedLength(14)]
		[FieldConverter(typeof(DecimalConverter), 14, 5)]
		public decimal QT_PROD_UNID_NFA;

		[FieldFixedLength(20)]
		[FieldConverter(typeof(DecimalConverter), 20, 7)]
		public decimal VL_PROD_UNID_NFA;

		[FieldFixedLength(15)]
		[FieldConverter(typeof(DecimalConverter), 15, 2)]
		public decimal VL_TOT_PROD_OBSOLE_NFA;

		public Registro12(DCIStore store) : base(store) { }
        private Registro12() : base(null) { }






        public override void Append(string file) => AppendLine(file, this);

		public void Append(string file, DCIDocumentoDeEntrada doc)
        {
            this.NR_CNPJ_FORNECEDOR = doc.CNPJInternadorParaArquivo;
            this.NR_SERIE_NF_AQUIS = doc.Serie;
            this.NR_NF_AQUIS = doc.Serial;
            this.NR_ITEM_NF_AQUIS = doc.LineNum;
            this.DT_EMISS_NF_AQUIS = doc.DataEmissao;
            this.CD_CFOP_NF_AQUIS = doc.CFOP;
            // Booleans become "S" or "N" to fit the one-character flag fields.
            this.IN_DL_288_67_NFA = doc.DecretoLei ? "S": "N";
            this.IN_OBSOLE_RESIDUO_NFA = doc.Obsolescencia ? "S" : "N";
            this.QT_PROD_UNID_NFA = doc.QuantidadeComercial;
            this.VL_PROD_UNID_NFA = doc.ValorUnitario;
            // The total is computed only when Obsolescencia is true: 10 units at a unit value of
            // 2.5 give 25.00. Otherwise it is 0, even when quantity and unit value are non-zero.
            this.VL_TOT_PROD_OBSOLE_NFA = doc.Obsolescencia ? doc.QuantidadeComercial * doc.ValorUnitario : 0;
            // Every field has been reassigned above, so nothing from the previous document reaches
            // this line.
            this.Append(file);


        }

    }
}
