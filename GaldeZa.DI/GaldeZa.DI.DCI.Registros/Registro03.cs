/*
 * Builds one fixed-width line of record type 03 from the DCI invoice held in the shared store.
 * Append first copies the invoice's DCI number and process number. It then fills 33 amount fields
 * by looking up correction entries (Retificacoes), each keyed by a modality text and a description
 * text. Finally it passes the filled instance to the base class's AppendLine for the given file.
 * FileHelpers lays out fields in declaration order, so the field list itself is the line layout.
 */
using FileHelpers;
using System.Linq;

namespace GaldeZa.DI.DCI.Registros
{
    using Aplicacao;
    using Utils;

	/// <summary>
	/// The declared widths add up to a 524-character line (2 + 10 + 17 + 33 × 15). Inserting,
	/// removing or reordering a field shifts every field after it.
	/// </summary>
	[FixedLengthRecord()]
	internal class Registro03 : Registro<Registro03>
	{
		/// <summary>
		/// The record type code is fixed at "03" by its initializer and never assigned in Append,
		/// so every line this class writes starts with those two characters.
		/// </summary>
		[FieldFixedLength(2)]
		public string CD_TIPO_REGISTRO = "03";

        [FieldFixedLength(10)]
        public long NR_DCI_A_RETIFICAR;

        /// <summary>
        /// Right-aligned and padded with '0' to 17 characters, so process number 12345 is written
        /// as 00000000000012345. The DCI number above has no such alignment attribute.
        /// </summary>
        [FieldFixedLength(17)]
        [FieldAlign(AlignMode.Right, '0')]
        public long NR_PAF_RESTITUICAO;

        /// <summary>
        /// Each amount is 15 characters wide and goes through DecimalConverter with the arguments
        /// 15 and 2. The first twelve amounts belong to "DCI - PE", three per tax (difference,
        /// fine, interest), for II, IPI, PIS/PASEP and COFINS in that order.
        /// </summary>
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_DIF_II_PE;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_MULTA_DIF_II_PE;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_JUROS_DIF_II_PE;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_DIF_IPI_PE;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_MULTA_DIF_IPI_PE;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_JUROS_DIF_IPI_PE;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_DIF_PIS_PE;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_MULTA_DIF_PIS_PE;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_JUROS_DIF_PIS_PE;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_DIF_COFINS_PE;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_MULTA_DIF_COFINS_PE;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_JUROS_DIF_COFINS_PE;

        /// <summary>
        /// The "DCI - PI com PPB" group has only nine fields, for II, PIS/PASEP and COFINS, with no
        /// IPI trio. The PE group and the "DCI - PI Sem PPB" group both have twelve.
        /// </summary>
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_DIF_II_PIcPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_MULTA_DIF_II_PIcPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_JUROS_DIF_II_PIcPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_DIF_PIS_PIcPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_MULTA_DIF_PIS_PIcPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_JUROS_DIF_PIS_PIcPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_DIF_COFINS_PIcPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_MULTA_DIF_COFINS_PIcPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_JUROS_DIF_COFINS_PIcPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_DIF_II_PIsPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_MULTA_DIF_II_PIsPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_JUROS_DIF_II_PIsPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_DIF_IPI_PIsPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_MULTA_DIF_IPI_PIsPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_JUROS_DIF_IPI_PIsPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_DIF_PIS_PIsPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_MULTA_DIF_PIS_PIsPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_JUROS_DIF_PIS_PIsPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_DIF_COFINS_PIsPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_MULTA_DIF_COFINS_PIsPPB;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15,2)]
        public decimal VL_JUROS_DIF_COFINS_PIsPPB;

        /// <summary>
        /// Keeps the store so that Append and GetRetificacaoValueBy can read store.DCIInvoice.
        /// </summary>
        public Registro03(DCIStore store) : base(store) { }

        /// <summary>
        /// Passes a null store to the base, so an instance built this way cannot run Append, which
        /// dereferences store.
        /// </summary>
        private Registro03() : base(null) { }




        /// <summary>
        /// Every field is reassigned here before the single AppendLine call, so each line reflects
        /// only the current invoice.
        /// </summary>
        public override void Append(string file)
        {
            this.NR_DCI_A_RETIFICAR = this.store.DCIInvoice.NumeroDCI;
            this.NR_PAF_RESTITUICAO = this.store.DCIInvoice.NumeroProcesso;

            // Keys are literal strings compared with ==, which is ordinal and case-sensitive.
            // "Multa de mora II" has a lowercase m, while the IPI, PIS and COFINS fine
            // descriptions use "Mora", and each must match the stored Descricao exactly. A pair
            // with no matching entry leaves the field at the 0m fallback.
            this.VL_DIF_II_PE = GetRetificacaoValueBy("DCI - PE", "Imposto de Importação");
            this.VL_MULTA_DIF_II_PE = GetRetificacaoValueBy("DCI - PE", "Multa de mora II");
            this.VL_JUROS_DIF_II_PE = GetRetificacaoValueBy("DCI - PE", "Juros de Mora II");

            this.VL_DIF_IPI_PE = GetRetificacaoValueBy("DCI - PE", "Imposto sobre Produtos Industrializados");
            this.VL_MULTA_DIF_IPI_PE = GetRetificacaoValueBy("DCI - PE", "Multa de Mora IPI");
            this.VL_JUROS_DIF_IPI_PE = GetRetificacaoValueBy("DCI - PE", "Juros de Mora IPI");

            this.VL_DIF_PIS_PE = GetRetificacaoValueBy("DCI - PE", "PIS/PASEP");
            this.VL_MULTA_DIF_PIS_PE = GetRetificacaoValueBy("DCI - PE", "Multa de Mora PIS/PASEP");
            this.VL_JUROS_DIF_PIS_PE = GetRetificacaoValueBy("DCI - PE", "Juros de Mora PIS/PASEP");

            this.VL_DIF_COFINS_PE = GetRetificacaoValueBy("DCI - PE", "COFINS");
            this.VL_MULTA_DIF_COFINS_PE = GetRetificacaoValueBy("DCI - PE", "Multa de Mora COFINS");
            this.VL_JUROS_DIF_COFINS_PE = GetRetificacaoValueBy("DCI - PE", "Juros de Mora COFINS");

            // The modality key changes here. "com" and "Sem" differ in case between the two PI
            // keys and must match the stored Modalidade exactly.
            this.VL_DIF_II_PIcPPB = GetRetificacaoValueBy("DCI - PI com PPB", "Imposto de Importação");
            this.VL_MULTA_DIF_II_PIcPPB = GetRetificacaoValueBy("DCI - PI com PPB", "Multa de mora II");
            this.VL_JUROS_DIF_II_PIcPPB = GetRetificacaoValueBy("DCI - PI com PPB", "Juros de Mora II");

            this.VL_DIF_PIS_PIcPPB = GetRetificacaoValueBy("DCI - PI com PPB", "PIS/PASEP");
            this.VL_MULTA_DIF_PIS_PIcPPB = GetRetificacaoValueBy("DCI - PI com PPB", "Multa de Mora PIS/PASEP");
            this.VL_JUROS_DIF_PIS_PIcPPB = GetRetificacaoValueBy("DCI - PI com PPB", "Juros de Mora PIS/PASEP");

            this.VL_DIF_COFINS_PIcPPB = GetRetificacaoValueBy("DCI - PI com PPB", "COFINS");
            this.VL_MULTA_DIF_COFINS_PIcPPB = GetRetificacaoValueBy("DCI - PI com PPB", "Multa de Mora COFINS");
            this.VL_JUROS_DIF_COFINS_PIcPPB = GetRetificacaoValueBy("DCI - PI com PPB", "Juros de Mora COFINS");

            this.VL_DIF_II_PIsPPB = GetRetificacaoValueBy("DCI - PI Sem PPB", "Imposto de Importação");
            this.VL_MULTA_DIF_II_PIsPPB = GetRetificacaoValueBy("DCI - PI Sem PPB", "Multa de mora II");
            this.VL_JUROS_DIF_II_PIsPPB = GetRetificacaoValueBy("DCI - PI Sem PPB", "Juros de Mora II");

            this.VL_DIF_IPI_PIsPPB = GetRetificacaoValueBy("DCI - PI Sem PPB", "Imposto sobre Produtos Industrializados");
            this.VL_MULTA_DIF_IPI_PIsPPB = GetRetificacaoValueBy("DCI - PI Sem PPB", "Multa de Mora IPI");
            this.VL_JUROS_DIF_IPI_PIsPPB = GetRetificacaoValueBy("DCI - PI Sem PPB", "Juros de Mora IPI");

            this.VL_DIF_PIS_PIsPPB = GetRetificacaoValueBy("DCI - PI Sem PPB", "PIS/PASEP");
            this.VL_MULTA_DIF_PIS_PIsPPB = GetRetificacaoValueBy("DCI - PI Sem PPB", "Multa de Mora PIS/PASEP");
            this.VL_JUROS_DIF_PIS_PIsPPB = GetRetificacaoValueBy("DCI - PI Sem PPB", "Juros de Mora PIS/PASEP");

            this.VL_DIF_COFINS_PIsPPB = GetRetificacaoValueBy("DCI - PI Sem PPB", "COFINS");
            this.VL_MULTA_DIF_COFINS_PIsPPB = GetRetificacaoValueBy("DCI - PI Sem PPB", "Multa de Mora COFINS");
            this.VL_JUROS_DIF_COFINS_PIsPPB = GetRetificacaoValueBy("DCI - PI Sem PPB", "Juros de Mora COFINS");

            this.AppendLine(file, this);


        }

        /// <summary>
        /// Scans store.DCIInvoice.Retificacoes for the entry whose Modalidade and Descricao both
        /// equal the arguments and takes that entry's Valor, a single value rather than a sum. It
        /// passes 0m as the fallback to the three-argument FirstOrDefault from the Utils namespace.
        /// For example, a list holding only ("DCI - PE", "COFINS", 150.00) yields 150.00 for
        /// VL_DIF_COFINS_PE and 0 for every other field.
        /// </summary>
        private decimal GetRetificacaoValueBy(string Modalidade, string Descricao)
        {
            return store.DCIInvoice.Retificacoes.FirstOrDefault(c => c.Modalidade == Modalidade && c.Descricao == Descricao, d => d.Valor, 0m);

        }


    }

}
