/*
 * Writes C175 lines that summarise the movements a parent record hands in. Append with a list
 * stores it, then runs the override. The override keeps model "65" movements, groups them by PIS
 * and COFINS tax codes, CFOP and the two rates, and writes one line per group with summed values.
 * The field objects are shared across groups, and every field is reassigned inside the loop, so no
 * value carries over from the previous group.
 */
using System.Linq;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    using Sped;
	using Sped.Campos;
    using Sped.Extentions;
    using System.Collections.Generic;

	public class RegistroC175 : Registro, IRegistroMovimentoFilho
	{
        public RegistroC175() : base("C175")
		{
			AddFields();
		}
		
		/// <summary>
		/// Fields are registered in the sequence of these calls.
		/// </summary>
		private void AddFields()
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
				
		/// <summary>
		/// Set only by the list overload of Append; it is still null if the override runs before
		/// that overload has been called.
		/// </summary>
		private List<Movimento> _movimentos;
		
		private readonly Alpha _cfop = new Alpha("CFOP", 4, false, true);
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
		private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false, false);
        private readonly Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255, false, false);

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
            var movimentoNotas = _movimentos.SomenteModelos(new[] { "65" });
            // Example: two model 65 movements with the same key and VL_PIS values 1.00 and 2.50
            // yield one line with VL_PIS 3.50; a third movement differing only in CFOP gives a
            // second line. No line is written when no movement has model 65.
            foreach (var item in movimentoNotas.GroupBy(m => new {m.CstPis, m.CstCofins, m.Cfop, m.AliqPis, m.AliqCofins}))
            {
                _cfop.Value = item.Key.Cfop;
                _valorOperacao.Value = item.Sum(v => v.ValorMercadoria);
                // Every group gets a discount of zero and null quantity fields; only the
                // value-based bases and rates are filled.
                _valorDesconto.Value = 0m;
                _cstPis.Value = item.Key.CstPis;
                _basePis.Value = item.Sum(v => v.BasePis);
                _aliqPis.Value = item.Key.AliqPis;
                _qtdBasePis.Value = null;
                _qtdAliqPis.Value = null;
                _valorPis.Value = item.Sum(v => v.ValorPis);
                _cstCofins.Value = item.Key.CstCofins;
                _baseCofins.Value = item.Sum(v => v.BaseCofins);
                _aliqCofins.Value = item.Key.AliqCofins;
                _qtdBaseCofins.Value = null;
                _qtdAliqCofins.Value = null;
                _valorCofins.Value = item.Sum(v => v.ValorCofins);
                // Max picks the greatest string under the default comparison, so with account
                // codes "1.1" and "2.1" in one group the line carries "2.1". The complementary
                // information is chosen the same way.
                _codigoContaContabil.Value = item.Max(v => v.AccountCode);
                _informacaoComplementar.Value = item.Max(v => v.Oberservacao);
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Entry point for a parent record: binds _movimentos, then the one-argument Append call
        /// resolves to the params override with an empty array.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
