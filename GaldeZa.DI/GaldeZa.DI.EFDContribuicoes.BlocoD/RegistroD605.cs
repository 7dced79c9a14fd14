/*
 * Writes D605 lines that total COFINS by item classification. Movements come from the parent key
 * and are reduced to those with COFINS. They are joined to the store's items on Item and
 * Computador, then grouped, and each group fills the shared field objects before one line is
 * appended. The field objects are created once and overwritten for each group, so each line
 * carries only the current group's values.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    public class RegistroD605 : Registro
    {
        private readonly IContribStore _storeContrib;

        private readonly NumericoCodigoIdentificacao _codigoClassificacao = new NumericoCodigoIdentificacao("COD_CLASS", 4, true);

        private readonly Numerico _valorItens = new Numerico("VL_ITEM", 19, true, false, 2);

        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, true, false, 2);

        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);

        private readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 2);

        private readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);

        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);

        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60, false, false, null);

        public RegistroD605(IContribStore storeContrib) : base("D605")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_codigoClassificacao);
            AddField(_valorItens);
            AddField(_valorDesconto);
            AddField(_cstCofins);
            AddField(_baseCofins);
            AddField(_aliquotaCofins);
            AddField(_valorCofins);
            AddField(_codigoContaAnalitica);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The parent key passed by the caller is read as the movements to summarise.
            var movimentos = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs().SomenteComCofins();
            var itens = _storeContrib.Items;

            // The join uses both Item and Computador, so items that share a code under different
            // Computador values stay apart. Movements with no matching item drop out of the inner
            // join. Movements with the same classification, CST, rate and account merge into one
            // line.
            var grupos = from m in movimentos
                              join i in itens on new { m.Item, m.Computador } equals new { i.Item, i.Computador }
                              group new { i, m } by new { i.CodigoClassificacaoItem, m.CstCOFINS, m.AliqCOFINS, m.AccountCode };
            foreach (var grupo in grupos)
            {
                _codigoClassificacao.Value = grupo.Key.CodigoClassificacaoItem;
                _cstCofins.Value = grupo.Key.CstCOFINS;
                // The rate is a grouping key, so it is copied rather than summed.
                _aliquotaCofins.Value = grupo.Key.AliqCOFINS;
                _codigoContaAnalitica.Value = grupo.Key.AccountCode;
                // Amounts are summed per group; two movements of 100 and 50 under one key give
                // VL_ITEM 150.
                _valorItens.Value = grupo.Sum(c => c.m.ValorContabil);
                _valorDesconto.Value = grupo.Sum(c => c.m.DescontoExclusaoContribuicoes());
                _baseCofins.Value = grupo.Sum(c => c.m.BaseCOFINS);
                _valorCofins.Value = grupo.Sum(c => c.m.ValorCOFINS);
                AppendLine(stringBuilder);
            }
        }
    }
}
