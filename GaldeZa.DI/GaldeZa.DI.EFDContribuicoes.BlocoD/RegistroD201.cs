/*
 * Writes the D201 PIS lines for the movements a parent record passes down. It keeps movements with
 * PIS and groups them by PIS CST, account code and PIS rate. Each group becomes one line with
 * summed accounting value, PIS base and PIS amount. Before the line is written, the group is
 * condensed by the store and recorded in its calculation base under "D201".
 */
using System.Linq;
using GaldeZa.DI.Extensions;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    public class RegistroD201 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _valorItens = new Numerico("VL_ITEM", 19, true);
        private readonly Numerico _basePis = new Numerico("VL_BC_PIS", 19);
        private readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60);

        public RegistroD201(IContribStore contribStore) : base("D201")
        {
            _storeContrib = contribStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_cstPis);
            AddField(_valorItens);
            AddField(_basePis);
            AddField(_aliquotaPis);
            AddField(_valorPis);
            AddField(_codigoContaAnalitica);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs().SomenteComPis();

            foreach (var movimento in movimentos.GroupBy(c => new
            {
                c.CstPis,
                c.AccountCode,
                c.AliqPIS
            }))
            {
                _cstPis.Value = movimento.Key.CstPis;
                // VL_ITEM here adds up ValorContabil rather than merchandise value, so item values
                // 80 and 20 give 100.
                _valorItens.Value = movimento.Sum(v => v.ValorContabil);
                _basePis.Value = movimento.Sum(v => v.BasePIS);
                _aliquotaPis.Value = movimento.Key.AliqPIS;
                _valorPis.Value = movimento.Sum(v => v.ValorPIS);
                _codigoContaAnalitica.Value = movimento.Key.AccountCode;

                // The store builds one movement out of the whole group. Passing it with "D201"
                // adds this group's totals to the store's calculation base, and this happens
                // before the line is appended.
                var movimentoDoAgrupamento = _storeContrib.ObterMovimentoDeAgrupamento(movimento);
                _storeContrib.ConsiderarBaseApuracao(movimentoDoAgrupamento, "D201");

                AppendLine(stringBuilder);
            }
        }
    }
}
