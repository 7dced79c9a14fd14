/*
 * Writes one type "33" line per insumo with its statistical quantity and the invoice's destination
 * code. Where the insumo is flagged as differing from TEC or TIPI, the line also carries the
 * matching justification text and rate. The instance is owned by Registro31 and reused, so every
 * field is reassigned on each call.
 */
namespace GaldeZa.DI.DCI.Registros
{
    using FileHelpers;

    [FixedLengthRecord()]
    class Registro33 : Registro<Registro33>
    {
        public Registro33(DCIStore store) : base(store) { }

        private Registro33() : base(null) { }

        [FieldFixedLength(3), FieldAlign(AlignMode.Right, '0')]
        public int NR_ITEM_NF_SAIDA;

        [FieldFixedLength(15)]
        public string CD_INT_INSUMO;

        [FieldFixedLength(14), FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_TOT_INS_EST;

        [FieldFixedLength(1)]
        public int CD_LOCAL_DESTINO;

        [FieldFixedLength(253)]
        public string TX_JUSTI_II_DIF_TEC;

        [FieldFixedLength(5), FieldConverter(typeof(DecimalConverter), 5, 2)]
        public decimal PC_ALIQ_II_DIF_TEC;

        [FieldFixedLength(253)]
        public string TX_JUSTI_IPI_DIF_TIPI;

        [FieldFixedLength(5), FieldConverter(typeof(DecimalConverter), 5, 2)]
        public decimal PC_ALIQ_IPI_DIF_TIPI;

        [FieldFixedLength(14), FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_INSUMO_LOC_DEST;

        [FieldFixedLength(2)]
        public string CD_TIPO_REGISTRO = "33";

        public override void Append(string file)
        {
            AppendLine(file, this);
        }

        public void Append(string file, DCIInvoiceItem item, DCIInvoiceItem insumo)
        {
            // As on the 32 line, the number is the parent item's LineNum and is zero unless the
            // type is Individual.
            NR_ITEM_NF_SAIDA = TipoDCI == TipoDCI.Individual ? item.LineNum : 0;
            CD_INT_INSUMO = insumo.CodigoProduto;
            QT_TOT_INS_EST = insumo.QuantidadeEstatistica;
            CD_LOCAL_DESTINO = store.DCIInvoice.CodDestino;
            // Each flag controls only its own pair. With DiferenteTEC true and DiferenteTIPI
            // false, the II text and rate are filled, while the IPI text stays blank and its rate
            // is 0.
            TX_JUSTI_II_DIF_TEC = insumo.DiferenteTEC ? insumo.FundamentacaoTEC : string.Empty;
            PC_ALIQ_II_DIF_TEC = insumo.DiferenteTEC ? insumo.AliquotaII : 0;
            TX_JUSTI_IPI_DIF_TIPI = insumo.DiferenteTIPI ? insumo.FundamentacaoTIPI : string.Empty;
            PC_ALIQ_IPI_DIF_TIPI = insumo.DiferenteTIPI ? insumo.AliquotaIPI : 0;
            // The destination quantity is always written as zero.
            QT_INSUMO_LOC_DEST = 0;
            Append(file);

        }

    }
}
