/*
 * Writes one FileHelpers fixed-length line for each national item of the store's invoice, reusing
 * this single instance. The loop reassigns each data field before every AppendLine, and the
 * register type "41" stays constant. An empty item list writes nothing.
 */
using FileHelpers;

namespace GaldeZa.DI.DCI.Registros
{
    [FixedLengthRecord]
    internal class Registro41 : Registro<Registro41>
    {
        [FieldFixedLength(3)]
        [FieldAlign(AlignMode.Right, '0')]
        public int NR_ITEM_NF_SAIDA;

        [FieldFixedLength(8)]
        [FieldAlign(AlignMode.Right, '0')]
        public int CD_NCM_PRODUTO;

        [FieldFixedLength(15)]
        public string CD_INT_PRODUTO;

        [FieldFixedLength(45)]
        public string NM_INT_PRODUTO;

        [FieldFixedLength(20)]
        public string NM_UNID_MED_PROD;

        [FieldFixedLength(14)]
        [FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_INT_UNID_NFS;

        [FieldFixedLength(14)]
        [FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_INT_UNID_EST;

        [FieldFixedLength(20)]
        [FieldConverter(typeof(DecimalConverter), 20, 7)]
        public decimal VL_INT_UNID_NFS;

        [FieldFixedLength(15)]
        [FieldConverter(typeof(DecimalConverter), 15, 2)]
        public decimal VL_TOT_PROD;

        [FieldFixedLength(14)]
        [FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_PROD_UNID_PROD;

        [FieldFixedLength(14)]
        [FieldConverter(typeof(DecimalConverter), 14, 5)]
        public decimal QT_PROD_UNID_EST;

        [FieldFixedLength(2)]
        public string CD_TIPO_REGISTRO = "41";
        
        public Registro41(DCIStore store) : base(store)
        { }

        private Registro41() : base(null)
        {
        }

        public override void Append(string file)
        {
            foreach (var item in store.DCIInvoice.ItensNacional)
            {
                // Only an Individual DCI carries the invoice line number, the commercial and
                // statistical quantities and the unit value. Any other type writes zeros in those
                // four fields.
                NR_ITEM_NF_SAIDA = TipoDCI == TipoDCI.Individual ? item.LineNum : 0;
                CD_NCM_PRODUTO = item.NCM;
                CD_INT_PRODUTO = item.CodigoProduto;
                NM_INT_PRODUTO = item.DescricaoProduto;
                NM_UNID_MED_PROD = item.UnidadeComercial;
                QT_INT_UNID_NFS = TipoDCI == TipoDCI.Individual ? item.QuantidadeComercial : 0.0m;
                QT_INT_UNID_EST = TipoDCI == TipoDCI.Individual ? item.QuantidadeEstatistica : 0.0m;
                VL_INT_UNID_NFS = TipoDCI == TipoDCI.Individual ? item.ValorUnitario : 0.0m;
                // These three totals are always written as zero, whatever the DCI type.
                VL_TOT_PROD = 0.0m;
                QT_PROD_UNID_PROD = 0.0m;
                QT_PROD_UNID_EST = 0.0m;
                AppendLine(file, this);
            }
        }
    }}
