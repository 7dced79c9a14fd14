/*
 * Supplies the lookup of deduction natures: five NaturezaRetencaoF700Enum values, each paired with
 * a Portuguese display text. The constructor attaches a handler to OnBeforeLoadValues, and that
 * handler assigns the five entries to InicialValues, so nothing is loaded before the event fires.
 */
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
	public class NaturezaRetencaoF700 : TableAdapterDomain<NaturezaRetencaoF700Enum>
	{
		/// <summary>
		/// These literals become the entries' Descriptions, so their exact characters, including
		/// the mix of hyphens and dashes, are what the lookup holds.
		/// </summary>
		public const string CreditosPresumidosMedicamentos = "Créditos Presumidos - Medicamentos";
		public const string CreditosAdmitidosRegimeCumulativo = "Créditos Admitidos no Regime Cumulativo – Bebidas Frias";
		public const string ContribuicaoPagaSubstitutoTributario = "Contribuição Paga pelo Substituto Tributário - ZFM";
		public const string SubstituicaoTributariaNaoOcorrenciaFato = "Substituição Tributária – Não Ocorrência do Fato Gerador Presumido";
		public const string OutrasDeducoes = "Outras Deduções";

		public NaturezaRetencaoF700() : base(Definition.TableName)
		{
			OnBeforeLoadValues += OnOnBeforeLoadValues;
		}

		private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs e)
		{
			// The entries follow the order in which the constants are declared, and each ID and
			// Description pair is matched by hand; nothing checks that a text belongs to its enum
			// value.
			InicialValues = new System.Collections.Generic.List<TableAdapter>
			{
				new NaturezaRetencaoF700
				{
					ID = NaturezaRetencaoF700Enum.CreditosPresumidosMedicamentos,
					Description = CreditosPresumidosMedicamentos
				},
				new NaturezaRetencaoF700
				{
					ID = NaturezaRetencaoF700Enum.CreditosAdmitidosRegimeCumulativo,
					Description = CreditosAdmitidosRegimeCumulativo
				},
				new NaturezaRetencaoF700
				{
					ID = NaturezaRetencaoF700Enum.ContribuicaoPagaSubstitutoTributario,
					Description = ContribuicaoPagaSubstitutoTributario
				},
				new NaturezaRetencaoF700
				{
					ID = NaturezaRetencaoF700Enum.SubstituicaoTributariaNaoOcorrenciaFato,
					Description = SubstituicaoTributariaNaoOcorrenciaFato
				},
				new NaturezaRetencaoF700
				{
					ID = NaturezaRetencaoF700Enum.OutrasDeducoes,
					Description = OutrasDeducoes
				}
			};
		}

		public struct Definition
		{
			public static readonly string TableName = "NaturezaRetencaoF700Enum";
		}
	}
}
