/*
 * Writes the D601 detail lines beneath a D600 line. The parent passes its group's movements
 * through Append(stringBuilder, movimentos), which stores them before the override reads them.
 * Movements with PIS are joined to the store's items by item code and establishment to obtain the
 * classification code. They are then grouped by classification, PIS CST, PIS rate and account, and
 * each group produces one line of summed values.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.PisCofins.BlocoD
{
    public class RegistroD601 : Registro, IRegistroMovimentoFilho
    {
        private readonly NumericoCodigoIdentificacao _codigoClassificacao =
            new NumericoCodigoIdentificacao("COD_CLASS", 4, true);
        private readonly Numerico _valorItens =
            new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly Numerico _valorDesconto =
            new Numerico("VL_DESC", 19, false, false, 2);
        private readonly NumericoCodigoIdentificacao _cstPis =
            new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _basePis =
            new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliquotaPis =
            new Numerico("ALIQ_PIS", 19, false, false, 4);
        private readonly Numerico _valorPis =
            new Numerico("VL_PIS", 8, false, false, 2);
        private readonly Alpha _codigoContaAnalitica =
            new Alpha("COD_CTA", 60, false);

        /// <summary>
        /// This holds the movements of the current parent group and is replaced on every call from
        /// the parent.
        /// </summary>
        private List<Movimento> _movimentos;
        private readonly IContribStore _storeContrib;

        public RegistroD601(IContribStore storeContrib) : base("D601")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_codigoClassificacao);
            AddField(_valorItens);
            AddField(_valorDesconto);
            AddField(_cstPis);
            AddField(_basePis);
            AddField(_aliquotaPis);
            AddField(_valorPis);
            AddField(_codigoContaAnalitica);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Join is an inner join, so a movement whose item code and establishment match no item
            // contributes to no line.
            var registrosD601 = _movimentos
                .SomenteComPis()
                .Join(_storeContrib.Items, 
                      m => new {m.Item, m.Entidade},
                      i => new {Item = i.Codigo, Entidade = i.EstabelecimentoId},
                      (m, i) => new {m, i})
                .GroupBy(a => new
                {
                    a.i.CodigoClassificacaoItem,
                    a.m.CstPis,
                    a.m.AliqPis,
                    a.m.AccountCode
                },
                    a => new { i = a.i, m = a.m });

            foreach (var d601 in registrosD601)
            {
                _codigoClassificacao.Value = d601.Key.CodigoClassificacaoItem;
                _cstPis.Value = d601.Key.CstPis;
                _aliquotaPis.Value = d601.Key.AliqPis;
                _codigoContaAnalitica.Value = d601.Key.AccountCode;

                // VL_ITEM is the sum of the accounting value across the group.
                _valorItens.Value = d601.Sum(c => c.m.ValorContabil);
                // The discount here comes from DescontoExclusaoContribuicoes, not from the line
                // discount that D600 uses.
                _valorDesconto.Value = d601.Sum(c => c.m.DescontoExclusaoContribuicoes);
                _basePis.Value = d601.Sum(c => c.m.BasePis);
                _valorPis.Value = d601.Sum(c => c.m.ValorPis);

                AppendLine(stringBuilder);  
            }
        }

        /// <summary>
        /// The parent calls this once per D600 group, so the D601 lines cover only that group's
        /// movements.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
