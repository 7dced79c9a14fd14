/*
 * Writes C381 lines from the movement list handed down by the parent record. It keeps the
 * movements with PIS and groups them by item, PIS CST, account code and PIS rate. It then emits
 * one line per group with summed values. The list arrives through the list overload, which stores
 * it and then calls the override.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC381 : Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// Set by the list overload and replaced on each call; the override reads it, so that
        /// overload must be the entry point.
        /// </summary>
        private List<Movimento> _movimentos;

        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false, true, null);
        private readonly Numerico _valorTotalItem = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _quantidadeBasePis = new Numerico("QUANT_BC_PIS", 19, false, false, 3);
        private readonly Numerico _quantidadeAliqPis = new Numerico("ALIQ_PIS_QUANT", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false, false, null);

        public RegistroC381() : base("C381")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_cstPis);
            AddField(_codigoItem);
            AddField(_valorTotalItem);
            AddField(_valorBasePis);
            AddField(_aliqPis);
            AddField(_quantidadeBasePis);
            AddField(_quantidadeAliqPis);
            AddField(_valorPis);
            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos = _movimentos.SomenteComPis();

            // Movements that differ in any of the four keys go to separate lines. Two movements
            // sharing all four, with ValorContabil 100 and 50, give one line with VL_ITEM 150;
            // BasePis and ValorPis are summed the same way.
            var movimentosGrouped = movimentos.GroupBy(c => new
            {
                c.Item,
                c.CstPis,
                c.AccountCode,
                c.AliqPis
            });
            foreach (var movimentoGrouped in movimentosGrouped)
            {
                _cstPis.Value = movimentoGrouped.Key.CstPis;
                _codigoItem.Value = movimentoGrouped.Key.Item;
                _valorTotalItem.Value = movimentoGrouped.Sum(c => c.ValorContabil);
                _valorBasePis.Value = movimentoGrouped.Sum(c => c.BasePis);
                _aliqPis.Value = movimentoGrouped.Key.AliqPis;
                // The field objects are reused for every line, so these are reset on each pass;
                // this code never fills the quantity-based base or rate.
                _quantidadeBasePis.Value = null;
                _quantidadeAliqPis.Value = null;
                _valorPis.Value = movimentoGrouped.Sum(c => c.ValorPis);
                _codigoContaContabil.Value = movimentoGrouped.Key.AccountCode;

                // Written once per group, after all nine fields hold that group's values.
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
