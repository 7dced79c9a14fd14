/*
 * Writes item detail lines for the movements handed down by the parent record, after dropping
 * those whose Situacao is 03, 04 or 05. Movements are grouped by item, CFOP, PIS and COFINS CST
 * and rate, and account code, so each line covers one such combination with summed amounts. For
 * every group it also asks the store for a movement standing for the group and passes it to
 * ConsiderarBaseApuracao under "C870" before writing the line.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC870 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false, true);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, true);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true);
        private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, false);
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19);
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19);
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60);

        public RegistroC870(IContribStore contribStore) : base("C870")
        {
            _storeContrib = contribStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoItem);
            AddField(_cfop);
            AddField(_valorItem);
            AddField(_valorDesconto);
            AddField(_cstPis);
            AddField(_valorBasePis);
            AddField(_aliqPis);
            AddField(_valorPis);
            AddField(_cstCofins);
            AddField(_valorBaseCofins);
            AddField(_aliqCofins);
            AddField(_valorCofins);
            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // These situations are left out of the lines; any other, including "02", is kept.
            var situacoesForadoResumo = new []{"03", "04", "05"};
            var movimentos = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs().SomenteSituacoesDiferentes(situacoesForadoResumo);
            // Example: two movements of the same item and CFOP but with PIS rates 1.65 and 0.65
            // become two separate lines.
            var gruposMovimentoCfop = movimentos.GroupBy(c => new {c.Item, Cfop = c.CFOP, c.CstPis, AliqPis = c.AliqPIS, CstCofins = c.CstCOFINS, AliqCofins = c.AliqCOFINS, c.AccountCode});

            foreach (var movimentosAgrupados in gruposMovimentoCfop)
            {
                _codigoItem.Value = movimentosAgrupados.Key.Item;
                _cfop.Value = movimentosAgrupados.Key.Cfop;
                // Under Situacao "02", ContabilMod21 takes the place of ValorMercadoria; a
                // movement with ValorMercadoria 100 and ContabilMod21 0 then adds 0.
                _valorItem.Value = movimentosAgrupados.Sum(c => c.Situacao == "02"
                    ? c.ContabilMod21
                    : c.ValorMercadoria);
                // For Situacao "02" the discount also takes ContabilMod21, so item value and
                // discount are equal for those movements; others use DescontoTotalLinha().
                _valorDesconto.Value = movimentosAgrupados.Sum(c => c.Situacao == "02"
                    ? c.ContabilMod21
                    : c.DescontoTotalLinha());
                _cstPis.Value = movimentosAgrupados.Key.CstPis;
                _valorBasePis.Value = movimentosAgrupados.Sum(c => c.BasePIS);
                // Rates and CSTs come straight from the group key and are never summed.
                _aliqPis.Value = movimentosAgrupados.Key.AliqPis;
                _valorPis.Value = movimentosAgrupados.Sum(c => c.ValorPIS);
                _cstCofins.Value = movimentosAgrupados.Key.CstCofins;
                _valorBaseCofins.Value = movimentosAgrupados.Sum(c => c.BaseCOFINS);
                _aliqCofins.Value = movimentosAgrupados.Key.AliqCofins;
                _valorCofins.Value = movimentosAgrupados.Sum(c => c.ValorCOFINS);
                _codigoContaContabil.Value = movimentosAgrupados.Key.AccountCode;

                // This runs for every group, so each written line has its own
                // ConsiderarBaseApuracao call tagged "C870".
                var movimento = _storeContrib.ObterMovimentoDeAgrupamento(movimentosAgrupados);
                _storeContrib.ConsiderarBaseApuracao(movimento, "C870");
                AppendLine(stringBuilder);
            }
        }
    }
}
