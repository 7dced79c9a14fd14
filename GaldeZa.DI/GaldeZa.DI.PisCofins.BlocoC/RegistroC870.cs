/*
 * Writes C870 lines that summarise a list of movements handed in by a parent record, without
 * reading the store itself. The movements are passed with four codes to
 * SomenteSituacoesDiferentes. What it returns is grouped by item, CFOP, PIS and COFINS codes and
 * rates, and account code, and each group fills the field objects once and writes one line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Extentions;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.XmlNFe.Utils;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC870 : Registro, IRegistroMovimentoFilho
    {
        private readonly IContribStore _storeContrib;

        public RegistroC870(IContribStore storeContrib) : base("C870")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, isFixed: true);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, isMandatory: true);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, isMandatory: true, scale: 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, scale: 2);

        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, isMandatory: true);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, scale: 2);
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, scale: 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, scale: 2);


        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, isMandatory: true);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, scale: 2);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, scale: 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, scale: 2);

        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60);


        private void AddFields()
        {
            AddField(_codigoItem);
            AddField(_cfop);

            AddField(_valorItem);
            AddField(_valorDesconto);

            AddField(_cstPis);
            AddField(_valorBasePis);
            AddField(_aliqPis);
            AddField(_valorPis);

            AddField(_cstCofins);
            AddField(_valorBaseCofins);
            AddField(_aliqCofins);
            AddField(_valorCofins);

            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params dynamic[] chaveRegistroSuperior)
        {

        }

        /// <summary>
        /// Called by a parent with one group of its movements. All thirteen field objects are
        /// assigned on every iteration, so no value carries over from one line to the next.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            string[] arrayRegimeTributario = new string[] { "02", "03", "04", "05" };

            var lstRegimeTributarioEntradaSaida = movimentos.SomenteSituacoesDiferentes(arrayRegimeTributario);

            // Rates are part of the key, so items with the same CFOP but different PIS or COFINS
            // rates get separate lines, and each rate can be read from the key instead of being
            // summed.
            foreach (var movimento in lstRegimeTributarioEntradaSaida.GroupBy(c => new { c.Item, c.Cfop, c.CstPis, c.AliqPis, c.CstCofins, c.AliqCofins, c.AccountCode }))
            {
                _codigoItem.Value = movimento.Key.Item;
                _cfop.Value = movimento.Key.Cfop;

                // Money values are summed over the group: two movements of 100 and 50 with
                // discounts 5 and 0 give VL_ITEM 150 and VL_DESC 5.
                _valorItem.Value = movimento.Sum(c => c.ValorMercadoria);
                _valorDesconto.Value = movimento.Sum(c => c.DescontoTotalLinha);

                _cstPis.Value = movimento.Key.CstPis;
                // Bases and tax amounts are summed the same way, so VL_PIS is the sum of the
                // movements' PIS amounts, not a value recomputed from the summed base and the
                // rate.
                _valorBasePis.Value = movimento.Sum(c => c.BasePis);
                _aliqPis.Value = movimento.Key.AliqPis;
                _valorPis.Value = movimento.Sum(c => c.ValorPis);

                _cstCofins.Value = movimento.Key.CstCofins;
                _valorBaseCofins.Value = movimento.Sum(c => c.BaseCofins);
                _aliqCofins.Value = movimento.Key.AliqCofins;
                _valorCofins.Value = movimento.Sum(c => c.ValorCofins);

                // The account code comes from the key, so movements with different accounts never
                // share a line even when everything else matches.
                _codigoContaContabil.Value = movimento.Key.AccountCode;

                AppendLine(stringBuilder);
            }

            Append(stringBuilder);
        }
    }
}
