/*
 * Writes record 21 lines, one per product item with reduced import duty, taken from each invoice
 * in the DCIStore settings. Items from each invoice's DCR and DCRE lists are merged.
 * TipoDocumentoReducao then decides which document number and whether the unit field are filled.
 * The chaveRegistroSuperior arguments are ignored, and every line comes from _dciStore.
 */
using GaldeZa.DI.DCI.Mensal.Registros.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DCI.Mensal.Registros
{
    public class Registro21 : RegistroDCI
    {
        /// <summary>
        /// Source of the invoices; it is read on each Append call, so the lines reflect the store's
        /// contents at that moment.
        /// </summary>
        private readonly DCIStore _dciStore;

        private readonly AlphaDCI FILLER01 = new AlphaDCI("FILLER", 3);
        private readonly AlphaDCI CD_LOCAL_DESTINO = new AlphaDCI("CD_LOCAL_DESTINO", 1);
        private readonly NumericoDCI NR_DCRE = new NumericoDCI("NR_DCRE", 10, isMandatory: true, isFixed: true);
        private readonly AlphaDCI CD_INT_PRODUTO = new AlphaDCI("CD_INT_PRODUTO", 15);
        private readonly NumericoDCI NR_DCR = new NumericoDCI("NR_DCR", 9, isMandatory: true, isFixed: true);
        private readonly AlphaDCI NM_INT_PRODUTO = new AlphaDCI("NM_INT_PRODUTO", 45);
        private readonly NumericoDCI VL_II_UNIT_DOLAR = new NumericoDCI("VL_II_UNIT_DOLAR", 20, isMandatory: true, isFixed: true, scale: 7);
        private readonly NumericoDCI PC_COEF_REDUCAO_II = new NumericoDCI("PC_COEF_REDUCAO_II", 5, isMandatory: true, isFixed: true, scale: 2);
        private readonly AlphaDCI FILLER02 = new AlphaDCI("FILLER02", 14);
        private readonly NumericoDCI QT_PROD_LOC_DEST = new NumericoDCI("QT_PROD_LOC_DEST", 14, isMandatory: true, isFixed: true, scale: 5);
        private readonly AlphaDCI NM_UNID_MED_DEST = new AlphaDCI("NM_UNID_MED_DEST", 20);
        private readonly NumericoDCI VL_PIS = new NumericoDCI("VL_PIS", 20, isMandatory: true, isFixed: true, scale: 7);
        private readonly NumericoDCI VL_COFINS = new NumericoDCI("VL_COFINS", 20, isMandatory: true, isFixed: true, scale: 7);

        public Registro21(DCIStore dciStore) : base("21")
        {
            _dciStore = dciStore;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        private void AddFields()
        {
            AddField(FILLER01);
            AddField(CD_LOCAL_DESTINO);
            AddField(NR_DCRE);
            AddField(CD_INT_PRODUTO);
            AddField(NR_DCR);
            AddField(NM_INT_PRODUTO);
            AddField(VL_II_UNIT_DOLAR);
            AddField(PC_COEF_REDUCAO_II);
            AddField(FILLER02);
            AddField(QT_PROD_LOC_DEST);
            AddField(NM_UNID_MED_DEST);
            AddField(VL_PIS);
            AddField(VL_COFINS);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var itens in _dciStore.setting.Invoices)
            {
                // Union yields an item once even when it sits in both lists, as judged by the item
                // type's equality, and keeps first-seen order: DCR items first, then DCRE items
                // not already seen.
                foreach (var item in itens.ItensPIComPPBDCR.Union(itens.ItensPIComPPBDCRE))
                {
                    FILLER01.Value = "000";
                    CD_LOCAL_DESTINO.Value = itens.CodDestino;
                    // TipoDocumentoReducao 1 fills NR_DCRE and leaves NR_DCR 0; 0 does the
                    // opposite and also fills the unit of measure; any other value leaves both
                    // numbers 0 and the unit empty.
                    NR_DCRE.Value = item.TipoDocumentoReducao == 1 ? item.NumeroDCRE : 0;
                    // Product codes longer than 15 characters are cut to their first 15 to fit the
                    // field, so a 20-character code keeps characters 0 to 14 only.
                    CD_INT_PRODUTO.Value = item.CodigoProduto.Length > 15 ? item.CodigoProduto.Substring(0, 15) : item.CodigoProduto;
                    NR_DCR.Value = item.TipoDocumentoReducao == 0 ? item.NumeroDCR : 0;
                    NM_INT_PRODUTO.Value = item.DescricaoProduto;
                    VL_II_UNIT_DOLAR.Value = item.DCRValorImpostoImportacao;
                    PC_COEF_REDUCAO_II.Value = item.DCRCoeficienteReducao;
                    FILLER02.Value = "00000000000000";
                    QT_PROD_LOC_DEST.Value = item.QuantidadeComercial;
                    NM_UNID_MED_DEST.Value = item.TipoDocumentoReducao == 0 ? item.UnidadeComercial : string.Empty;
                    // PIS and COFINS are written as zero on every line of this record.
                    VL_PIS.Value = 0m;
                    VL_COFINS.Value = 0m;

                    AppendLine(stringBuilder);
                }
            }
        }
    }
}
