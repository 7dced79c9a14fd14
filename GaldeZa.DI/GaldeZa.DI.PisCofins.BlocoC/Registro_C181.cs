/*
 * Writes C181 lines for PIS, one per group of movements sharing CST, CFOP, rate, quantity rate and
 * account code. The movements come from the two-argument Append. Each group fills either the value
 * fields (base and percentage rate) or the quantity fields and nulls the other pair. AppendLine
 * then writes the current field values. The field objects are reused for every group, so each
 * branch must overwrite or null every field it owns.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC181 : Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// Must be set by the two-argument Append before the override Append runs.
        /// </summary>
        private List<Movimento> _movimentos;

        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, true);
        private readonly Numerico _quantidadeAliqPis = new Numerico("ALIQ_PIS_QUANT", 19, false, false, 4);
        private readonly Numerico _quantidadeBasePis = new Numerico("QUANT_BC_PIS", 19, false, false, 3);
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, false, false, 2);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false);

        public RegistroC181()
            : base("C181")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_cstPis);
            AddField(_cfop);
            AddField(_valorItem);
            AddField(_valorDesconto);
            AddField(_valorBasePis);
            AddField(_aliqPis);
            AddField(_quantidadeBasePis);
            AddField(_quantidadeAliqPis);
            AddField(_valorPis);
            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // AliqPisValor is part of the key, so movements differing only in their quantity rate
            // go on separate lines.
            var movimentosAgrupados = _movimentos.SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia).GroupBy(c => new { c.CstPis, c.Cfop, c.AliqPis, c.AccountCode, c.AliqPisValor });

            foreach (var movimento in movimentosAgrupados)
            {
                _cfop.Value = movimento.Key.Cfop;
                _codigoContaContabil.Value = movimento.Key.AccountCode;

                // True only when the percentage rate is zero and the quantity rate is positive.
                // AliqPis 0 with AliqPisValor 0.5 takes the quantity branch; AliqPis 0 with
                // AliqPisValor 0 takes the value branch.
                var aliquotaPercentual = movimento.Key.AliqPis == decimal.Zero && movimento.Key.AliqPisValor > decimal.Zero;

                var valorItem = movimento.Sum(c => c.ValorContabil);

                _valorItem.Value = valorItem;
                // Reset for each group so the previous group's discount is not written again; only
                // the value branch can raise it.
                _valorDesconto.Value = decimal.Zero;

                if (aliquotaPercentual)
                {
                    _cstPis.Value = movimento.Key.CstPis;
                    _quantidadeBasePis.Value = movimento.Sum(c => c.BasePis);
                    _quantidadeAliqPis.Value = movimento.Key.AliqPisValor;
                    _valorPis.Value = movimento.Sum(c => c.ValorPis);
                    // Nulled because the fields carry over from the previous group, and a quantity
                    // line has no value base or percentage rate.
                    _valorBasePis.Value = null;
                    _aliqPis.Value = null;
                }
                else
                {
                    var baseCalculo = movimento.Sum(c => c.BasePis);
                    _cstPis.Value = movimento.Key.CstPis;
                    _valorBasePis.Value = baseCalculo;
                    _aliqPis.Value = movimento.Key.AliqPis;
                    _valorPis.Value = movimento.Sum(c => c.ValorPis);

                    // Item 100 and base 80 give a discount of 20; a base of 0 or 100 leaves it at
                    // 0.
                    if (baseCalculo > decimal.Zero && valorItem > baseCalculo)
                    {
                        _valorDesconto.Value = valorItem - baseCalculo;
                    }

                    _quantidadeBasePis.Value = null;
                    _quantidadeAliqPis.Value = null;
                }

                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
