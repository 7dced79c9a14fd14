/*
 * Writes one C181 line per group of parent movements, grouped by PIS tax situation code, CFOP,
 * percentage rate, account code and per-unit rate, after dropping movements whose CFOP is in the
 * energy-supply list. Each group is written in either quantity mode or value mode. When the
 * store's consolidated indicator is set, the group's totalizing movement is also handed to the
 * store. The field objects are instance state reused across groups, so each group assigns them
 * before its line is written.
 */
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

using System.Linq;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
	/// <summary>
	/// (C181 – Detalhamento das Operações de PIS)
	/// </summary>
	public class RegistroC181 : Registro
	{
		#region Global
		private readonly IContribStore _storeContrib;
		#endregion Global

		#region Campos do registro
		private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, isMandatory: true);
		private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, isMandatory: true);
		private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, isMandatory: true, isFixed: false, 2);
		private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, isMandatory: false, isFixed: false, 2);
		private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, isMandatory: false, isFixed: false, 2);
		private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, isMandatory: false, isFixed: false, 4);
		private readonly Numerico _quantidadeBasePis = new Numerico("QUANT_BC_PIS", 19, isMandatory: false, isFixed: false, 3);
		private readonly Numerico _quantidadeAliqPis = new Numerico("ALIQ_PIS_QUANT", 19, isMandatory: false, isFixed: false, 4);
		private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, isMandatory: false, isFixed: false, 2);
		private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, isMandatory: false, isFixed: false);
		#endregion Campos do registro

		#region Construtor
		public RegistroC181(IContribStore contribStore) : base("C181")
		{
			_storeContrib = contribStore;
			AddFields();
		}

		private void AddFields()
		{
			AddField(_cstPis);
			AddField(_cfop);
			AddField(_valorItem);
			AddField(_valorDesconto);
			AddField(_valorBasePis);
			AddField(_aliqPis);
			AddField(_quantidadeBasePis);
			AddField(_quantidadeAliqPis);
			AddField(_valorPis);
			AddField(_codigoContaContabil);
		}
		#endregion Construtor

		#region Métodos

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			// The parent passes its movement list as the first key element; C180 in this document
			// passes each item/model group as a list.
			var regC100C170Pai = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs();

			var movimentos = regC100C170Pai.SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia);

			var gruposMovimentos = movimentos.GroupBy(c => new {
				c.CstPis,
				Cfop = c.CFOP,
				AliqPis = c.AliqPIS,
				c.AccountCode,
				AliqPISValor = c.AliqPisValor
			});

			foreach (var agrupador in gruposMovimentos)
			{
				_cfop.Value = agrupador.Key.Cfop == string.Empty ? null : agrupador.Key.Cfop;
				_codigoContaContabil.Value = agrupador.Key.AccountCode;

				// Quantity mode applies only when the percentage rate is zero and the per-unit
				// rate is positive: AliqPIS 0 with AliqPisValor 0.5 selects it, while AliqPIS 1.65
				// selects value mode whatever the per-unit rate.
				var possuiAliquotaCheia = agrupador.Key.AliqPis == 0 && agrupador.Key.AliqPISValor > 0;

				//soma dos Cfop, dependendo da tag de unidade escolhida, os campos são modificados
				var valorItem = agrupador.Sum(c => c.ValorContabil);
				_valorItem.Value = valorItem;
				// Reset for each group so a discount from the previous group does not carry over.
				_valorDesconto.Value = 0;

				var valorBasePISSoma = agrupador.Sum(c => c.BasePIS);
				var valorVPISSoma = agrupador.Sum(c => c.ValorPIS);

				if (possuiAliquotaCheia) //quando a alíquota é cheia
				{
					_cstPis.Value = agrupador.Key.CstPis;
					//campos utilizados para a quantidade
					_quantidadeBasePis.Value = agrupador.Sum(c => c.BasePIS);
					_quantidadeAliqPis.Value = agrupador.Key.AliqPISValor;
					_valorPis.Value = agrupador.Sum(c => c.ValorPIS);
					// Value-mode fields are cleared so figures from a previous group are not
					// written on this line.
					_valorBasePis.Value = null;
					_aliqPis.Value = null;
				}
				else
				{
					//jogando o que há para dentro do registro
					_cstPis.Value = agrupador.Key.CstPis;
					_valorBasePis.Value = valorBasePISSoma;
					_aliqPis.Value = agrupador.Key.AliqPis;
					_valorPis.Value = valorVPISSoma;

					// The discount is the excess of item value over a positive base: item 1000 and
					// base 900 give VL_DESC 100, and a zero base leaves it at 0.
					if (valorBasePISSoma > 0 && valorItem > valorBasePISSoma)
					{
						_valorDesconto.Value = valorItem - valorBasePISSoma;
					}
				
					_quantidadeBasePis.Value = null;
					_quantidadeAliqPis.Value = null;
				}
				if (_storeContrib.IndicadorEscruturacaoC010EhConcolidado_1_C180_C190_C490)
				{
					// Runs before the line is written and only under the consolidated indicator,
					// tagged with the register code C181.
					var movimentoTotalizador = _storeContrib.ObterMovimentoDeAgrupamento(agrupador);
					_storeContrib.ConsiderarBaseApuracao(movimentoTotalizador, "C181");
				}

				this.AppendLine(stringBuilder);
			}
		}
		#endregion Métodos
	}
}
