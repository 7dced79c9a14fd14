/*
 * Writes one C185 COFINS line per group of parent movements, mirroring the PIS detail:
 * energy-supply CFOPs are dropped, groups are keyed by COFINS tax situation code, CFOP, percentage
 * rate, account code and per-unit rate, and each group goes out in quantity or value mode. It
 * holds no store and, unlike the PIS register, hands nothing to a base-of-calculation step; it
 * only writes lines.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

using System.Linq;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
	/// <summary>
	/// (C185 – Detalhamento das Operações de COFINS)
	/// </summary>
	public class RegistroC185 : Registro
	{
		#region Campos do registro
		private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, isMandatory: true);
		private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, isMandatory: true);
		private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, isMandatory: true, isFixed: false, 2);
		private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, isMandatory: false, isFixed: false, 2);
		private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, isMandatory: false, isFixed: false, 2);
		private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, isMandatory: false, isFixed: false, 4);
		private readonly Numerico _quantidadeBaseCofins = new Numerico("QUANT_BC_COFINS", 19, isMandatory: false, isFixed: false, 3);
		private readonly Numerico _quantidadeAliqCofins = new Numerico("ALIQ_COFINS_QUANT", 19, isMandatory: false, isFixed: false, 4);
		private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, isMandatory: false, isFixed: false, 2);
		private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, isMandatory: false, isFixed: false);
		#endregion Campos do registro

		#region Construtor

		/// <summary>
		/// Needs no store because Append uses only the movements received from the parent.
		/// </summary>
		public RegistroC185() : base("C185")
		{
			AddFields();
		}

		private void AddFields()
		{
			AddField(_cstCofins);
			AddField(_cfop);
			AddField(_valorItem);
			AddField(_valorDesconto);
			AddField(_valorBaseCofins);
			AddField(_aliqCofins);
			AddField(_quantidadeBaseCofins);
			AddField(_quantidadeAliqCofins);
			AddField(_valorCofins);
			AddField(_codigoContaContabil);
		}
		#endregion Construtor

		#region Métodos

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			var regC100C170Pai = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs();

			var movimentos = regC100C170Pai.SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia);

			// Each distinct combination of these five values yields one line, so movements that
			// differ only in account code produce separate lines.
			var gruposMovimentos = movimentos.GroupBy(c => new {CstCofins = c.CstCOFINS, Cfop = c.CFOP, AliqCofins = c.AliqCOFINS, c.AccountCode, AliqCOFINSValor = c.AliqCofinsValor});
			foreach (var agrupador in gruposMovimentos)
			{
				// An empty CFOP is set as null instead of an empty string.
				_cfop.Value = agrupador.Key.Cfop == string.Empty ? null : agrupador.Key.Cfop;
				_codigoContaContabil.Value = agrupador.Key.AccountCode;

				// Quantity mode needs a zero percentage rate and a positive per-unit rate; a zero
				// percentage rate with a zero or negative per-unit rate falls to value mode with
				// ALIQ_COFINS 0.
				var possuiAliquotaPor100 = agrupador.Key.AliqCofins == 0 && agrupador.Key.AliqCOFINSValor > 0;

				//soma dos Cfop, dependendo da tag de unidade escolhida, os campos são modificados
				var valorItem = agrupador.Sum(c => c.ValorContabil);
				_valorItem.Value = valorItem;
				// Zeroed for each group because the field is shared across iterations and only
				// value mode may set it.
				_valorDesconto.Value = 0;

				if (possuiAliquotaPor100) //quando a alíquota é cheia
				{
					_cstCofins.Value = agrupador.Key.CstCofins;
					//campos utilizados para a quantidade
					_quantidadeBaseCofins.Value = agrupador.Sum(c => c.BaseCOFINS);
					_quantidadeAliqCofins.Value = agrupador.Key.AliqCOFINSValor;
					_valorCofins.Value = agrupador.Sum(c => c.ValorCOFINS);
					// Cleared so value-mode figures from an earlier group are not written.
					_valorBaseCofins.Value = null;
					_aliqCofins.Value = null;
				}
				else
				{
					//jogando o que há para dentro do registro
					var valorBaseCOFINSSoma = agrupador.Sum(c => c.BaseCOFINS);

					_cstCofins.Value = agrupador.Key.CstCofins;
					_valorBaseCofins.Value = valorBaseCOFINSSoma;
					_aliqCofins.Value = agrupador.Key.AliqCofins;
					_valorCofins.Value = agrupador.Sum(c => c.ValorCOFINS);
					// Quantity fields are cleared for the same reason.
					_quantidadeBaseCofins.Value = null;
					_quantidadeAliqCofins.Value = null;

					// Item 500 with base 450 gives VL_DESC 50; if the base is zero or not below
					// the item value, the discount stays 0.
					if (valorBaseCOFINSSoma > 0 && valorItem > valorBaseCOFINSSoma)
					{
						_valorDesconto.Value = valorItem - valorBaseCOFINSSoma;
					}
				}

				this.AppendLine(stringBuilder);
			}
		}
		#endregion Métodos
	}
}
