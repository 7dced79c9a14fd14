/*
 * Writes one C173 line per lot of a movement, but only for an item found in the store whose NCM
 * code passes the InicieCom check against the listed prefixes. The constructor keeps the
 * IFiscalStore and registers the seven fields. Append finds the item, loads its lots and fills the
 * shared fields before each AppendLine. The list overload writes nothing, so all output comes from
 * the params overload.
 */
using System;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC173 : Registro, IRegistroMovimentoFilho
    {
        private IFiscalStore _fiscalStore;

        public RegistroC173(IFiscalStore fiscalStore)
            : base("C173")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private readonly Alpha _numLote = new Alpha("LOTE_MED", 255);
        private readonly Numerico _qtdeItem = new Numerico("QTD_ITEM", 18, false, false, 2);
        private readonly NumericoData _dataFabricacao = new NumericoData("DT_FAB", true);
        private readonly NumericoData _dataVencimento = new NumericoData("DT_VAL", true);
        private readonly Alpha _tipoReferencia = new Alpha("IND_MED", 1, false, true);
        private readonly Alpha _tipoProduto = new Alpha("TP_PROD", 1, false, true);
        private readonly Numerico _valorMaximo = new Numerico("VL_TAB_MAX", 18, false, false, 2);

        private void AddFields()
        {
            AddField(_numLote);
            AddField(_qtdeItem);
            AddField(_dataFabricacao);
            AddField(_dataVencimento);
            AddField(_tipoReferencia);
            AddField(_tipoProduto);
            AddField(_valorMaximo);
        }

        public override void Append(IStringBuilder stringBuilder, params Object[] chaveRegistroSuperior)
        {
            decimal valorListaPreco = 0;

            // Only the first key is read, and it must be a Movimento: null or another type ends
            // the call with no output, while an empty key array throws on the index.
            var movimento = chaveRegistroSuperior[0] as Movimento;
            if (movimento is null)
                return;

            // The first item whose Codigo equals the movement's Item is used, and any later
            // duplicates are ignored.
            var itemDoMovimento = _fiscalStore
                                        .ItemsDoBlocoK
                                        .Where(c => c.Codigo == movimento.Item)
                                        .FirstOrDefault();

            if (itemDoMovimento is null || !itemDoMovimento.CodigoNcm.InicieCom("3002", "3003", "3004", "3006.60"))
                return;

            var lotes = _fiscalStore.ObterLotesMovimento(movimento);
            // The price-list value is fetched once, before the loop, and only when the movement
            // has no PMC.
            if (movimento.ValorDoPmc == 0)
                valorListaPreco = _fiscalStore.ObterPrecoListaEntidade(movimento);

            foreach (var lote in lotes)
            {
                // A non-zero PMC wins. For example, PMC 0 and list price 12.50 give 12.50, and if
                // both are 0 every lot is skipped.
                decimal iValorMaximo = movimento.ValorDoPmc == 0 ? valorListaPreco : movimento.ValorDoPmc;
                if (iValorMaximo == 0)
                    continue;

                // All seven fields are overwritten here, so no value from the previous lot carries
                // into this line.
                _numLote.Value = lote.BatchNum;
                _qtdeItem.Value = lote.Quantity;
                _dataFabricacao.Value = lote.MnfDate;
                _dataVencimento.Value = lote.ExpDate;
                _tipoReferencia.Value = movimento.TipoMedicamento;
                _tipoProduto.Value = itemDoMovimento is null ? "0" : itemDoMovimento.TipoMedicamento;
                _valorMaximo.Value = iValorMaximo;
                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos) { }
    }
}
