/*
 * Writes record 31 for products made without PPB, one line per distinct product, each followed by
 * the input records 32 to 35 for that product. Append first flattens the ItensPISemPPB items of
 * every invoice and stamps each item with its invoice group's destination code. It then groups the
 * items by code, NCM, description and unit and sums the quantities for the four destination
 * regions. ObterNotasInsumo runs before AppendInsumo and stamps ItemCode onto the input entry
 * documents. Both stamps change the item and document objects held in _dciStore in place.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DCI.Mensal.Registros.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DCI.Mensal.Registros
{
    public class Registro31 : RegistroDCI
    {
        private readonly DCIStore _dciStore;

        private readonly AlphaDCI FILLER01 = new AlphaDCI("FILLER01", 3);
        private readonly AlphaDCI CD_INT_PRODUTO = new AlphaDCI("CD_INT_PRODUTO", 15);
        private readonly AlphaDCI NM_INT_PRODUTO = new AlphaDCI("NM_INT_PRODUTO", 45);
        private readonly AlphaDCI NM_UNID_MED_PROD = new AlphaDCI("NM_UNID_MED_PROD", 20);
        private readonly AlphaDCI CD_NCM_PRODUTO = new AlphaDCI("CD_NCM_PRODUTO", 8);
        private readonly AlphaDCI FILLER02 = new AlphaDCI("FILLER02", 14);
        private readonly AlphaDCI FILLER03 = new AlphaDCI("FILLER03", 20);
        private readonly AlphaDCI CD_LOCAL_DESTINO_Amazonia_Ocidental = new AlphaDCI("CD_LOCAL_DESTINO_Amazonia_Ocidental", 1); // 1  AMAZONIA OCIDENTAL
        private readonly NumericoDCI QT_PROD_LOC_DEST_AMAZ = new NumericoDCI("QT_PROD_LOC_DEST_AMAZ", 14, isMandatory: true, isFixed: true, scale: 5);
        private readonly AlphaDCI CD_LOCAL_DESTINO_Demais_regioes = new AlphaDCI("CD_LOCAL_DESTINO_Demais_regioes", 1); // Demais-Regioes 
        private readonly NumericoDCI QT_PROD_LOC_DEST_DEMAIS_REGI = new NumericoDCI("QT_PROD_LOC_DEST_DEMAIS_REGI", 14, isMandatory: true, isFixed: true, scale: 5);
        private readonly AlphaDCI CD_LOCAL_DESTINO_ALC_dentro_Amazonia_Ocidental = new AlphaDCI("CD_LOCAL_DESTINO_ALC_dentro_Amazonia_Ocidental", 1); // Alc-dentro-Amazonia-Ocidental
        private readonly NumericoDCI QT_PROD_LOC_DEST_dentro_Amazonia_Ocidental = new NumericoDCI("QT_PROD_LOC_DEST_dentro_Amazonia_Ocidental", 14, isMandatory: true, isFixed: true, scale: 5);
        private readonly AlphaDCI CD_LOCAL_DESTINO_ALC_fora_Amazonia_Ocidental = new AlphaDCI("CD_LOCAL_DESTINO_ALC_fora_Amazonia_Ocidental", 1); // 4 Alc-fora-Amazonia-Ocidental
        private readonly NumericoDCI QT_PROD_LOC_DEST_fora_Amazonia_Ocidental = new NumericoDCI("QT_PROD_LOC_DEST_fora_Amazonia_Ocidental", 14, isMandatory: true, isFixed: true, scale: 5);

        public Registro31(DCIStore dciStore) : base("31")
        {
            _dciStore = dciStore;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        private void AddFields()
        {
            AddField(FILLER01);
            AddField(CD_INT_PRODUTO);
            AddField(NM_INT_PRODUTO);
            AddField(NM_UNID_MED_PROD);
            AddField(CD_NCM_PRODUTO);
            AddField(FILLER02);
            AddField(FILLER03);
            AddField(CD_LOCAL_DESTINO_Amazonia_Ocidental);
            AddField(QT_PROD_LOC_DEST_AMAZ);
            AddField(CD_LOCAL_DESTINO_Demais_regioes);
            AddField(QT_PROD_LOC_DEST_DEMAIS_REGI);
            AddField(CD_LOCAL_DESTINO_ALC_dentro_Amazonia_Ocidental);
            AddField(QT_PROD_LOC_DEST_dentro_Amazonia_Ocidental);
            AddField(CD_LOCAL_DESTINO_ALC_fora_Amazonia_Ocidental);
            AddField(QT_PROD_LOC_DEST_fora_Amazonia_Ocidental);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Each invoice falls in exactly one group, and that group's key equals the invoice's
            // own CodDestino.
            var inovicesGrouped = _dciStore.setting.Invoices.GroupBy(c => new { c.CodDestino });
            var codDestinos = new List<int>();
            var itensPiSemPPB = new List<DCIInvoiceItem>();

            foreach (var invoices in inovicesGrouped)
            {
                foreach (var invoice in invoices)
                {
                    // Writes the destination code onto the shared item objects, so the value stays
                    // on them after this call returns.
                    invoice.ItensPISemPPB.ForEach(c => c.CodDestino = invoices.Key.CodDestino);

                    // Keeps each destination code once, in first-seen order.
                    if (!codDestinos.Contains(invoices.Key.CodDestino))
                        codDestinos.Add(invoices.Key.CodDestino);

                    itensPiSemPPB.AddRange(invoice.ItensPISemPPB);
                }
            }

            // The anonymous-type key compares by value, so items from different invoices with the
            // same code, NCM, description and unit fall into one group. A difference in
            // description alone starts a separate group and line.
            var itensAgrupados = itensPiSemPPB.GroupBy(c => new { c.CodigoProduto, c.NCM, c.DescricaoProduto, c.UnidadeComercial });

            foreach (var item in itensAgrupados)
            {
                FILLER01.Value = "000";
                // Codes longer than 15 characters keep only their first 15.
                CD_INT_PRODUTO.Value = item.Key.CodigoProduto.Length > 15 ? item.Key.CodigoProduto.Substring(0, 15) : item.Key.CodigoProduto;
                NM_INT_PRODUTO.Value = item.Key.DescricaoProduto;
                NM_UNID_MED_PROD.Value = item.Key.UnidadeComercial;
                CD_NCM_PRODUTO.Value = item.Key.NCM;
                FILLER02.Value = "00000000000000";
                FILLER03.Value = "00000000000000000000";

                CD_LOCAL_DESTINO_Amazonia_Ocidental.Value = 1;
                // Region codes 1 to 4 are fixed, and each region's quantity is the sum over the
                // group: two items with QtdDest1 of 2.5 and 1.5 give 4.0 under code 1.
                QT_PROD_LOC_DEST_AMAZ.Value = item.Sum(c => c.QtdDest1);
                CD_LOCAL_DESTINO_Demais_regioes.Value = 2;
                QT_PROD_LOC_DEST_DEMAIS_REGI.Value = item.Sum(c => c.QtdDest2);
                CD_LOCAL_DESTINO_ALC_dentro_Amazonia_Ocidental.Value = 3;
                QT_PROD_LOC_DEST_dentro_Amazonia_Ocidental.Value = item.Sum(c => c.QtdDest3);
                CD_LOCAL_DESTINO_ALC_fora_Amazonia_Ocidental.Value = 4;
                QT_PROD_LOC_DEST_fora_Amazonia_Ocidental.Value = item.Sum(c => c.QtdDest4);

                // The product line is written before its input records, so records 32 to 35 follow
                // the record 31 they belong to.
                AppendLine(stringBuilder);

                var notas = ObterNotasInsumo(item);
                // The group passes as IGrouping<object, DCIInvoiceItem> through interface
                // covariance. Inputs are taken from the group's first item only, while records 33
                // to 35 receive the whole group.
                AppendInsumo(item.First(), codDestinos, notas, item, stringBuilder);
            }
        }

        /// <summary>
        /// For each input of the item, writes one record 32, then one record 33, then a record 34
        /// per entry document with TipoDocumentoEntrada 1, then a record 35 per document with type
        /// 0. Documents of any other type produce no line. A new record instance is built for each
        /// line.
        /// </summary>
        private void AppendInsumo(DCIInvoiceItem item, List<int> codDestinos, List<DCIDocumentoDeEntrada> notasEntradaInsumo, IGrouping<object, DCIInvoiceItem> ItensAgrupados, IStringBuilder stringBuilder)
        {
            foreach (var insumo in item.Insumos)
            {
                new Registro32().Append(stringBuilder, insumo, item.CodigoProduto);

                new Registro33().Append(stringBuilder, insumo, ItensAgrupados);

                insumo.DocumentosDeEntada.Where(c => c.TipoDocumentoEntrada == 1).ToList().ForEach(c =>
                {
                    new Registro34().Append(stringBuilder, c, insumo, ItensAgrupados);
                });

                insumo.DocumentosDeEntada.Where(c => c.TipoDocumentoEntrada == 0).ToList().ForEach(c =>
                {
                    new Registro35().Append(stringBuilder, c, insumo, ItensAgrupados);
                });
            }
        }

        /// <summary>
        /// Collects the entry documents of every input of every item in the group and stamps each
        /// document with its input's product code. A document object listed under two inputs ends
        /// with the later input's code and appears twice in the result.
        /// </summary>
        private List<DCIDocumentoDeEntrada> ObterNotasInsumo(IGrouping<object, DCIInvoiceItem> ItensAgrupados)
        {
            var notas = new List<DCIDocumentoDeEntrada>();

            foreach (var item in ItensAgrupados)
            {
                foreach (var insumo in item.Insumos)
                {
                    insumo.DocumentosDeEntada.ForEach(c => c.ItemCode = insumo.CodigoProduto);
                    notas.AddRange(insumo.DocumentosDeEntada);
                }
            }

            return notas;
        }
    }
}
