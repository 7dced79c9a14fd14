/*
 * Lookup domain for the supported declaration layout versions, keyed by DesNovaLimaDesVersaoEnum.
 * The constructor names the table and hooks the before-load event, and the handler supplies two id
 * and description rows as the initial values.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DES.DesNovaLimaMg
{
	public class DesNovaLimaDesVersao : TableAdapterDomain<DesNovaLimaDesVersaoEnum>
	{
		public DesNovaLimaDesVersao() : base(Definition.TableName)
		{
			OnBeforeLoadValues += DesNovaLimaDesVersao_OnBeforeLoadValues;
		}

		private void DesNovaLimaDesVersao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
		{
			// A new list is assigned on each event rather than appended to, so raising the event
			// again does not duplicate rows.
			InicialValues = new List<TableAdapter>
			{
				new DesNovaLimaDesVersao {ID = DesNovaLimaDesVersaoEnum.AbacoV100, Description = "Abaco Versão 1.0"},
				new DesNovaLimaDesVersao {ID = DesNovaLimaDesVersaoEnum.IssDigitalV102, Description = "ISS DIGITAL - Versão 1.02"}
			};
		}

		public struct Definition
		{
			public static readonly string TableName = "DesNovaLimaDesVersaoEnum";
		}
	}
}
