/*
 * Writes one type "35" line per DI entry document of an insumo. The line holds the DI number in
 * one of two forms, the addition and item, the quantity, and the unit values of product, freight
 * and insurance with their currency codes. DecretoLei controls the values and currencies.
 * DIComSuspensao separately sets the PIS/COFINS suspension flag. Registro31 reuses the instance,
 * so each call assigns every field.
 */
namespace GaldeZa.DI.DCI.Registros
{
    using FileHelpers;

    [FixedLengthRecord()]
    class Registro35 : Registro<Registro35>
    {
        public Registro35(DCIStore store) : base(store) { }

        private Registro35() : base(null) { }

        [FieldFixedLength(10), FieldAlign(AlignMode.Right, '0')]
        public long NR_DI;

        [FieldFixedLength(15), FieldAlign(AlignMode.Right, '0')]
        public long NR_DI_ANTIGA;

        [FieldFixedLength(12)]
        public string NR_ADICAO_DI;

        [FieldFixedLength(2), FieldAlign(AlignMode.Right, '0')]
        public int NR_ITEM_ADICAO;

        [FieldFixedLength(1)]
        public string IN_DL_288_67_DI;

        [FieldFixedLength(14), FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_INSUMO_UNID_INS;

        [FieldFixedLength(20), FieldConverter(typeof(DecimalConverter), 20, 7)]
        public decimal VL_INSUMO_UNID_DI;

        [FieldFixedLength(3), FieldAlign(AlignMode.Right, '0')]
        public int CD_MOEDA_NEG_DI;

        [FieldFixedLength(20), FieldConverter(typeof(DecimalConverter), 20, 7)]
        public decimal VL_FRETE_UNID_DI;

        [FieldFixedLength(3), FieldAlign(AlignMode.Right, '0')]
        public int CD_MOEDA_FRETE_DI;

        [FieldFixedLength(20), FieldConverter(typeof(DecimalConverter), 20, 7)]
        public decimal VL_SEGURO_UNID_DI;

        [FieldFixedLength(3), FieldAlign(AlignMode.Right, '0')]
        public int CD_MOEDA_SEGURO_DI;

        [FieldFixedLength(15)]
        public string CD_INT_INSUMO;

        [FieldFixedLength(1)]
        public int CD_LOCAL_DESTINO;

        [FieldFixedLength(1)]
        public string IN_SUSPENSAO_PIS_COFINS;

        [FieldFixedLength(2)]
        public string CD_TIPO_REGISTRO = "35";

        public override void Append(string file)
        {
            AppendLine(file, this);
        }

        public void Append(string file, DCIDocumentoDeEntrada doc)
        {
            // Only one DI number comes from the document, chosen by DIEletronica. An old-style
            // number joins AnoDI, OrgaoDI and SequencialDI as text, so "12", "345" and "6789"
            // become 123456789, padded to 000000123456789. If the text is not all digits or
            // overflows a long, long.Parse throws.
            NR_DI = doc.DIEletronica ? doc.NumeroDI : 0;
            NR_DI_ANTIGA = doc.DIEletronica ? 0 : long.Parse($"{doc.AnoDI}{doc.OrgaoDI}{doc.SequencialDI}");
            NR_ADICAO_DI = doc.AdicaoDIN;
            NR_ITEM_ADICAO = doc.ItemAdicaoDI;
            IN_DL_288_67_DI = doc.DecretoLei ? "S" : "N";
            QT_INSUMO_UNID_INS = doc.QuantidadeComercial;
            // When DecretoLei is false, all six value and currency fields are zero, whatever the
            // suspension flag says.
            VL_INSUMO_UNID_DI = doc.DecretoLei && doc.DecretoLei ? doc.ProdutoValorUnitario : 0;
            CD_MOEDA_NEG_DI = doc.DecretoLei && doc.DecretoLei ? doc.ProdutoMoeda : 0;
            VL_FRETE_UNID_DI = doc.DecretoLei && doc.DecretoLei ? doc.FreteValorUnitario : 0;
            CD_MOEDA_FRETE_DI = doc.DecretoLei && doc.DecretoLei ? doc.FreteMoeda : 0;
            VL_SEGURO_UNID_DI = doc.DecretoLei && doc.DecretoLei ? doc.SeguroValorUnitario : 0;
            CD_MOEDA_SEGURO_DI = doc.DecretoLei && doc.DecretoLei ? doc.SeguroMoeda : 0;
            // On this line the insumo code is always blank and the destination is always zero.
            CD_INT_INSUMO = string.Empty;
            CD_LOCAL_DESTINO = 0;
            // This flag does not depend on DecretoLei, so a line can carry "S" here while its
            // values are zero.
            IN_SUSPENSAO_PIS_COFINS = doc.DIComSuspensao ? "S" : "N";
            Append(file);
        }
    }
}
