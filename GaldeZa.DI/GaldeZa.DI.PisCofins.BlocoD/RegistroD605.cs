/*
 * Writes the D605 lines for one list of movements, summarising COFINS by item classification code,
 * CST, rate and account. The list arrives through Append(stringBuilder, movimentos), which stores
 * it in _movimentos and then runs the writing overload, so that overload depends on the list being
 * stored first. Each movement kept by SomenteComCofins is paired with its store item to obtain the
 * classification code. Each distinct key then gets one line with summed values.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.BlocoD
{
    /// <summary>
    /// Estrutura do registro:
    /// Registros sintéticos por inscrição estadual do destinatário, CST, alíquota e efetiva dedução (Diários)
    /// D605	REGISTROS SINTÉTICOS POR INSCRIÇÃO ESTADUAL DO DESTINATÁRIO, CST, ALÍQUOTA E EFETIVA DEDUÇÃO (Diários)
    /// </summary>
    public class RegistroD605 : Sped.Registro, Sped.IRegistroMovimentoFilho
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Replaced on each call of the list overload, so it holds only the movements of the
        /// current parent group.
        /// </summary>
        private List<Sped.Movimento> _movimentos;
        private readonly Sped.Campos.NumericoCodigoIdentificacao _codigoClassificacao = new Sped.Campos.NumericoCodigoIdentificacao("COD_CLASS", 4, true);
        private readonly Sped.Campos.Numerico _valorItens = new Sped.Campos.Numerico("VL_ITEM", 19, true, false, 2);
        private readonly Sped.Campos.Numerico _valorDesconto = new Sped.Campos.Numerico("VL_DESC", 19, true, false, 2);
        private readonly Sped.Campos.NumericoCodigoIdentificacao _cstCofins = new Sped.Campos.NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Sped.Campos.Numerico _baseCofins = new Sped.Campos.Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Sped.Campos.Numerico _aliquotaCofins = new Sped.Campos.Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Sped.Campos.Numerico _valorCofins = new Sped.Campos.Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Sped.Campos.Alpha _codigoContaAnalitica = new Sped.Campos.Alpha("COD_CTA", 60, false, false);

        public RegistroD605(
            IContribStore storeContrib
        ) : base("D605")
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

        public override void Append(Sped.IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The inner join drops movements that have no item with the same code in the same
            // establishment, and a movement matching several items is counted once per match. The
            // anonymous key properties are named alike (Item, Entidade) because join keys compare
            // by property names and values.
            var movimentosItem =
                _movimentos.SomenteComCofins().Join(_storeContrib.Items,
                    m => new { m.Item, m.Entidade },
                    i => new { Item = i.Codigo, Entidade = i.EstabelecimentoId },
                    (m, i) => new { m, i });

            // For example, two movements with CST 01, rate 7.6, and the same classification and
            // account, with BaseCofins 100 and 200, give one line with VL_BC_COFINS 300.
            foreach (var d in movimentosItem.GroupBy(a => new { a.i.CodigoClassificacaoItem, a.m.CstCofins, a.m.AliqCofins, a.m.AccountCode }, a => new { a.i, a.m }))
            {
                _codigoClassificacao.Value = d.Key.CodigoClassificacaoItem;
                _cstCofins.Value = d.Key.CstCofins;
                _aliquotaCofins.Value = d.Key.AliqCofins;
                _codigoContaAnalitica.Value = d.Key.AccountCode;
                _valorItens.Value = d.Sum(c => c.m.ValorContabil);
                // VL_DESC comes from DescontoExclusaoContribuicoes, not from the line discount
                // that D100 uses.
                _valorDesconto.Value = d.Sum(c => c.m.DescontoExclusaoContribuicoes);
                _baseCofins.Value = d.Sum(c => c.m.BaseCofins);
                _valorCofins.Value = d.Sum(c => c.m.ValorCofins);
                AppendLine(stringBuilder);
            }
        }

        public void Append(Sped.IStringBuilder stringBuilder, List<Sped.Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
