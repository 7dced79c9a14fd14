/*
 * Writes D505 lines for one parent document's rows, the COFINS counterpart of D501. It keeps only
 * the rows that pass SomenteComCofins, then emits one line per distinct combination of CstCofins,
 * BaseCalculoCreditoId, AliqCofins and AccountCode, with the item value, base and tax summed over
 * that combination. The rows must first be stored through the Append overload taking a
 * List<Movimento>, because the shared Append reads _movimentos.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Context;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.PisCofins.BlocoD
{
    public class RegistroD505 : Registro, IRegistroMovimentoFilho
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Replaced on every call from the parent, so each call writes lines only for the current
        /// document.
        /// </summary>
        private List<Movimento> _movimentos;
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _valorItens = new Numerico("VL_ITEM", 9, true, false, 2);
        private readonly NumericoCodigoIdentificacao _baseCalculoCredito = new NumericoCodigoIdentificacao("NAT_BC_CRED", 2, true);
        private readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 9, false, false, 2);
        private readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 9, false, false, 2);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60, false, false, null);

        public RegistroD505(IContribStore storeContrib) : base("D505")
        {
            _storeContrib = storeContrib;
            AddiFields();

        }

        private void AddiFields()
        {
            AddField(_cstCofins);
            AddField(_valorItens);
            AddField(_baseCalculoCredito);
            AddField(_baseCofins);
            AddField(_aliquotaCofins);
            AddField(_valorCofins);
            AddField(_codigoContaAnalitica);
         }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Rows without COFINS are dropped here. If none remain, no D505 line is written for
            // the document.
            var movimentos = _movimentos.SomenteComCofins();

            // Rows with equal keys are merged. For example, two rows with rate 7.6 and BaseCofins
            // 200 and 100 give one line with VL_BC_COFINS 300, while a row with another rate or
            // account forms a separate line.
            foreach (var group in movimentos.GroupBy(c => new { c.CstCofins, c.BaseCalculoCreditoId, c.AliqCofins, c.AccountCode }))
            {
                _cstCofins.Value = group.Key.CstCofins;
                _baseCalculoCredito.Value = group.Key.BaseCalculoCreditoId;
                _codigoContaAnalitica.Value = group.Key.AccountCode;

                // The rate is a grouping key, so it is written once for the group rather than
                // summed.
                _aliquotaCofins.Value = group.Key.AliqCofins;
                _valorItens.Value = group.Sum(c => c.ValorContabil);
                _baseCofins.Value = group.Sum(c => c.BaseCofins);
                _valorCofins.Value = group.Sum(c => c.ValorCofins);

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Called by RegistroD500 once per document group: it stores that group's rows and then
        /// writes the grouped COFINS lines.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
