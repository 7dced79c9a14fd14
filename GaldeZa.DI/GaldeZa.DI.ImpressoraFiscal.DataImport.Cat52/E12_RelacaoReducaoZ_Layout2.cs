/*
 * Maps one fixed-width E12 line to fields with FileHelpers attributes. Each FieldFixedLength
 * consumes that many characters in declaration order, so reordering or resizing a field shifts
 * every field after it. The widths add up to 104 characters, and the default FixedLengthRecord
 * mode expects exactly that length. Blank fields that carry FieldNullValue fall back to those
 * defaults.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.Cat52
{
    [FixedLengthRecord()]
    public class E12_RelacaoReducaoZ_Layout2
    {
        [FieldFixedLength(3)]
        public string Tipo;
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string NumeroFabricacao;
        [FieldFixedLength(1)]
        public string MfAdicional;
        [FieldFixedLength(20), FieldTrim(TrimMode.Right)]
        public string ModeloEcf;
        [FieldFixedLength(2), FieldNullValue(typeof(int), "0")]
        public int NumeroOrdemUsuarioEcf;
        [FieldFixedLength(6), FieldNullValue(typeof(int), "0")]
        public int NumeroContadorReducaoZ;
        /// <summary>
        /// The '0' alignment applies to this counter and the next one when a record is written.
        /// </summary>
        [FieldFixedLength(9), FieldAlign(AlignMode.Left, '0')]
        public int NumeroContadorOrdemOperacao;
        [FieldFixedLength(6), FieldAlign(AlignMode.Left, '0')]
        public int NumeroContadorReinicioOperacao;
        /// <summary>
        /// Eight-digit dates in Consts.DateFormat; blank text becomes the
        /// Consts.DateTimeDefaultString date.
        /// </summary>
        [FieldFixedLength(8), FieldConverter(ConverterKind.Date, Consts.DateFormat), FieldNullValue(typeof(DateTime), Consts.DateTimeDefaultString)]
        public DateTime DataMovimento;
        [FieldFixedLength(8), FieldConverter(ConverterKind.Date, Consts.DateFormat), FieldNullValue(typeof(DateTime), Consts.DateTimeDefaultString)]
        public DateTime DataEmissao;
        [FieldFixedLength(6), FieldNullValue(typeof(string), "000000")]
        public string HoraEmissao;
        [FieldFixedLength(14), FieldConverter(typeof(MoneyConverter)), FieldNullValue(typeof(decimal), "0")]
        public decimal VendaBrutaDia;
        /// <summary>
        /// S reads as true and N as false; blank falls back to false.
        /// </summary>
        [FieldFixedLength(1), FieldConverter(ConverterKind.Boolean, "S", "N"), FieldNullValue(typeof(bool), "false")]
        public bool IncidenciaDescontoIssqn;
    }
}
