/*
 * Supplies the single layout version row of the LayoutVersaoSef domain table, using the same
 * OnBeforeLoadValues pattern as ConteudoArquivoSef.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.SefII.TabelaExternas
{
	public class LayoutVersaoSef : TableAdapterDomain<LayoutVersaoSefEnum>
	{
		public struct Definition
		{
			public static readonly string TableName = "LayoutVersaoSef";
		}

		public LayoutVersaoSef() : base(Definition.TableName)
		{
			OnBeforeLoadValues += LayoutVersaoSef_OnBeforeLoadValues;
		}

		private void LayoutVersaoSef_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
		{
			// Replaced on each event, so the list holds just the one Versao2000 row.
			InicialValues = new List<TableAdapter>();

			InicialValues.Add(new LayoutVersaoSef
			{
				ID = LayoutVersaoSefEnum.Versao2000,
				Description = "Versão 2.0.0.0"
			});
		}
	}
}
