/*
 * Writes D105 lines, the COFINS counterpart of the PIS grouping in D101. From the movements a
 * parent register passes in, it keeps those carrying COFINS and writes one line per distinct
 * COFINS situation code, freight nature, credit base code and COFINS rate. The list overload
 * stores the movements, then the override groups, sums and writes.
 */
using System.Linq;
using System.Collections.Generic;
using GaldeZa.Dominio.ModelosContabeis;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoD {

    public class RegistroD105 : Registro, IRegistroMovimentoFilho {

        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Holds the current parent group's movements. Only the list overload of Append sets it, so
        /// that overload has to be the entry point.
        /// </summary>
        private List<Movimento> _movimentos;

        private readonly Numerico _naturezaFrete = new Numerico("IND_NAT_FRT", 1, true, false, 0);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 9, true, false, 2);
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, false);
        private readonly NumericoCodigoIdentificacao _codigoBaseCalculoCredito = new NumericoCodigoIdentificacao("NAT_BC_CRED", 2, true);
        private readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 19, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60, false);

        public RegistroD105(IContribStore storeContrib) : base("D105") {

            _storeContrib = storeContrib;

            AddiFields();
        }

        private void AddiFields() {

            AddField(_naturezaFrete);
            AddField(_valorItem);
            AddField(_cstCofins);
            AddField(_codigoBaseCalculoCredito);
            AddField(_baseCofins);
            AddField(_aliquotaCofins);
            AddField(_valorCofins);
            AddField(_codigoContaAnalitica);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {

            // Rows without COFINS are filtered out first. Two movements share a line only when all
            // four key values are equal.
            var grupos = _movimentos.SomenteComCofins().GroupBy(c => new { c.CstCofins, c.NaturezaFreteContratadoId, c.BaseCalculoCreditoId, c.AliqCofins });

            foreach (var grupo in grupos) {
                _naturezaFrete.Value = grupo.Key.NaturezaFreteContratadoId;
                _valorItem.Value = grupo.Sum(c => c.ValorMercadoria);
                _cstCofins.Value = grupo.Key.CstCofins;
                _codigoBaseCalculoCredito.Value = grupo.Key.BaseCalculoCreditoId;
                // Example: a group with BaseCofins 200.00 and 300.00 and ValorCofins 15.20 and
                // 22.80 writes VL_BC_COFINS 500.00 and VL_COFINS 38.00.
                _baseCofins.Value = grupo.Sum(c => c.BaseCofins);
                _aliquotaCofins.Value = grupo.Key.AliqCofins;
                _valorCofins.Value = grupo.Sum(c => c.ValorCofins);
                _codigoContaAnalitica.Value = grupo.Max(c => c.AccountCode);

                // The field objects are shared across groups, so the values assigned above are
                // overwritten for each group before its line is written.
                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos) {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
