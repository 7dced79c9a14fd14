/*
 * Writes D201 lines for the movements of one parent group, one line per distinct PIS situation
 * code, account code and PIS rate among the movements carrying PIS. Unlike D101, the item value
 * sums ValorContabil, and the account code comes straight from the grouping key. The list overload
 * stores the movements and then runs the override.
 */
using System.Linq;
using System.Collections.Generic;
using GaldeZa.Dominio.ModelosContabeis;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoD {

    public class RegistroD201 : Registro, IRegistroMovimentoFilho {

        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Replaced on every call of the list overload, which must come before the override.
        /// </summary>
        private List<Movimento> _movimentos;

        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _valorItens = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly Numerico _basePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60, false);

        public RegistroD201(IContribStore storeContrib) : base("D201") {

            _storeContrib = storeContrib;

            AddFields();
        }

        private void AddFields() {

            AddField(_cstPis);
            AddField(_valorItens);
            AddField(_basePis);
            AddField(_aliquotaPis);
            AddField(_valorPis);
            AddField(_codigoContaAnalitica);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {

            // Example: take three PIS movements, two sharing CST, account and rate with
            // ValorContabil 100.00 and 40.00, and a third with another account. They write two
            // lines, the first with VL_ITEM 140.00. An empty list writes no line.
            var grupos = _movimentos.SomenteComPis().GroupBy(c => new { c.CstPis, c.AccountCode, c.AliqPis });

            foreach (var grupo in grupos) {
                _cstPis.Value = grupo.Key.CstPis;
                _valorItens.Value = grupo.Sum(v => v.ValorContabil);
                _basePis.Value = grupo.Sum(v => v.BasePis);
                _aliquotaPis.Value = grupo.Key.AliqPis;
                _valorPis.Value = grupo.Sum(v => v.ValorPis);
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
