/*
 * Builds the 1300 record for one item. It nets the item's sales to other states against the
 * returns of those sales, using the store's sale and return collections filtered by the CFOP
 * prefix constant and item code. It derives the comparison value, the amount to recover or refund
 * and the FECOP amount from per-item values already held in the store. It also writes its result
 * into the store's TotalCampoH06 list, where other code can read it. It writes its own line only
 * when the item has such movements, then hands the same item to its child records.
 */
using System.Linq;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST.Registros_ADRC_ST;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1
{
    public class Registro1300 : Registro
    {
        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTfiscalStore;
        /// <summary>
        /// Quantities carry scale 3 and monetary fields scale 2.
        /// </summary>
        private readonly Numerico _qtd_Tot_Saida = new Numerico("QTD_TOT_SAIDA", 1, true,
            isFixed: false, scale: 3);
        private readonly Numerico _vl_Tot_ICMS_Efetivo = new Numerico("VL_TOT_ICMS_EFETIVO", 1, true,
            isFixed: false, scale: 2);
        private readonly Numerico _vl_Confronto_ICMS_Entrada = new Numerico("VL_CONFRONTO_ICMS_ENTRADA", 1, true,
            isFixed: false, scale: 2);
        private readonly Numerico _result_Recuperar_Ressarcir = new Numerico("RESULT_RECUPERAR_RESSARCIR", 1, true,
            isFixed: false, scale: 2);
        private readonly Numerico _apurar_ICMST_Recuperar_Ressarcir = new Numerico("APUR_ICMSST_RECUPERAR_RESSARCIR", 1, true,
            isFixed: false, scale: 2);
        private readonly Numerico _apurar_FECOP_Ressarcir = new Numerico("APUR_FECOP_RESSARCIR", 1, true,
            isFixed: false, scale: 2);

        public Registro1300(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore) : base("1300")
        {
            _ressarcimentoADRCSTfiscalStore = ressarcimentoADRCSTfiscalStore;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_qtd_Tot_Saida);
            AddField(_vl_Tot_ICMS_Efetivo);
            AddField(_vl_Confronto_ICMS_Entrada);
            AddField(_result_Recuperar_Ressarcir);
            AddField(_apurar_ICMST_Recuperar_Ressarcir);
            AddField(_apurar_FECOP_Ressarcir);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first key must be an Item: an empty array makes First throw, and a non-Item
            // makes item null, so item.Codigo throws.
            var item = chaveRegistroSuperior.First() as Item;
            var estabelecimento = _ressarcimentoADRCSTfiscalStore.Estabelecimento;

            // Sorting by DataMov does not change the sums below.
            var listaRessarcimentoSaidas =
                _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.RessarcimentoSaidas.Where(c =>
                        c.CFOP.StartsWith(IcmsADRCSTConts.CFOPOutrosEstados) && c.Item == item.Codigo)
                    .OrderBy(c => c.DataMov).ToList();

            var listaRessarcimentoDevolucaoSaida = _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.RessarcimentoDevolucoesSaidas.Where(c => c.Item == item.Codigo
                && c.CFOP.StartsWith(IcmsADRCSTConts.CFOPOutrosEstados)).OrderBy(c => c.DataMov).ToList();

            // Net quantity is sales minus returns, e.g. sales of 10 and 5 and one return of 3 give
            // 12.
            _qtd_Tot_Saida.Value = listaRessarcimentoSaidas.Sum(c => c.Quantidade) -
                                   listaRessarcimentoDevolucaoSaida.Sum(c => c.Quantidade);

            _vl_Tot_ICMS_Efetivo.Value = listaRessarcimentoSaidas.Sum(c => c.ValorIcms) -
                                         listaRessarcimentoDevolucaoSaida.Sum(c => c.ValorIcms);

            // Per-item value looked up in the store's ValorCampoD06 collection, which the
            // comparison value scales by quantity.
            var valorCampoD06 = _ressarcimentoADRCSTfiscalStore.ObterValorCampo(
                _ressarcimentoADRCSTfiscalStore.ValorCampoD06, item.Codigo);

            // E.g. a net quantity of 12 and a looked-up value of 2.50 give 30.00.
            _vl_Confronto_ICMS_Entrada.Value = (decimal)_qtd_Tot_Saida.Value * valorCampoD06;

            _result_Recuperar_Ressarcir.Value = 
                ObterValorCampoH05((decimal)_vl_Confronto_ICMS_Entrada.Value, (decimal)_vl_Tot_ICMS_Efetivo.Value);

            // An entry is added on every call, even when no line is written below. Calling Append
            // twice for one item leaves two entries.
            _ressarcimentoADRCSTfiscalStore.TotalCampoH06.Add(new TotalCampoPorItem
            {
                CodigoItem = item.Codigo,
                TotalCampo = (decimal)_result_Recuperar_Ressarcir.Value
            });

            _apurar_ICMST_Recuperar_Ressarcir.Value = _result_Recuperar_Ressarcir.Value;

            // Sums every ValorCampoD04 entry held for this item, so items with no entries give
            // zero.
            var valoresRegistroH06 = _ressarcimentoADRCSTfiscalStore.ValorCampoD04.Where(c => c.CodigoItem == item.Codigo)
                .Sum(c => c.TotalCampo);

            // FECOP amount is that sum times the store's AliqFECOP times the net quantity, e.g.
            // 1.20 × 0.02 × 12 = 0.288.
            _apurar_FECOP_Ressarcir.Value = valoresRegistroH06 *
                                            _ressarcimentoADRCSTfiscalStore.ParametrosItemRessarcimentoADRC
                                                .AliqFECOP * _qtd_Tot_Saida.Value.To<decimal>();         

            // The values are computed and stored either way, but the line is only written when at
            // least one sale or return matched. Children are appended regardless.
            if (listaRessarcimentoSaidas.Any() || listaRessarcimentoDevolucaoSaida.Any())
                AppendLine(stringBuilder);

            AppendFilhos(stringBuilder, item);
        }

        /// <summary>
        /// With OpcaoRG1300 equal to 0 the comparison value is returned unchanged. Otherwise the
        /// effective ICMS is subtracted and the result is floored at zero, e.g. 30 − 18 gives 12
        /// while 30 − 40 gives 0.
        /// </summary>
        private decimal ObterValorCampoH05(decimal valorConfrontoIcmsEntrada, decimal valorTotalIcmsEfetivo)
        {
            if(_ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.OpcaoRG1300 == 0)
                return valorConfrontoIcmsEntrada;

            var temp = valorConfrontoIcmsEntrada - valorTotalIcmsEfetivo;
            // The negated test also sends an exact zero to the early return.
            if (!(temp > 0))
                return 0;

            return temp;
        }
    }
}
