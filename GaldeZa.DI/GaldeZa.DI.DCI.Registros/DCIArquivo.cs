/*
 * Defines two fixed-width record layouts for the FileHelpers library, whose attributes set each
 * field's width, position and padding. Each class's Append copies values from store.DCIInvoice
 * into its own fields and then passes itself to the base AppendLine together with the file path,
 * so one Append call produces one record. Registro01 carries the invoice header, and most invoice
 * columns are filled only when TipoDCI is Individual. Registro02 turns the invoice's
 * MandadosJudiciais list into S/N flags and amounts, one pair for each combination of Modalidade
 * and Descricao. Append reassigns every field it uses, so a reused instance does not carry values
 * over from an earlier call.
 */
using FileHelpers;
using System;
using System.Linq;
using GaldeZa.DI.DCI;
using GaldeZa.DI.DCI.Registros;

namespace GaldeZa.DI.DCI.Registros
{
    /// <summary>
    /// Record "01": the widths declared below add up to 113 characters
    /// (2+1+1+6+14+14+5+6+8+8+4+1+14+2+1+3+4+19). FileHelpers lays fields out in declaration order,
    /// so inserting, moving or resizing a field shifts every later column.
    /// </summary>
    [FixedLengthRecord()]
    internal class Registro01 : Registro<Registro01>
    {
        /// <summary>
        /// Set only by this initializer; Append never writes it, so each line starts with "01".
        /// </summary>
        [FieldFixedLength(2)]
        public string CD_TIPO_REGISTRO = "01";
        [FieldFixedLength(1)]
        public int CD_TIPO_DCI;
        /// <summary>
        /// Initialized to 2 and never touched by Append, so every record carries 2 unless a caller
        /// changes the field before appending.
        /// </summary>
        [FieldFixedLength(1)]
        public int CD_ORIGEM_DCI = 2;
        /// <summary>
        /// Append resets this to null on every call, so any value assigned beforehand never reaches
        /// the output.
        /// </summary>
        [FieldFixedLength(6)]
        [FieldConverter(ConverterKind.Date, "yyyyMM")]
        [FieldAlign(AlignMode.Right, '0')]
        public DateTime? DT_REFERENCIA_DCI;
        /// <summary>
        /// Right alignment with '0' pads a shorter value with leading zeros to 14 characters when
        /// writing.
        /// </summary>
        [FieldFixedLength(14)]
        [FieldAlign(AlignMode.Right, '0')]
        public string NR_CNPJ_INTERNADOR;
        /// <summary>
        /// For a non-Individual DCI, Append stores 0 here, which the zero padding writes as
        /// fourteen zeros.
        /// </summary>
        [FieldFixedLength(14)]
        [FieldAlign(AlignMode.Right, '0')]
        public long NR_INSCRICAO_EST;
        [FieldFixedLength(5)]
        public string NR_SERIE_NF_SAIDA;
        [FieldFixedLength(6)]
        [FieldAlign(AlignMode.Right, '0')]
        public int NR_NF_SAIDA;
        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        [FieldAlign(AlignMode.Right, '0')]
        public DateTime? DT_EMISS_NF_SAIDA;
        [FieldFixedLength(8)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        [FieldAlign(AlignMode.Right, '0')]
        public DateTime? DT_SAIDA_NF_SAIDA;
        [FieldFixedLength(4)]
        [FieldAlign(AlignMode.Right, '0')]
        public int CD_CFOP_NF_SAIDA;
        [FieldFixedLength(1)]
        public int CD_TIPO_DESTINAT;
        /// <summary>
        /// Holds either the CNPJ text or the CPF text. Zero padding fills the value to 14
        /// characters, so the "0" used for a non-Individual DCI is written as fourteen zeros.
        /// </summary>
        [FieldFixedLength(14)]
        [FieldAlign(AlignMode.Right, '0')]
        public string NR_DESTINAT;
        [FieldFixedLength(2)]
        public string CD_UF_DESTINO;
        [FieldFixedLength(1)]
        public string IN_SAIDA_ALC_AO;
        [FieldFixedLength(3)]
        [FieldAlign(AlignMode.Right, '0')]
        public int NR_BANCO_ARREC;
        [FieldFixedLength(4)]
        [FieldAlign(AlignMode.Right, '0')]
        public int NR_AG_BCO_ARREC;
        [FieldFixedLength(19)]
        [FieldAlign(AlignMode.Right, '0')]
        public long NR_CC_AG_BCO_ARREC;

        /// <summary>
        /// The store defaults to null, but Append reads store.DCIInvoice, so an instance needs a
        /// real store before Append is called.
        /// </summary>
        public Registro01(DCIStore store = null) : base(store)
        {
        }

        /// <summary>
        /// A private parameterless constructor that leaves the store null; code outside the class
        /// must use the public constructor.
        /// </summary>
        private Registro01() : base(null) { }

        /// <summary>
        /// Every assignment runs before AppendLine because the line is built from the field values
        /// current at that moment.
        /// </summary>
        public override void Append(string file)
        {
            // Converts the enum to its integer value for the one-digit field.
            CD_TIPO_DCI = (int)this.TipoDCI;
            DT_REFERENCIA_DCI = null;
            NR_CNPJ_INTERNADOR = store.DCIInvoice.CNPJInternadorParaArquivo;
            // From here to the IN_SAIDA_ALC_AO line, each value is taken from the invoice only
            // when TipoDCI is Individual; otherwise it becomes 0, empty or null. The internador
            // CNPJ and the bank fields are set the same way for every type.
            NR_INSCRICAO_EST = TipoDCI == TipoDCI.Individual ? store.DCIInvoice.IEInternador : 0;
            NR_SERIE_NF_SAIDA = TipoDCI == TipoDCI.Individual ? store.DCIInvoice.Serie : string.Empty;
            NR_NF_SAIDA = TipoDCI == TipoDCI.Individual ? store.DCIInvoice.Serial : 0;
            // A non-Individual DCI stores null in both yyyyMMdd dates.
            DT_EMISS_NF_SAIDA = TipoDCI == TipoDCI.Individual ? store.DCIInvoice.DataEmissao : null;
            DT_SAIDA_NF_SAIDA = TipoDCI == TipoDCI.Individual ? store.DCIInvoice.DataSaida : null;
            CD_CFOP_NF_SAIDA = TipoDCI == TipoDCI.Individual ? store.DCIInvoice.CFOP : 0;
            // Nested conditional: Individual with PossuiCNPJ gives 1, Individual without a CNPJ
            // gives 2, and any other type gives 0.
            CD_TIPO_DESTINAT = TipoDCI == TipoDCI.Individual ? store.DCIInvoice.PossuiCNPJ ? 1 : 2 : 0;
            // Uses the same branching as the line above. CPF goes through ToString so that both
            // kinds of ID fit the string field.
            NR_DESTINAT = TipoDCI == TipoDCI.Individual ? store.DCIInvoice.PossuiCNPJ ? store.DCIInvoice.CNPJParaArquivo : store.DCIInvoice.CPF.ToString() : "0";
            CD_UF_DESTINO = TipoDCI == TipoDCI.Individual ? store.DCIInvoice.UF : string.Empty;
            // "S" or "N" only for Individual; other types leave the one-character field empty.
            IN_SAIDA_ALC_AO = TipoDCI == TipoDCI.Individual ? store.DCIInvoice.ALC ? "S" : "N" : string.Empty;
            // The bank, branch and account fields are copied for every TipoDCI, unlike the invoice
            // fields above.
            NR_BANCO_ARREC = store.DCIInvoice.Banco;
            NR_AG_BCO_ARREC = store.DCIInvoice.Agencia;
            NR_CC_AG_BCO_ARREC = store.DCIInvoice.Conta;
            AppendLine(file, this);
        }
    }

    /// <summary>
    /// Record "02": three leading characters, then 35 flag/amount pairs of 1+15 characters each,
    /// 563 characters in all. The pairs come in groups: PE, PI com PPB and PI Sem PPB, each with
    /// total, multa and juros per tax, followed by two DCI-wide pairs.
    /// </summary>
    [FixedLengthRecord()]
    internal class Registro02 : Registro<Registro02>
    {
        [FieldFixedLength(2)]
        public string CD_TIPO_REGISTRO = "02";
        [FieldFixedLength(1)]
        public string IN_MANDADO_JUDIC;
        [FieldFixedLength(1)]
        public string IN_TOT_II_DIVER_PE;
        /// <summary>
        /// Every VL_ field uses the same converter, whose first argument, 15, matches the declared
        /// field width.
        /// </summary>
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_TOT_II_DIVER_PE;
        [FieldFixedLength(1)]
        public string IN_MULTA_MORA_II_DIVER_PE;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_MULTA_MORA_II_DIVER_PE;
        [FieldFixedLength(1)]
        public string IN_JUROS_MORA_II_DIVER_PE;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_JUROS_MORA_II_DIVER_PE;
        [FieldFixedLength(1)]
        public string IN_TOT_IPI_DIVER_PE;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_TOT_IPI_DIVER_PE;
        [FieldFixedLength(1)]
        public string IN_MULTA_MORA_IPI_DIVER_PE;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_MULTA_MORA_IPI_DIVER_PE;
        [FieldFixedLength(1)]
        public string IN_JUROS_MORA_IPI_DIVER_PE;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_JUROS_MORA_IPI_DIVER_PE;
        [FieldFixedLength(1)]
        public string IN_TOT_PIS_DIVER_PE;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_TOT_PIS_DIVER_PE;
        [FieldFixedLength(1)]
        public string IN_MULTA_MORA_PIS_DIVER_PE;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_MULTA_MORA_PIS_DIVER_PE;
        [FieldFixedLength(1)]
        public string IN_JUROS_MORA_PIS_DIVER_PE;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_JUROS_MORA_PIS_DIVER_PE;
        [FieldFixedLength(1)]
        public string IN_TOT_COFINS_DIVER_PE;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_TOT_COFINS_DIVER_PE;
        [FieldFixedLength(1)]
        public string IN_MULTA_MORA_COFINS_DIVER_PE;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_MULTA_MORA_COFINS_DIVER_PE;
        [FieldFixedLength(1)]
        public string IN_JUROS_MORA_COFINS_DIVER_PE;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_JUROS_MORA_COFINS_DIVER_PE;
        /// <summary>
        /// The PI com PPB group covers II, PIS and COFINS only; it has no IPI columns, unlike the
        /// PE and PI Sem PPB groups.
        /// </summary>
        [FieldFixedLength(1)]
        public string IN_TOT_II_DIVER_PIcPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_TOT_II_DIVER_PIcPPB;
        [FieldFixedLength(1)]
        public string IN_MULTA_MORA_II_DIVER_PIcPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_MULTA_MORA_II_DIVER_PIcPPB;
        [FieldFixedLength(1)]
        public string IN_JUROS_MORA_II_DIVER_PIcPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_JUROS_MORA_II_DIVER_PIcPPB;
        [FieldFixedLength(1)]
        public string IN_TOT_PIS_DIVER_PIcPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_TOT_PIS_DIVER_PIcPPB;
        [FieldFixedLength(1)]
        public string IN_MULTA_MORA_PIS_DIVER_PIcPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_MULTA_MORA_PIS_DIVER_PIcPPB;
        [FieldFixedLength(1)]
        public string IN_JUROS_MORA_PIS_DIVER_PIcPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_JUROS_MORA_PIS_DIVER_PIcPPB;
        [FieldFixedLength(1)]
        public string IN_TOT_COFINS_DIVER_PIcPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_TOT_COFINS_DIVER_PIcPPB;
        [FieldFixedLength(1)]
        public string IN_MULTA_MORA_COFINS_DIVER_PIcPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_MULTA_MORA_COFINS_DIVER_PIcPPB;
        [FieldFixedLength(1)]
        public string IN_JUROS_MORA_COFINS_DIVER_PIcPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_JUROS_MORA_COFINS_DIVER_PIcPPB;
        /// <summary>
        /// The PI Sem PPB group has the same four taxes as PE: II, IPI, PIS and COFINS.
        /// </summary>
        [FieldFixedLength(1)]
        public string IN_TOT_II_DIVER_PIsPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_TOT_II_DIVER_PIsPPB;
        [FieldFixedLength(1)]
        public string IN_MULTA_MORA_II_DIVER_PIsPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_MULTA_MORA_II_DIVER_PIsPPB;
        [FieldFixedLength(1)]
        public string IN_JUROS_MORA_II_DIVER_PIsPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_JUROS_MORA_II_DIVER_PIsPPB;
        [FieldFixedLength(1)]
        public string IN_TOT_IPI_DIVER_PIsPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_TOT_IPI_DIVER_PIsPPB;
        [FieldFixedLength(1)]
        public string IN_MULTA_MORA_IPI_DIVER_PIsPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_MULTA_MORA_IPI_DIVER_PIsPPB;
        [FieldFixedLength(1)]
        public string IN_JUROS_MORA_IPI_DIVER_PIsPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_JUROS_MORA_IPI_DIVER_PIsPPB;
        [FieldFixedLength(1)]
        public string IN_TOT_PIS_DIVER_PIsPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_TOT_PIS_DIVER_PIsPPB;
        [FieldFixedLength(1)]
        public string IN_MULTA_MORA_PIS_DIVER_PIsPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_MULTA_MORA_PIS_DIVER_PIsPPB;
        [FieldFixedLength(1)]
        public string IN_JUROS_MORA_PIS_DIVER_PIsPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_JUROS_MORA_PIS_DIVER_PIsPPB;
        [FieldFixedLength(1)]
        public string IN_TOT_COFINS_DIVER_PIsPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_TOT_COFINS_DIVER_PIsPPB;
        [FieldFixedLength(1)]
        public string IN_MULTA_MORA_COFINS_DIVER_PIsPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_MULTA_MORA_COFINS_DIVER_PIsPPB;
        [FieldFixedLength(1)]
        public string IN_JUROS_MORA_COFINS_DIVER_PIsPPB;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_JUROS_MORA_COFINS_DIVER_PIsPPB;
        /// <summary>
        /// The last two pairs use the bare Modalidade "DCI" rather than one of the PE or PI
        /// variants.
        /// </summary>
        [FieldFixedLength(1)]
        public string IN_MULTA_ATRA_DIVER_DCI;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_MULTA_ATRA_DIVER_DCI;
        [FieldFixedLength(1)]
        public string IN_TAXA_UTIL_DIVER_DCI;
        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_TAXA_UTIL_DIVER_DCI;

        /// <summary>
        /// Unlike Registro01, this constructor has no default for the store, so callers must pass
        /// one explicitly.
        /// </summary>
        public Registro02(DCIStore store) : base(store)
        {
        }

        private Registro02() : base(null) { }

        /// <summary>
        /// Each pair calls ExistsMandadoBy and GetMandadoValueBy with identical strings, so the
        /// flag and the amount describe the same entries. If one of the two calls gets a different
        /// string, the flag and the amount stop matching.
        /// </summary>
        public override void Append(string file)
        {
            // Taken from the invoice's Mandado flag, independently of the list, so it can be "S"
            // while every per-tax flag below is "N", or the other way round.
            IN_MANDADO_JUDIC = store.DCIInvoice.Mandado ? "S" : "N";
            // Modalidade strings must match the stored values exactly: "DCI - PI Sem PPB" has a
            // capital S, while "DCI - PI com PPB" has a lowercase c.
            IN_TOT_II_DIVER_PE = ExistsMandadoBy("DCI - PE", "Imposto de Importação");
            VL_TOT_II_DIVER_PE = GetMandadoValueBy("DCI - PE", "Imposto de Importação");
            // "Multa de mora II" uses a lowercase m, while the IPI, PIS and COFINS descriptions
            // use "Mora". Because the match is case-sensitive, stored descriptions need exactly
            // this casing.
            IN_MULTA_MORA_II_DIVER_PE = ExistsMandadoBy("DCI - PE", "Multa de mora II");
            VL_MULTA_MORA_II_DIVER_PE = GetMandadoValueBy("DCI - PE", "Multa de mora II");
            IN_JUROS_MORA_II_DIVER_PE = ExistsMandadoBy("DCI - PE", "Juros de Mora II");
            VL_JUROS_MORA_II_DIVER_PE = GetMandadoValueBy("DCI - PE", "Juros de Mora II");
            IN_TOT_IPI_DIVER_PE = ExistsMandadoBy("DCI - PE", "Imposto sobre Produtos Industrializados");
            VL_TOT_IPI_DIVER_PE = GetMandadoValueBy("DCI - PE", "Imposto sobre Produtos Industrializados");
            IN_MULTA_MORA_IPI_DIVER_PE = ExistsMandadoBy("DCI - PE", "Multa de Mora IPI");
            VL_MULTA_MORA_IPI_DIVER_PE = GetMandadoValueBy("DCI - PE", "Multa de Mora IPI");
            IN_JUROS_MORA_IPI_DIVER_PE = ExistsMandadoBy("DCI - PE", "Juros de Mora IPI");
            VL_JUROS_MORA_IPI_DIVER_PE = GetMandadoValueBy("DCI - PE", "Juros de Mora IPI");
            IN_TOT_PIS_DIVER_PE = ExistsMandadoBy("DCI - PE", "PIS/PASEP");
            VL_TOT_PIS_DIVER_PE = GetMandadoValueBy("DCI - PE", "PIS/PASEP");
            IN_MULTA_MORA_PIS_DIVER_PE = ExistsMandadoBy("DCI - PE", "Multa de Mora PIS/PASEP");
            VL_MULTA_MORA_PIS_DIVER_PE = GetMandadoValueBy("DCI - PE", "Multa de Mora PIS/PASEP");
            IN_JUROS_MORA_PIS_DIVER_PE = ExistsMandadoBy("DCI - PE", "Juros de Mora PIS/PASEP");
            VL_JUROS_MORA_PIS_DIVER_PE = GetMandadoValueBy("DCI - PE", "Juros de Mora PIS/PASEP");
            IN_TOT_COFINS_DIVER_PE = ExistsMandadoBy("DCI - PE", "COFINS");
            VL_TOT_COFINS_DIVER_PE = GetMandadoValueBy("DCI - PE", "COFINS");
            IN_MULTA_MORA_COFINS_DIVER_PE = ExistsMandadoBy("DCI - PE", "Multa de Mora COFINS");
            VL_MULTA_MORA_COFINS_DIVER_PE = GetMandadoValueBy("DCI - PE", "Multa de Mora COFINS");
            IN_JUROS_MORA_COFINS_DIVER_PE = ExistsMandadoBy("DCI - PE", "Juros de Mora COFINS");
            VL_JUROS_MORA_COFINS_DIVER_PE = GetMandadoValueBy("DCI - PE", "Juros de Mora COFINS");
            IN_TOT_II_DIVER_PIcPPB = ExistsMandadoBy("DCI - PI com PPB", "Imposto de Importação");
            VL_TOT_II_DIVER_PIcPPB = GetMandadoValueBy("DCI - PI com PPB", "Imposto de Importação");
            IN_MULTA_MORA_II_DIVER_PIcPPB = ExistsMandadoBy("DCI - PI com PPB", "Multa de mora II");
            VL_MULTA_MORA_II_DIVER_PIcPPB = GetMandadoValueBy("DCI - PI com PPB", "Multa de mora II");
            IN_JUROS_MORA_II_DIVER_PIcPPB = ExistsMandadoBy("DCI - PI com PPB", "Juros de Mora II");
            VL_JUROS_MORA_II_DIVER_PIcPPB = GetMandadoValueBy("DCI - PI com PPB", "Juros de Mora II");
            IN_TOT_PIS_DIVER_PIcPPB = ExistsMandadoBy("DCI - PI com PPB", "PIS/PASEP");
            VL_TOT_PIS_DIVER_PIcPPB = GetMandadoValueBy("DCI - PI com PPB", "PIS/PASEP");
            IN_MULTA_MORA_PIS_DIVER_PIcPPB = ExistsMandadoBy("DCI - PI com PPB", "Multa de Mora PIS/PASEP");
            VL_MULTA_MORA_PIS_DIVER_PIcPPB = GetMandadoValueBy("DCI - PI com PPB", "Multa de Mora PIS/PASEP");
            IN_JUROS_MORA_PIS_DIVER_PIcPPB = ExistsMandadoBy("DCI - PI com PPB", "Juros de Mora PIS/PASEP");
            VL_JUROS_MORA_PIS_DIVER_PIcPPB = GetMandadoValueBy("DCI - PI com PPB", "Juros de Mora PIS/PASEP");
            IN_TOT_COFINS_DIVER_PIcPPB = ExistsMandadoBy("DCI - PI com PPB", "COFINS");
            VL_TOT_COFINS_DIVER_PIcPPB = GetMandadoValueBy("DCI - PI com PPB", "COFINS");
            IN_MULTA_MORA_COFINS_DIVER_PIcPPB = ExistsMandadoBy("DCI - PI com PPB", "Multa de Mora COFINS");
            VL_MULTA_MORA_COFINS_DIVER_PIcPPB = GetMandadoValueBy("DCI - PI com PPB", "Multa de Mora COFINS");
            IN_JUROS_MORA_COFINS_DIVER_PIcPPB = ExistsMandadoBy("DCI - PI com PPB", "Juros de Mora COFINS");
            VL_JUROS_MORA_COFINS_DIVER_PIcPPB = GetMandadoValueBy("DCI - PI com PPB", "Juros de Mora COFINS");
            IN_TOT_II_DIVER_PIsPPB = ExistsMandadoBy("DCI - PI Sem PPB", "Imposto de Importação");
            VL_TOT_II_DIVER_PIsPPB = GetMandadoValueBy("DCI - PI Sem PPB", "Imposto de Importação");
            IN_MULTA_MORA_II_DIVER_PIsPPB = ExistsMandadoBy("DCI - PI Sem PPB", "Multa de mora II");
            VL_MULTA_MORA_II_DIVER_PIsPPB = GetMandadoValueBy("DCI - PI Sem PPB", "Multa de mora II");
            IN_JUROS_MORA_II_DIVER_PIsPPB = ExistsMandadoBy("DCI - PI Sem PPB", "Juros de Mora II");
            VL_JUROS_MORA_II_DIVER_PIsPPB = GetMandadoValueBy("DCI - PI Sem PPB", "Juros de Mora II");
            IN_TOT_IPI_DIVER_PIsPPB = ExistsMandadoBy("DCI - PI Sem PPB", "Imposto sobre Produtos Industrializados");
            VL_TOT_IPI_DIVER_PIsPPB = GetMandadoValueBy("DCI - PI Sem PPB", "Imposto sobre Produtos Industrializados");
            IN_MULTA_MORA_IPI_DIVER_PIsPPB = ExistsMandadoBy("DCI - PI Sem PPB", "Multa de Mora IPI");
            VL_MULTA_MORA_IPI_DIVER_PIsPPB = GetMandadoValueBy("DCI - PI Sem PPB", "Multa de Mora IPI");
            IN_JUROS_MORA_IPI_DIVER_PIsPPB = ExistsMandadoBy("DCI - PI Sem PPB", "Juros de Mora IPI");
            VL_JUROS_MORA_IPI_DIVER_PIsPPB = GetMandadoValueBy("DCI - PI Sem PPB", "Juros de Mora IPI");
            IN_TOT_PIS_DIVER_PIsPPB = ExistsMandadoBy("DCI - PI Sem PPB", "PIS/PASEP");
            VL_TOT_PIS_DIVER_PIsPPB = GetMandadoValueBy("DCI - PI Sem PPB", "PIS/PASEP");
            IN_MULTA_MORA_PIS_DIVER_PIsPPB = ExistsMandadoBy("DCI - PI Sem PPB", "Multa de Mora PIS/PASEP");
            VL_MULTA_MORA_PIS_DIVER_PIsPPB = GetMandadoValueBy("DCI - PI Sem PPB", "Multa de Mora PIS/PASEP");
            IN_JUROS_MORA_PIS_DIVER_PIsPPB = ExistsMandadoBy("DCI - PI Sem PPB", "Juros de Mora PIS/PASEP");
            VL_JUROS_MORA_PIS_DIVER_PIsPPB = GetMandadoValueBy("DCI - PI Sem PPB", "Juros de Mora PIS/PASEP");
            IN_TOT_COFINS_DIVER_PIsPPB = ExistsMandadoBy("DCI - PI Sem PPB", "COFINS");
            VL_TOT_COFINS_DIVER_PIsPPB = GetMandadoValueBy("DCI - PI Sem PPB", "COFINS");
            IN_MULTA_MORA_COFINS_DIVER_PIsPPB = ExistsMandadoBy("DCI - PI Sem PPB", "Multa de Mora COFINS");
            VL_MULTA_MORA_COFINS_DIVER_PIsPPB = GetMandadoValueBy("DCI - PI Sem PPB", "Multa de Mora COFINS");
            IN_JUROS_MORA_COFINS_DIVER_PIsPPB = ExistsMandadoBy("DCI - PI Sem PPB", "Juros de Mora COFINS");
            VL_JUROS_MORA_COFINS_DIVER_PIsPPB = GetMandadoValueBy("DCI - PI Sem PPB", "Juros de Mora COFINS");
            IN_MULTA_ATRA_DIVER_DCI = ExistsMandadoBy("DCI", "Multa por Atraso");
            VL_MULTA_ATRA_DIVER_DCI = GetMandadoValueBy("DCI", "Multa por Atraso");
            IN_TAXA_UTIL_DIVER_DCI = ExistsMandadoBy("DCI", "Taxa de Utilização");
            VL_TAXA_UTIL_DIVER_DCI = GetMandadoValueBy("DCI", "Taxa de Utilização");
            // Runs after all 71 field assignments above, so the record is written with the current
            // invoice's values.
            AppendLine(file, this);
        }

        /// <summary>
        /// String == is an ordinal, case-sensitive comparison. An empty list, or one with no entry
        /// matching both strings, gives "N". Several matching entries still give a single "S".
        /// </summary>
        private string ExistsMandadoBy(string Modalidade, string Descricao)
        {
            if (!store.DCIInvoice.MandadosJudiciais.Any(c => c.Modalidade == Modalidade && c.Descricao == Descricao))
                return "N";
            return "S";
        }

        /// <summary>
        /// Filters with the same predicate as ExistsMandadoBy, then the second lambda picks Valor
        /// from the matched entry for the 15-character amount column.
        /// </summary>
        private decimal GetMandadoValueBy(string Modalidade, string Descricao)
        {
            return store.DCIInvoice.MandadosJudiciais.FirstOrDefault(c => c.Modalidade == Modalidade && c.Descricao == Descricao, d => d.Valor);
        }
    }
}
