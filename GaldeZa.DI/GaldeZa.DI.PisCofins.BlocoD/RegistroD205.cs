/*
 * Writes D205 lines, the COFINS side of D201. From the movements a parent group passes in, it
 * keeps those carrying COFINS and writes one line per distinct COFINS situation code, account code
 * and COFINS rate, summing item value, base and COFINS value. The list overload sets the
 * movements, then calls the override.
 */
using System.Linq;
using System.Collections.Generic;
using GaldeZa.Dominio.ModelosContabeis;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoD {

    public class RegistroD205 : Registro, IRegistroMovimentoFilho {

        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Must be assigned through the list overload before the override enumerates it.
        /// </summary>
        private List<Movimento> _movimentos;

        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60, false);

        public RegistroD205(IContribStore storeContrib) : base("D205") {

            _storeContrib = storeContrib;

            AddiFields();
        }

        private void AddiFields() {

            AddField(_cstCofins);
            AddField(_valorItem);
            AddField(_baseCofins);
            AddField(_aliquotaCofins);
            AddField(_valorCofins);
            AddField(_codigoContaAnalitica);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {

            // Because the account is part of the key, each line has a single COD_CTA and no Max is
            // needed. An empty list writes no line.
            var grupos = _movimentos.SomenteComCofins().GroupBy(c => new { c.CstCofins, c.AccountCode, c.AliqCofins });

            foreach (var grupo in grupos) {
                _cstCofins.Value = grupo.Key.CstCofins;
                // Example: ValorContabil 60.00 and 40.00 with BaseCofins 60.00 and 40.00 give
                // VL_ITEM 100.00 and VL_BC_COFINS 100.00.
                _valorItem.Value = grupo.Sum(v => v.ValorContabil);
                _baseCofins.Value = grupo.Sum(v => v.BaseCofins);
                _aliquotaCofins.Value = grupo.Key.AliqCofins;
                _valorCofins.Value = grupo.Sum(v => v.ValorCofins);
                _codigoContaAnalitica.Value = grupo.Key.AccountCode;

                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos) {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
