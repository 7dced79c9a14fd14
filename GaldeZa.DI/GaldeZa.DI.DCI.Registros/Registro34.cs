/*
 * Writes one type "34" line per NF entry document of an insumo. It copies the supplier CNPJ,
 * series, number, item, issue date, CFOP and quantity, and adds the unit value only when
 * DecretoLei is set. Every field is assigned on each call because the same instance, owned by
 * Registro31, writes all the NF documents.
 */
namespace GaldeZa.DI.DCI.Registros
{
    using FileHelpers;
    using System;

    [FixedLengthRecord()]
    class Registro34 : Registro<Registro34>
    {
        public Registro34(DCIStore store) : base(store) { }

        private Registro34() : base(null) { }

        [FieldFixedLength(14), FieldAlign(AlignMode.Right, '0')]
        public string NR_CNPJ_FORNECEDOR;

        [FieldFixedLength(5)]
        public string NR_SERIE_NF_AQUIS;

        [FieldFixedLength(6), FieldAlign(AlignMode.Right, '0')]
        public int NR_NF_AQUIS;

        [FieldFixedLength(3), FieldAlign(AlignMode.Right, '0')]
        public int NR_ITEM_NF_AQUIS;

        /// <summary>
        /// Dates are written as yyyyMMdd, filling the eight columns.
        /// </summary>
        [FieldFixedLength(8), FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? DT_EMISS_NF_AQUIS;

        [FieldFixedLength(4), FieldAlign(AlignMode.Right, '0')]
        public int CD_CFOP_NF_AQUIS;

        [FieldFixedLength(1)]
        public string IN_DL_288_67_NFA;

        [FieldFixedLength(14), FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_INSUMO_UNID_NFA;

        [FieldFixedLength(20), FieldConverter(typeof(DecimalConverter), 20, 7)]
        public decimal VL_INSUMO_UNID_NFA;

        [FieldFixedLength(15)]
        public string CD_INT_INSUMO;

        [FieldFixedLength(1)]
        public int CD_LOCAL_DESTINO;

        [FieldFixedLength(2)]
        public string CD_TIPO_REGISTRO = "34";

        public override void Append(string file)
        {
            AppendLine(file, this);
        }

        public void Append(string file, DCIDocumentoDeEntrada doc)
        {
            NR_CNPJ_FORNECEDOR = doc.CNPJInternadorParaArquivo;
            NR_SERIE_NF_AQUIS = doc.Serie;
            NR_NF_AQUIS = doc.Serial;
            NR_ITEM_NF_AQUIS = doc.LineNum;
            DT_EMISS_NF_AQUIS = doc.DataEmissao;
            CD_CFOP_NF_AQUIS = doc.CFOP;
            // When DecretoLei is false, the flag is "N" and the unit value is zero; the quantity
            // is written either way.
            IN_DL_288_67_NFA = doc.DecretoLei ? "S" : "N";
            QT_INSUMO_UNID_NFA = doc.QuantidadeComercial;
            VL_INSUMO_UNID_NFA = doc.DecretoLei ? doc.ValorUnitario : 0;
            // On this line the insumo code is always blank and the destination is always zero.
            CD_INT_INSUMO = string.Empty;
            CD_LOCAL_DESTINO = 0;
            Append(file);
        }

    }
}
