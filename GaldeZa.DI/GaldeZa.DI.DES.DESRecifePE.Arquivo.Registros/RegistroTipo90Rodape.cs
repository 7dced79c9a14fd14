/*
 * Maps the type 90 trailer line for FileHelpers. It holds a detail-line count and totals for
 * services, deductions and conditional and unconditional discounts, each in fixed columns.
 */
namespace GaldeZa.DI.DES.DESRecifePE.Arquivo.Registros
{
    [FileHelpers.FixedLengthRecord]
    public class RegistroTipo90Rodape
    {
        [FileHelpers.FieldFixedLength(2)]
        public int TipoRegistro { get; set; } = 90;
        /// <summary>
        /// Zero-filled to eight digits, so 3 is written as "00000003" and counts above 99,999,999
        /// do not fit.
        /// </summary>
        [FileHelpers.FieldFixedLength(8)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right, '0')]
        public int NumeroLinhasDetalhe { get; set; }
        /// <summary>
        /// Totals use the same two-implied-decimal encoding as the detail amounts, so 10500.75 is
        /// written as "000000001050075".
        /// </summary>
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right, '0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal ValorTotalServicos { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right, '0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal ValorTotalDeducoes { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right, '0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal ValorTotalDescontosCondicionados { get; set; }
        [FileHelpers.FieldFixedLength(15)]
        [FileHelpers.FieldAlign(FileHelpers.AlignMode.Right, '0')]
        [FileHelpers.FieldConverter(typeof(Registros.Conversores.ConversorDecimal), 2)]
        public decimal ValorTotalDescontosIncondicionados { get; set; }
    }
}
