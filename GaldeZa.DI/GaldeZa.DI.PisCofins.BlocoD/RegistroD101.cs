/*
 * Writes D101 lines for a list of movements handed in by a parent register, one line per distinct
 * combination of PIS situation code, freight nature, credit base code and PIS rate among the
 * movements that carry PIS. The list overload of Append stores the movements and then calls the
 * override, which groups, sums and writes.
 */
using System.Linq;
using System.Collections.Generic;
using GaldeZa.Dominio.ModelosContabeis;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoD {

    public class RegistroD101 : Registro, IRegistroMovimentoFilho {

        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Must be set by the list overload of Append before the override runs; each call replaces
        /// the previous list.
        /// </summary>
        private List<Movimento> _movimentos;

        private readonly Numerico _naturezaFrete = new Numerico("IND_NAT_FRT", 1, true, false, 0);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, false);
        private readonly NumericoCodigoIdentificacao _codigoBaseCalculoCredito = new NumericoCodigoIdentificacao("NAT_BC_CRED", 2, true);
        private readonly Numerico _basePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60, false);

        public RegistroD101(IContribStore storeContrib) : base("D101") {

            _storeContrib = storeContrib;

            AddiFields();
        }

        private void AddiFields() {

            AddField(_naturezaFrete);
            AddField(_valorItem);
            AddField(_cstPis);
            AddField(_codigoBaseCalculoCredito);
            AddField(_basePis);
            AddField(_aliquotaPis);
            AddField(_valorPis);
            AddField(_codigoContaAnalitica);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {

            // The anonymous key compares all four values, so movements differing in any one of
            // them land on separate lines; an empty list, or one with no PIS movement, writes
            // nothing.
            var grupos = _movimentos.SomenteComPis().GroupBy(c => new { c.CstPis, c.NaturezaFreteContratadoId, c.BaseCalculoCreditoId, c.AliqPis });

            foreach (var grupo in grupos) {
                _naturezaFrete.Value = grupo.Key.NaturezaFreteContratadoId;
                // Example: ValorMercadoria 100.00 and 50.00 in one group give VL_ITEM 150.00.
                _valorItem.Value = grupo.Sum(c => c.ValorMercadoria);
                _cstPis.Value = grupo.Key.CstPis;
                _codigoBaseCalculoCredito.Value = grupo.Key.BaseCalculoCreditoId;
                _basePis.Value = grupo.Sum(c => c.BasePis);
                _aliquotaPis.Value = grupo.Key.AliqPis;
                _valorPis.Value = grupo.Sum(c => c.ValorPis);
                // The account code is outside the key, so Max keeps the greatest code in the group
                // by default string comparison.
                _codigoContaAnalitica.Value = grupo.Max(c => c.AccountCode);

                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos) {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
