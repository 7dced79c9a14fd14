/*
 * Writes C185 lines for COFINS, one per group of movements with the same CST, CFOP, percentage
 * rate, quantity rate and account code. The rows come from the list stored by the two-argument
 * Append. Each group takes one of two forms. If the percentage rate is zero and the quantity rate
 * positive, the line carries quantity base and quantity rate. Otherwise it carries value base and
 * percentage rate, and the unused pair is nulled. The same field instances are rewritten for every
 * group before AppendLine, so a field left unset would repeat the previous group's value.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC185 : Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// Filled only by the two-argument Append; the override Append depends on it having been
        /// set first.
        /// </summary>
        private List<Movimento> _movimentos;

        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, true);
        private readonly Numerico _quantidadeAliqCofins = new Numerico("ALIQ_COFINS_QUANT", 19, false, false, 4);
        private readonly Numerico _quantidadeBaseCofins = new Numerico("QUANT_BC_COFINS", 19, false, false, 3);
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, false, false, 2);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false);

        public RegistroC185()
            : base("C185")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_cstCofins);
            AddField(_cfop);
            AddField(_valorItem);
            AddField(_valorDesconto);
            AddField(_valorBaseCofins);
            AddField(_aliqCofins);
            AddField(_quantidadeBaseCofins);
            AddField(_quantidadeAliqCofins);
            AddField(_valorCofins);
            AddField(_codigoContaContabil);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The key includes AliqCofinsValor, so movements with the same percentage rate but
            // different quantity rates produce separate lines.
            var movimentosAgrupados = _movimentos.SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia).GroupBy(c => new { c.CstCofins, c.Cfop, c.AliqCofins, c.AccountCode, c.AliqCofinsValor });

            foreach (var movimento in movimentosAgrupados)
            {
                _cfop.Value = movimento.Key.Cfop;
                _codigoContaContabil.Value = movimento.Key.AccountCode;

                // Selects the quantity form: AliqCofins 0 and AliqCofinsValor 0.8 is true, while
                // AliqCofins 7.6 with any quantity rate is false.
                var aliquotaPercentual = movimento.Key.AliqCofins == decimal.Zero && movimento.Key.AliqCofinsValor > decimal.Zero;

                var valorItem = movimento.Sum(c => c.ValorContabil);

                _valorItem.Value = valorItem;
                // Zeroed per group because only the value branch below may set a discount, and the
                // field otherwise keeps the last group's amount.
                _valorDesconto.Value = decimal.Zero;

                if (aliquotaPercentual)
                {
                    _cstCofins.Value = movimento.Key.CstCofins;
                    _quantidadeBaseCofins.Value = movimento.Sum(c => c.BaseCofins);
                    _quantidadeAliqCofins.Value = movimento.Key.AliqCofinsValor;
                    _valorCofins.Value = movimento.Sum(c => c.ValorCofins);
                    // Cleared so a quantity line does not inherit a value base or rate written for
                    // an earlier group.
                    _valorBaseCofins.Value = null;
                    _aliqCofins.Value = null;
                }
                else
                {
                    var baseCalculo = movimento.Sum(c => c.BaseCofins);
                    _cstCofins.Value = movimento.Key.CstCofins;
                    _valorBaseCofins.Value = baseCalculo;
                    _aliqCofins.Value = movimento.Key.AliqCofins;
                    _valorCofins.Value = movimento.Sum(c => c.ValorCofins);
                    _quantidadeBaseCofins.Value = null;
                    _quantidadeAliqCofins.Value = null;

                    // The discount is the item value above the base, and only when the base is
                    // positive. Item 250 with base 200 gives 50; base 0, or a base equal to the
                    // item, leaves 0.
                    if (baseCalculo > decimal.Zero && valorItem > baseCalculo)
                    {
                        _valorDesconto.Value = valorItem - baseCalculo;
                    }
                }

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Stores the list and then runs the override with no parent key, which that override
        /// ignores.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
