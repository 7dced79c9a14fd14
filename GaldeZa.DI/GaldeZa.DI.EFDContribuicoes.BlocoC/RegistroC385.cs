/*
 * Writes C385 lines for a parent record. The parent key is turned into movements, and only those
 * kept by SomenteComCofins remain. Each distinct combination of item, COFINS CST, account code and
 * COFINS rate then yields one line with summed values. The field objects are instance state,
 * overwritten for each group before AppendLine emits them.
 */
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC385 : Registro
    {
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, isMandatory: true);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, isMandatory: true);
        private readonly Numerico _valorTotalItem = new Numerico("VL_ITEM", 19, isMandatory: true, scale: 2);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, scale: 2);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, scale: 4);
        private readonly Numerico _quantidadeBaseCofins = new Numerico("QUANT_BC_COFINS", 19, scale: 3);
        private readonly Numerico _aliqCofinsQuantidade = new Numerico("ALIQ_COFINS_QUANT", 8, scale: 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, scale: 2);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60);

        public RegistroC385()
            : base("C385")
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
            var movimentos = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs().SomenteComCofins();
            // Anonymous-type keys compare by value on all four members, so movements that differ
            // in any one of them land in separate groups. For example, two movements with the same
            // item, CST, account and rate and ValorContabil 100 and 50 produce one line with
            // VL_ITEM 150.
            var agrupados = movimentos.GroupBy(c => new { c.Item, CstCofins = c.CstCOFINS, c.AccountCode, AliqCofins = c.AliqCOFINS });

            foreach (var grupo in agrupados)
            {
                _cstCofins.Value = grupo.Key.CstCofins;
                _codigoItem.Value = grupo.Key.Item;
                _valorTotalItem.Value = grupo.Sum(c => c.ValorContabil);
                _valorBaseCofins.Value = grupo.Sum(c => c.BaseCOFINS);
                _aliqCofins.Value = grupo.Key.AliqCofins;
                // Both quantity-based fields are set to null on every group, so a line never
                // carries a quantity value from an earlier group.
                _quantidadeBaseCofins.Value = null;
                _aliqCofinsQuantidade.Value = null;
                _valorCofins.Value = grupo.Sum(c => c.ValorCOFINS);
                _codigoContaContabil.Value = grupo.Key.AccountCode;

                AppendLine(stringBuilder);
            }
        }
    }
}
