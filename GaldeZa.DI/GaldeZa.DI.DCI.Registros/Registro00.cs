/*
 * Header line of the DCI file, a 61-character fixed-width record. Its constants identify the file
 * and version, and its other columns come from the store's setting and current invoice when Append
 * runs.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.DCI.Registros
{
    [FixedLengthRecordAttribute()]
    internal class Registro00 : Registro<Registro00>
    {
        [FieldFixedLengthAttribute(2)]
        public string CD_TIPO_REGISTRO = "00";

        [FieldFixedLengthAttribute(1)]
        public int CD_TIPO_DCI;

        [FieldFixedLengthAttribute(7),]
        public string ID_ARQUIVO = "DCI/ZFM";

        /// <summary>
        /// Written as yyyyMM and right-aligned with zero padding; Append sets it to null on every
        /// write.
        /// </summary>
        [FieldFixedLengthAttribute(6)]
        [FieldConverter(ConverterKind.Date, "yyyyMM")]
        [FieldAlign(AlignMode.Right, '0')]
        public DateTime? DT_REFERENCIA_DCI;

        [FieldFixedLengthAttribute(1), ]
        public int CD_ORIGEM_DCI = 2;

        [FieldFixedLengthAttribute(14)]
        [FieldAlign(AlignMode.Right, '0')]
        public Int64 NR_INSCRICAO_EST;

        [FieldFixedLengthAttribute(5)]
        public string NR_SERIE_NF_SAIDA;

        /// <summary>
        /// Zero-padded on the left, so invoice 123 becomes 000123.
        /// </summary>
        [FieldFixedLengthAttribute(6)]
        [FieldAlign(AlignMode.Right, '0')]
        public int NR_NF_SAIDA;

        [FieldFixedLengthAttribute(14)]
        [FieldAlign(AlignMode.Right, '0')]
        public string NR_CNPJ_INTERNADOR;

        [FieldFixedLengthAttribute(5)]
        public string NR_VERSAO = "02.00";

        public Registro00(DCIStore store) : base(store)
        {
        }
        /// <summary>
        /// Parameterless constructor for the record type. base(null) leaves engine and store unset,
        /// so Append is only usable on instances built with a store.
        /// </summary>
        private Registro00() : base(null) { }

        public override void Append(string file)
        {
            CD_TIPO_DCI = (int)TipoDCI;            
            DT_REFERENCIA_DCI = null;
            NR_INSCRICAO_EST = store.DCIInvoice.IEInternador;
            NR_SERIE_NF_SAIDA = store.DCIInvoice.Serie;
            NR_NF_SAIDA = store.DCIInvoice.Serial;
            NR_CNPJ_INTERNADOR = store.DCIInvoice.CNPJInternadorParaArquivo;
            AppendLine(file, this);
        }
    }
}
