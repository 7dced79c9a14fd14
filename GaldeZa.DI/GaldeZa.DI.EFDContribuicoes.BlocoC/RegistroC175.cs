/*
 * Writes C175 lines for the model "65" movements of the parent key, one line for each distinct
 * combination of PIS CST, COFINS CST, CFOP and the PIS and COFINS percentage rates. Monetary
 * fields are sums over the group, code and rate fields come from the group key, and the text
 * fields take the group's Max. Before each line is written, the store turns the group into one
 * movement and passes it to ConsiderarBaseApuracao. As in the other records, the field objects are
 * overwritten on every group.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC175 : Registro
    {
        /// <summary>
        /// Store used to merge each group into one movement and to accumulate the apuração base.
        /// </summary>
        private readonly IContribStore _storeContrib;
	    private readonly Alpha _cfop = new Alpha("CFOP", 4, false, true, null);
	    private readonly Numerico _valorOperacao = new Numerico("VL_OPR", 19, true, false, 2);
	    private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, true, false, 2);
	    private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
	    private readonly Numerico _basePis = new Numerico("VL_BC_PIS", 19, true, false, 2);
	    private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, false, false, 4);
	    private readonly Numerico _qtdBasePis = new Numerico("QUANT_BC_PIS", 19, false, false, 4);
	    private readonly Numerico _qtdAliqPis = new Numerico("ALIQ_PIS_QUANT", 19, false, false, 4);
	    private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, false, false, 2);
	    private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
	    private readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 19, true, false, 2);
	    private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
	    private readonly Numerico _qtdBaseCofins = new Numerico("QUANT_BC_COFINS", 19, false, false, 4);
	    private readonly Numerico _qtdAliqCofins = new Numerico("ALIQ_COFINS_QUANT", 19, false, false, 4);
	    private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
	    private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false, false, null);
	    private readonly Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255, false, false, null);

        public RegistroC175(IContribStore contribStore) : base("C175")
        {
            this._storeContrib = contribStore;
	        AddFields();
        }

        /// <summary>
        /// Registers all seventeen fields once, from the constructor, before any Append.
        /// </summary>
        void AddFields()
        {			
			AddField(_cfop);
			AddField(_valorOperacao);
			AddField(_valorDesconto);
			AddField(_cstPis);
			AddField(_basePis);
			AddField(_aliqPis);
			AddField(_qtdBasePis);
			AddField(_qtdAliqPis);
			AddField(_valorPis);
			AddField(_cstCofins);
			AddField(_baseCofins);
			AddField(_aliqCofins);
			AddField(_qtdBaseCofins);
			AddField(_qtdAliqCofins);
			AddField(_valorCofins);
			AddField(_codigoContaContabil);
			AddField(_informacaoComplementar);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentos
                = chaveRegistroSuperior
                    .ChaveSuperiorComoMovimentoContribs()
                    .SomenteModelos("65");
            // The anonymous key compares all five members by value. For example, two movements
            // with CFOP 5102, CSTs 01/01 and rates 1.65/7.6 share one line, while a different PIS
            // rate starts another line. Groups come out in the order each key first appears.
            foreach (var movimentoAgrupado in movimentos
                    .GroupBy(
                        m => 
                            new {
                                CstPis = m.CstPis,
                                CstCofins = m.CstCOFINS,
                                Cfop = m.CFOP,
                                AliqPis = m.AliqPIS,
                                AliqCofins = m.AliqCOFINS
                            }
                    )){
                _cfop.Value = movimentoAgrupado.Key.Cfop;
                _valorOperacao.Value = movimentoAgrupado.Sum(v => v.ValorMercadoria);
                // The discount for each movement comes from DescontoExclusaoContribuicoes rather
                // than the raw discount fields, and these are summed across the group.
                _valorDesconto.Value = movimentoAgrupado.Sum(v => v.DescontoExclusaoContribuicoes());
                _cstPis.Value = movimentoAgrupado.Key.CstPis;
                _basePis.Value = movimentoAgrupado.Sum(v => v.BasePIS);
                _aliqPis.Value = movimentoAgrupado.Key.AliqPis;
                // Quantity-based fields are always cleared, so grouped lines are reported only
                // with percentage rates.
                _qtdBasePis.Value = null;
                _qtdAliqPis.Value = null;
                _valorPis.Value = movimentoAgrupado.Sum(v => v.ValorPIS);
                _cstCofins.Value = movimentoAgrupado.Key.CstCofins;
                _baseCofins.Value = movimentoAgrupado.Sum(v => v.BaseCOFINS);
                _aliqCofins.Value = movimentoAgrupado.Key.AliqCofins;
                _qtdBaseCofins.Value = null;
                _qtdAliqCofins.Value = null;
                _valorCofins.Value = movimentoAgrupado.Sum(v => v.ValorCOFINS);
                // Max uses the default string comparer and ignores nulls, so one account code
                // stands for the whole group when members differ, and it is null only if all are
                // null.
                _codigoContaContabil.Value = movimentoAgrupado.Max(v => v.AccountCode);
                
                _informacaoComplementar.Value = movimentoAgrupado.Max(v => v.ObservacaoComplementar);
                // Unlike the item record, every group feeds the apuração base with no check on
                // IndOper.
                var movimentoDeAgrupamento = _storeContrib.ObterMovimentoDeAgrupamento(movimentoAgrupado);
                _storeContrib.ConsiderarBaseApuracao(movimentoDeAgrupamento, "C175");
                
                AppendLine(stringBuilder);
            }
            
        }

    }
}
