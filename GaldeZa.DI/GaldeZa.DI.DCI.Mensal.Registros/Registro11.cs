/*
 * Writes one fixed-width line per foreign-product item in every invoice in the store setting. Each
 * item line is followed at once by the lines of its input documents: first its NF documents,
 * through Registro12, then its DI documents, through Registro13. This nesting puts each item's
 * child lines directly under it. One set of field objects is reused for every item. Every field is
 * reassigned on each pass, so no value carries over from the previous item.
 */
using System.Collections.Generic;
using GaldeZa.DI.DCI.Mensal.Registros.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DCI.Mensal.Registros
{
    public class Registro11 : RegistroDCI
    {
        private readonly DCIStore _dciStore;


        public Registro11(DCIStore dciStore) : base("11")
        {
            _dciStore = dciStore;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // With no invoices, or invoices with no foreign items, nothing is written.
            foreach (var invoice in _dciStore.setting.Invoices)
            {
                foreach (var itemProdutoEstrangeiro in invoice.ItensProdutoEstrangeiro)
                {
                    FILLER01.Value = "000";
                    CD_NCM_PRODUTO.Value = itemProdutoEstrangeiro.NCM;
                    // Cuts the product code to the field's 15 characters. A 20-character code
                    // keeps its first 15, and shorter codes pass through unchanged. A null code
                    // would throw on Length.
                    CD_INT_PRODUTO.Value = itemProdutoEstrangeiro.CodigoProduto.Length > 15 
                        ? itemProdutoEstrangeiro.CodigoProduto.Substring(0, 15) 
                        : itemProdutoEstrangeiro.CodigoProduto;
                    CD_LOCAL_DESTINO.Value = invoice.CodDestino;
                    NM_INT_PRODUTO.Value = itemProdutoEstrangeiro.DescricaoProduto;
                    // When the item does not differ from TEC, both the justification and the rate
                    // are blanked: an empty string and 0. The same rule applies to TIPI on the
                    // next two lines.
                    TX_JUSTI_II_DIF_TEC.Value = itemProdutoEstrangeiro.DiferenteTEC ? itemProdutoEstrangeiro.FundamentacaoTEC : string.Empty; 
                    PC_ALIQ_II_DIF_TEC.Value = itemProdutoEstrangeiro.DiferenteTEC ? itemProdutoEstrangeiro.AliquotaII : 0.0m;
                    TX_JUSTI_IPI_DIF_TIPI.Value = itemProdutoEstrangeiro.DiferenteTIPI ? itemProdutoEstrangeiro.FundamentacaoTIPI : string.Empty; 
                    PC_ALIQ_IPI_DIF_TIPI.Value = itemProdutoEstrangeiro.DiferenteTIPI ? itemProdutoEstrangeiro.AliquotaIPI : 0.0m;
                    FILLER02.Value = string.Empty; 
                    FILLER03.Value = "00000000000000"; 
                    QT_PROD_UNID_EST.Value = itemProdutoEstrangeiro.QuantidadeComercial;
                    FILLER04.Value = "00000000000000000000"; 
                    FILLER05.Value = "000000000000000"; 
                    QT_PROD_UNID_DEST.Value = itemProdutoEstrangeiro.QuantidadeEstatistica;
                    NM_UNID_MED_PROD.Value = itemProdutoEstrangeiro.UnidadeComercial;

                    // The item line must be written before its documents so the child records
                    // follow their parent.
                    AppendLine(stringBuilder);
                    AppendInputDocument(itemProdutoEstrangeiro, stringBuilder);
                }
            }
        }

        /// <summary>
        /// A new register instance is created for each document and given the document as its
        /// parent key. All NF documents are written before any DI document.
        /// </summary>
        private void AppendInputDocument(DCIInvoiceItem itemProdutoEstrangeiro, IStringBuilder stringBuilder)
        {
            itemProdutoEstrangeiro.DocumentosDeEntadaNF.ForEach(c =>
            {
                new Registro12().Append(stringBuilder, c);

            });
            itemProdutoEstrangeiro.DocumentosDeEntadaDI.ForEach(c =>
            {
                new Registro13().Append(stringBuilder, c);

            });
        }

        #region CAMPOS

        private readonly AlphaDCI FILLER01 = new AlphaDCI("FILLER01", 3, false, false);
        private readonly AlphaDCI CD_NCM_PRODUTO = new AlphaDCI("CD_NCM_PRODUTO", 8, false, false);
        private readonly AlphaDCI CD_INT_PRODUTO = new AlphaDCI("CD_INT_PRODUTO", 15, false, false);
        private readonly AlphaDCI CD_LOCAL_DESTINO = new AlphaDCI("CD_LOCAL_DESTINO", 1, false, false);
        private readonly AlphaDCI NM_INT_PRODUTO = new AlphaDCI("NM_INT_PRODUTO", 45, false, false);
        private readonly AlphaDCI TX_JUSTI_II_DIF_TEC = new AlphaDCI("TX_JUSTI_II_DIF_TEC", 253, false, false);
        /// <summary>
        /// The numeric fields take width 5 with 2 decimals for the rates, and width 14 with 5
        /// decimals for the two quantities.
        /// </summary>
        private readonly NumericoDCI PC_ALIQ_II_DIF_TEC = new NumericoDCI("VL_DIF_II_PE", 5, true, true, 2);
        private readonly AlphaDCI TX_JUSTI_IPI_DIF_TIPI = new AlphaDCI("TX_JUSTI_IPI_DIF_TIPI", 253, false, false);
        private readonly NumericoDCI PC_ALIQ_IPI_DIF_TIPI = new NumericoDCI("PC_ALIQ_IPI_DIF_TIPI", 5, true, true, 2);
        private readonly AlphaDCI FILLER02 = new AlphaDCI("FILLER02", 20, false, false);
        private readonly AlphaDCI FILLER03 = new AlphaDCI("FILLER03", 14, false, false);
        private readonly NumericoDCI QT_PROD_UNID_EST = new NumericoDCI("QT_PROD_UNID_EST", 14, true, true, 5);
        private readonly AlphaDCI FILLER04 = new AlphaDCI("FILLER02", 20, false, false);
        private readonly AlphaDCI FILLER05 = new AlphaDCI("FILLER03", 15, false, false);
        private readonly NumericoDCI QT_PROD_UNID_DEST = new NumericoDCI("QT_PROD_UNID_DEST", 14, true, true, 5);
        private readonly AlphaDCI NM_UNID_MED_PROD = new AlphaDCI("NM_UNID_MED_PROD", 20, false, false);

        private void AddFields()
        {
            // Column order of the item line, in the same order in which Append assigns the values.
            foreach (var item in new List<Campo>
            {
                FILLER01,
                CD_NCM_PRODUTO,
                CD_INT_PRODUTO,
                CD_LOCAL_DESTINO,
                NM_INT_PRODUTO,
                TX_JUSTI_II_DIF_TEC,
                PC_ALIQ_II_DIF_TEC,
                TX_JUSTI_IPI_DIF_TIPI,
                PC_ALIQ_IPI_DIF_TIPI,
                FILLER02,
                FILLER03,
                QT_PROD_UNID_EST,
                FILLER04,
                FILLER05,
                QT_PROD_UNID_DEST,
                NM_UNID_MED_PROD
            })
                AddField(item);
        }

        #endregion
    }
}
