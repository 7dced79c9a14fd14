/*
 * Writes F550 lines for an establishment by grouping its non-cancelled social-contribution
 * movements by model, CFOP, PIS and COFINS CST and rate, and account, one line per group. Return
 * movements are joined back to the lines they return. Their PIS and COFINS bases become discounts
 * that are subtracted from each group's bases before the contribution amounts are computed. Each
 * group overwrites the shared field objects before AppendLine writes them, and child records given
 * to the constructor are added to Registros.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF550 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        private readonly Numerico _vlrReceitaAuferidaCombinacao = new Numerico("VL_REC_COMP", 19, true, false, 2);
        private readonly NumericoCodigoIdentificacao _codigoSitTribPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _valorDescontoPis = new Numerico("VL_DESC_PIS", 19, false, false, 2);
        private readonly Numerico _valorBcPis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly NumericoCodigoIdentificacao _codigoSitTribCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _valorDescontoCofins = new Numerico("VL_DESC_COFINS", 19, false, false, 2);
        private readonly Numerico _valorBcCofins = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, false, null);
        private readonly Numerico _cfop = new Numerico("CFOP", 4, false, false, 0);
        private readonly Alpha _codigoConta = new Alpha("COD_CTA", 60, false, false, null);
        private readonly Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255, false, false, null);

        public RegistroF550(IContribStore storeContrib, List<IRegistroMovimentoFilho> registrosFilhos) : base("F550")
        {
            _storeContrib = storeContrib;
            // Each child record is added to Registros in the list's order.
            registrosFilhos.ForEach(c => Registros.Add(c));
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_vlrReceitaAuferidaCombinacao);
            AddField(_codigoSitTribPis);
            AddField(_valorDescontoPis);
            AddField(_valorBcPis);
            AddField(_aliquotaPis);
            AddField(_valorPis);
            AddField(_codigoSitTribCofins);
            AddField(_valorDescontoCofins);
            AddField(_valorBcCofins);
            AddField(_aliquotaCofins);
            AddField(_valorCofins);
            AddField(_codigoModelo);
            AddField(_cfop);
            AddField(_codigoConta);
            AddField(_informacaoComplementar);
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            var movimento = _storeContrib.Movimentos.SomenteEstabelecimento(estabelecimento).SomenteNaoCancelados().SomenteContribuicaoSocial();
            // A return row matches an original line when BaseEntry equals DocEntry, BaseType
            // equals ObjType and BaseLineNum equals LineNum. The projection takes the grouping
            // attributes from the original line and the bases from the return, so each return is
            // counted under the attributes of the line it returns.
            var movimentoDevolvidos = _storeContrib.SomenteDevolucaoMovimentosContribuicaoPrevidenciaria(estabelecimento, false).ToList().Join(movimento, T1 => T1.BaseEntry, T2 => T2.DocEntry,
                (T1, T2) => new { T1, T2 }).Where(a => a.T1.BaseType == a.T2.ObjType && a.T1.BaseLineNum == a.T2.LineNum).Select(a => new
                {
                    a.T2.Model, a.T2.Cfop, a.T2.CstPis, a.T2.CstCofins, a.T2.AliqPis, a.T2.AliqCofins, a.T2.AccountCode, a.T1.BasePis, a.T1.BaseCofins
                });
            // The seven-value anonymous key compares by value, so a change in any one value, such
            // as the rate, starts a new line.
            var registroAgrupados = movimento.GroupBy(c => new { c.Model, c.Cfop, c.CstPis, c.AliqPis, c.CstCofins, c.AliqCofins, c.AccountCode });
            foreach (var movimentos in registroAgrupados)
            {
                _codigoSitTribPis.Value = movimentos.Key.CstPis;
                _aliquotaPis.Value = movimentos.Key.AliqPis;
                _codigoSitTribCofins.Value = movimentos.Key.CstCofins;
                _aliquotaCofins.Value = movimentos.Key.AliqCofins;
                const string codigo98 = "98";
                const string codigo99 = "99";
                // Models 98 and 99 are swapped on output, so a group keyed 98 writes 99; other
                // models pass through unchanged. Returns are still matched below against the
                // unswapped key.
                var codigoModelo = movimentos.Key.Model == codigo98 ? codigo99 : movimentos.Key.Model == codigo99 ? codigo98 : movimentos.Key.Model;
                _codigoModelo.Value = codigoModelo;
                _cfop.Value = movimentos.Key.Cfop;
                _codigoConta.Value = movimentos.Key.AccountCode;
                // A return counts toward this group only when all seven key values match; with no
                // match, both discounts sum to zero.
                var devolucoes = movimentoDevolvidos.Where(c => c.Model == movimentos.Key.Model && c.Cfop == movimentos.Key.Cfop && c.CstPis == movimentos.Key.CstPis &&
                                                                c.AliqPis == movimentos.Key.AliqPis && c.CstCofins == movimentos.Key.CstCofins && c.AliqCofins == movimentos.Key.AliqCofins &&
                                                                c.AccountCode == movimentos.Key.AccountCode).Select(c => new { c.BasePis, c.BaseCofins }).ToList();
                // Revenue is the goods value minus the line discounts, e.g. 1,000.00 minus 50.00
                // gives 950.00.
                _vlrReceitaAuferidaCombinacao.Value = movimentos.Sum(c => c.ValorMercadoria) - movimentos.Sum(c => c.ValorDescontoLinha);
                _valorDescontoPis.Value = devolucoes.Sum(c => c.BasePis);
                // The discount is read back from the field just set, so its assignment has to come
                // first.
                _valorBcPis.Value = movimentos.Sum(c => c.BasePis) - _valorDescontoPis.Value.To<decimal>();
                // Rates are percentages: a 900.00 base at 1.65 gives 14.85.
                _valorPis.Value = _valorBcPis.Value.To<decimal>() * movimentos.Key.AliqPis / 100;
                // COFINS follows the same order: discount, then the base net of it, then base
                // times rate over 100, e.g. 900.00 at 7.6 gives 68.40.
                _valorDescontoCofins.Value = devolucoes.Sum(c => c.BaseCofins);
                _valorBcCofins.Value = movimentos.Sum(c => c.BaseCofins) - _valorDescontoCofins.Value.To<decimal>();
                _valorCofins.Value = _valorBcCofins.Value.To<decimal>() * movimentos.Key.AliqCofins / 100;
                AppendLine(stringBuilder);
            }
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
