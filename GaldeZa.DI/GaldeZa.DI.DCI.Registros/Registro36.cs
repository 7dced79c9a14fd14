/*
 * Maps one entry document onto a FileHelpers fixed-length record and writes it as a line. The
 * fields are laid out in declaration order, so the private register type "36" is written last.
 * Append(file, doc) fills every field from the document, then calls the override, which writes
 * this instance's current state.
 */
using FileHelpers;

namespace GaldeZa.DI.DCI.Registros
{
    [FixedLengthRecord]
    internal class Registro36 : Registro<Registro36>
    {
        [FieldFixedLength(10)]
        [FieldAlign(AlignMode.Right, '0')]
        public long NR_DSI;

        [FieldFixedLength(15)]
        [FieldAlign(AlignMode.Right, '0')]
        public long NR_DSI_ANTIGA;

        [FieldFixedLength(3)]
        [FieldAlign(AlignMode.Right, '0')]
        public int NR_BEM;

        [FieldFixedLength(14)]
        [FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_INSUMO_UNID_DSI;

        [FieldFixedLength(15)]
        public string CD_INT_INSUMO;

        [FieldFixedLength(1)]
        public int CD_LOCAL_DESTINO;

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

        [FieldFixedLength(1)]
        public string IN_SUSPENSAO_PIS_COFINS;

        [FieldFixedLength(2)]
        private string CD_TIPO_REGISTRO = "36";

        public Registro36(DCIStore store) : base(store)
        { }

        /// <summary>
        /// A parameterless constructor that passes a null store. Because it is private, only this
        /// class or reflection can call it.
        /// </summary>
        private Registro36() : base(null)
        {
        }

        public override void Append(string file)
        {
            AppendLine(file, this);
        }

        /// <summary>
        /// Electronic DIs fill NR_DSI and zero NR_DSI_ANTIGA. Other DIs do the reverse: the year,
        /// organ and sequential number are joined as text and parsed, so "1", "23" and "4567" give
        /// 1234567. If the joined text is not numeric, or overflows a long, long.Parse throws.
        /// </summary>
        public void Append(string file, DCIDocumentoDeEntrada doc)
        {
            NR_DSI = doc.DIEletronica ? doc.NumeroDI : 0;
            NR_DSI_ANTIGA = doc.DIEletronica ? 0 : long.Parse($"{doc.AnoDI}{doc.OrgaoDI}{doc.SequencialDI}");
            NR_BEM = doc.NumeroBem;
            QT_INSUMO_UNID_DSI = doc.QuantidadeComercial;
            CD_INT_INSUMO = string.Empty;
            CD_LOCAL_DESTINO = 0;

            // The unit values and currency codes are written only for DIs with suspension.
            // Otherwise they are 0, and the PIS/COFINS flag is "N" instead of "S".
            VL_PROD_UNID_DSI = doc.DIComSuspensao ? doc.ProdutoValorUnitario : 0.0m;
            CD_MOEDA_NEG_DSI = doc.DIComSuspensao ? doc.ProdutoMoeda : 0; ;
            VL_FRETE_UNID_DSI = doc.DIComSuspensao ? doc.FreteValorUnitario : 0.0m;
            CD_MOEDA_FRETE_DSI = doc.DIComSuspensao ? doc.FreteMoeda : 0;
            VL_SEGURO_UNID_DSI = doc.DIComSuspensao ? doc.SeguroValorUnitario : 0.0m;
            CD_MOEDA_SEGURO_DSI = doc.DIComSuspensao ? doc.SeguroMoeda : 0;
            IN_SUSPENSAO_PIS_COFINS = doc.DIComSuspensao ? "S" : "N";

            Append(file);
        }
    }
}
