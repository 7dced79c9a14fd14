/*
 * Lookup domain for the declaration type, keyed by DesNovaLimaTipoDeclaracaoEnum. The constructor
 * names the table and hooks the before-load event, and the handler supplies the Normal and Teste
 * rows as the initial values.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DES.DesNovaLimaMg
{
	public class DesNovaLimaTipoDeclaracao : TableAdapterDomain<DesNovaLimaTipoDeclaracaoEnum>
	{
		public DesNovaLimaTipoDeclaracao() : base(Definition.TableName)
		{
			OnBeforeLoadValues += DesTipoDeclaracao_OnBeforeLoadValues;
		}

		private void DesTipoDeclaracao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
		{
			// The list is replaced on every event, so repeated loads keep exactly these two rows.
			InicialValues = new List<TableAdapter>
			{
				new DesNovaLimaTipoDeclaracao {ID = DesNovaLimaTipoDeclaracaoEnum.Normal, Description = "Normal"},
				new DesNovaLimaTipoDeclaracao {ID = DesNovaLimaTipoDeclaracaoEnum.Teste, Description = "Teste"}
			};
		}

		public struct Definition
		{
			public static readonly string TableName = "DesNovaLimaTipoDeclaracaoEnum";
		}
	}
}
