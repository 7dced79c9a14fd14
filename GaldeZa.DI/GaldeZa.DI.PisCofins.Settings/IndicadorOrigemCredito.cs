/*
 * Supplies the lookup of credit origin indicators: three IndicadorOrigemCreditoEnum values, each
 * paired with a Portuguese display text and assigned to InicialValues when OnBeforeLoadValues
 * fires. PisCofins1100 has a column named IndicadorOrigemCredito that stores this indicator as a
 * plain int.
 */
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
	public class IndicadorOrigemCredito : TableAdapterDomain<IndicadorOrigemCreditoEnum>
	{
		public const string None = "Nenhum";
		public const string CreditoDecorrentedeOperacoesProprias = "Crédito Decorrente de Operações Próprias";
		public const string CreditoTransferidoporPessoaJuridicaSucedida = "Crédito Transferido por Pessoa Jurídica Sucedida";
		public IndicadorOrigemCredito() : base(Definition.TableName)
		{
			OnBeforeLoadValues += IndicadorOrigemCredito_OnBeforeLoadValues;
		}

		private void IndicadorOrigemCredito_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
		{
			// The None entry, shown as Nenhum, is part of the list, so a no-origin choice is
			// offered alongside the two origin kinds.
			InicialValues = new System.Collections.Generic.List<TableAdapter>
			{
				new IndicadorOrigemCredito
				{
					ID = IndicadorOrigemCreditoEnum.None,
					Description = None
				},
				new IndicadorOrigemCredito
				{
					ID = IndicadorOrigemCreditoEnum.CreditoDecorrentedeOperacoesProprias,
					Description = CreditoDecorrentedeOperacoesProprias
				},
				new IndicadorOrigemCredito
				{
					ID = IndicadorOrigemCreditoEnum.CreditoTransferidoporPessoaJuridicaSucedida,
					Description = CreditoTransferidoporPessoaJuridicaSucedida
				}
			};
		}

		public struct Definition
		{
			public static readonly string TableName = "IndicadorOrigemCredito";
		}
	}
}
