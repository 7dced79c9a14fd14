/*
 * Mirrors the PIS detail for COFINS. It keeps the movements with COFINS from the list the parent
 * passed in and groups them by item, COFINS CST, account code and COFINS rate. It writes one C385
 * line per group with value, base and amount summed. Data comes only through the list overload,
 * which sets the field and then calls the override.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC385 : Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// Holds the list from the last call of the list overload; each call replaces it.
        /// </summary>
        private List<Movimento> _movimentos;

        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false, true, null);
        private readonly Numerico _valorTotalItem = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _quantidadeBaseCofins = new Numerico("QUANT_BC_COFINS", 19, false, false, 3);
        private readonly Numerico _aliqCofinsQuantidade = new Numerico("ALIQ_COFINS_QUANT", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false, false, null);

        public RegistroC385() : base("C385")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_cstCofins);
            AddField(_codigoItem);
            AddField(_valorTotalItem);
            AddField(_valorBaseCofins);
            AddField(_aliqCofins);
            AddField(_quantidadeBaseCofins);
            AddField(_aliqCofinsQuantidade);
            AddField(_valorCofins);
            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The filter applies here, not in the parent, so the parent can pass the same list to
            // the PIS and COFINS children.
            var movimentos = _movimentos.SomenteComCofins();

            // One line per distinct combination of the four keys; movements of the same item but
            // with different COFINS rates produce separate lines.
            var movimentosGrouped = movimentos.GroupBy(c => new
            {
                c.Item,
                c.CstCofins,
                c.AccountCode,
                c.AliqCofins
            });
            foreach (var movimentoGrouped in movimentosGrouped)
            {
                _cstCofins.Value = movimentoGrouped.Key.CstCofins;
                _codigoItem.Value = movimentoGrouped.Key.Item;
                // With movements of 200 and 300 in one group, VL_ITEM is 500; the base and COFINS
                // amount add up the same way.
                _valorTotalItem.Value = movimentoGrouped.Sum(c => c.ValorContabil);
                _valorBaseCofins.Value = movimentoGrouped.Sum(c => c.BaseCofins);
                _aliqCofins.Value = movimentoGrouped.Key.AliqCofins;
                // Reset on every line because the field objects are shared across iterations; only
                // value-based rates are filled here.
                _quantidadeBaseCofins.Value = null;
                _aliqCofinsQuantidade.Value = null;
                _valorCofins.Value = movimentoGrouped.Sum(c => c.ValorCofins);
                _codigoContaContabil.Value = movimentoGrouped.Key.AccountCode;

                // Emits the group's line before the next group overwrites the fields.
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
