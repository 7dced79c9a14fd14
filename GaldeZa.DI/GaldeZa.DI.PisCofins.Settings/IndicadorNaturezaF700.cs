/*
 * Supplies the two-entry lookup for IndicadorNaturezaF700Enum, pairing each enum value with its
 * display text; the OnBeforeLoadValues handler wired in the constructor assigns the list to
 * InicialValues.
 */
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
	public class IndicadorNaturezaF700 : TableAdapterDomain<IndicadorNaturezaF700Enum>
	{
		public const string DeducaoaturezaNaoCumulativa = "Dedução de Natureza Não Cumulativa";

		public const string DeducaoNaturezaCumulativa = "Dedução de Natureza Cumulativa";

		public IndicadorNaturezaF700() : base(Definition.TableName)
		{
			OnBeforeLoadValues += OnOnBeforeLoadValues;
		}

		private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
		{
			// Assigning a new list replaces any earlier InicialValues, so each raise of the event
			// yields the same two entries.
			InicialValues = new System.Collections.Generic.List<TableAdapter>
			{
				new IndicadorNaturezaF700
				{
					ID = IndicadorNaturezaF700Enum.DeducaoaturezaNaoCumulativa,
					Description = DeducaoaturezaNaoCumulativa
				},
				new IndicadorNaturezaF700
				{
					ID = IndicadorNaturezaF700Enum.DeducaoNaturezaCumulativa,
					Description = DeducaoNaturezaCumulativa
				}
			};
		}

		public struct Definition
		{
			public static readonly string TableName = "IndicadorNaturezaF700Enum";
		}
	}
}
