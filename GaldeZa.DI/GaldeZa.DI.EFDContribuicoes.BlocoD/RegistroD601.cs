/*
 * Writes one D601 line per group of PIS-bearing movements from the parent record's key. Groups are
 * keyed by item classification code, PIS CST, PIS rate and account code. Each movement gets its
 * classification code by joining to the store's items on item and computer. The shared field
 * objects are overwritten with each group's key and sums, an aggregated movement is handed to the
 * store under "D601", and then the line is appended.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    public class RegistroD601 : Registro
    {
        private readonly IContribStore _storeContrib;

        private readonly NumericoCodigoIdentificacao _codigoClassificacao = new NumericoCodigoIdentificacao("COD_CLASS", 4, true);
        private readonly Numerico _valorItens = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, false, false, 2);
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _basePis = new Numerico("VL_BC_PIS", 19, false, false, 2);
        private readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 19, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60, false);

        public RegistroD601(IContribStore storeContrib) : base("D601")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField<NumericoCodigoIdentificacao>(_codigoClassificacao);
            AddField<Numerico>(_valorItens);
            AddField<Numerico>(_valorDesconto);
            AddField<NumericoCodigoIdentificacao>(_cstPis);
            AddField<Numerico>(_basePis);
            AddField<Numerico>(_aliquotaPis);
            AddField<Numerico>(_valorPis);
            AddField<Alpha>(_codigoContaAnalitica);
         }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The parent key is turned into movements and filtered to those with PIS; an empty
            // result yields no groups and so writes no lines.
            var _movimentosComPis = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs().SomenteComPis();

            // Inner join: a movement with no item matching both Item and Computador is left out of
            // every total, and a movement matching two items is counted twice.
            var gruposPis =
                (from m in _movimentosComPis
                join i in _storeContrib.Items
                    on new { m.Item, m.Computador } equals new { i.Item, i.Computador }
                 select new
                 {
                     m,
                     i
                 }
                 ).GroupBy(i => new { i.i.CodigoClassificacaoItem, i.m.CstPis, i.m.AliqPIS, i.m.AccountCode });

            // Example: two movements sharing classification, CST, rate and account, with VL_PIS
            // 1.65 and 3.30, produce a single line with VL_PIS 4.95.
            foreach (var grupo in gruposPis)
            {
                _codigoClassificacao.Value = grupo.Key.CodigoClassificacaoItem;
                _cstPis.Value = grupo.Key.CstPis;
                _aliquotaPis.Value = grupo.Key.AliqPIS;
                _codigoContaAnalitica.Value = grupo.Key.AccountCode;

                // VL_ITEM is the summed accounting value (ValorContabil), not the merchandise
                // value.
                _valorItens.Value = grupo.Sum(c => c.m.ValorContabil);
                _valorDesconto.Value = grupo.Sum(c => c.m.DescontoExclusaoContribuicoes());
                _basePis.Value = grupo.Sum(c => c.m.BasePIS);
                _valorPis.Value = grupo.Sum(c => c.m.ValorPIS);

                // Rates, CSTs and IndOper come from the group's first element; COFINS rate and CST
                // are not part of the grouping key, so differing values inside one group collapse
                // to the first.
                var movimentoContrib = new MovimentoContrib
                {
                    ValorMercadoria = grupo.Sum(c => c.m.ValorMercadoria),
                    ValorIPI = grupo.Sum(c => c.m.ValorIPI),
                    ValorICMSSTDestacado = grupo.Sum(c => c.m.ValorICMSSTDestacado),
                    ValorIPIDestacado = grupo.Sum(c => c.m.ValorIPIDestacado),
                    ValorContabil = grupo.Sum(c => c.m.ValorContabil),
                    ValorDesconto = grupo.Sum(c => c.m.ValorDesconto),
                    BasePIS = grupo.Sum(c => c.m.BasePIS), ValorPIS = grupo.Sum(c => c.m.ValorPIS), AliqPisValor = grupo.First().m.AliqPisValor, AliqPIS = grupo.First().m.AliqPIS, CstPis = grupo.First().m.CstPis, 
                    BaseCOFINS = grupo.Sum(c => c.m.BaseCOFINS), AliqCOFINS = grupo.First().m.AliqCOFINS, ValorCOFINS = grupo.Sum(c => c.m.ValorCOFINS), AliqCofinsValor = grupo.First().m.AliqCofinsValor, CstCOFINS = grupo.First().m.CstCOFINS, IndOper = grupo.First().m.IndOper, AccountCode = grupo.First().m.AccountCode
                };
                // Passes the aggregated movement to the store under the record code, once for
                // every line written.
                _storeContrib.ConsiderarBaseApuracao(movimentoContrib, "D601");

                // Writes the line from the values just assigned, so it must come after all field
                // assignments for this group.
                AppendLine(stringBuilder);
            }
        }
    }
}
