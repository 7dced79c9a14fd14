/*
 * Supplies the fixed lookup of succession event kinds for the IndicadorNaturezaEventoSucessaoEnum
 * table, pairing each IndicadorNaturezaEventoSucessaoF800Enum value with a Portuguese display
 * text. The constructor only attaches a handler to OnBeforeLoadValues, and the five entries are
 * assigned to InicialValues when that event fires.
 */
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
	public class IndicadorNaturezaEventoSucessao : TableAdapterDomain<IndicadorNaturezaEventoSucessaoF800Enum>
	{
		public const string Incorporacao = "Incorporação";
		public const string Fusao = "Fusão";
		public const string CisaoTotal = "Cisão Total";
		public const string CisaoParcial = "Cisão Parcial";
		public const string Outros = "Outros";

		public IndicadorNaturezaEventoSucessao() : base(Definition.TableName)
		{
			OnBeforeLoadValues += OnOnBeforeLoadValues;
		}

		private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs e)
		{
			// Each entry is a new instance of this class holding one ID and the matching constant
			// as its Description; the new list replaces InicialValues on every call rather than
			// adding to it.
			InicialValues = new System.Collections.Generic.List<TableAdapter>
			{
				new IndicadorNaturezaEventoSucessao
				{
					ID = IndicadorNaturezaEventoSucessaoF800Enum.Incorporacao,
					Description = Incorporacao
				},
				new IndicadorNaturezaEventoSucessao
				{
					ID = IndicadorNaturezaEventoSucessaoF800Enum.Fusao,
					Description = Fusao
				},
				new IndicadorNaturezaEventoSucessao
				{
					ID = IndicadorNaturezaEventoSucessaoF800Enum.CisaoTotal,
					Description = CisaoTotal
				},
				new IndicadorNaturezaEventoSucessao
				{
					ID = IndicadorNaturezaEventoSucessaoF800Enum.CisaoParcial,
					Description = CisaoParcial
				},
				new IndicadorNaturezaEventoSucessao
				{
					ID = IndicadorNaturezaEventoSucessaoF800Enum.Outros,
					Description = Outros
				}
			};
		}

		public struct Definition
		{
			public static readonly string TableName = "IndicadorNaturezaEventoSucessaoEnum";
		}
	}
}
