/*
 * Domain table of production codes whose seed rows are supplied when values load. The constructor
 * subscribes to the load event, and the handler sets InicialValues to three rows, each pairing a
 * CodProducaoEnum member with its description.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal.SpedFiscal1390
{
	public class CodProducao : TableAdapterDomain<CodProducaoEnum>
	{
		#region Structs de propriedades

		public struct Definition
		{
			public static readonly string TableName = "CodProducao";
		}

		#endregion Structs de propriedades

		public CodProducao() : base(Definition.TableName)
		{
			OnBeforeLoadValues += CodProducao_OnBeforeLoadValues;
		}

		private void CodProducao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
		{
			// The list is rebuilt each time the event is raised, and it replaces whatever
			// InicialValues held before.
			InicialValues = new List<TableAdapter>
			{
				new CodProducao()
				{
					ID = CodProducaoEnum.AlcoolEtilicoHidratadoCarburante,
					Description = "Álcool Etílico Hidratado Carburante"
				},
				new CodProducao()
				{
					ID = CodProducaoEnum.AlcoolEtilicoAnidroCarburante,
					Description = "Álcool Etílico Anidro Carburante"
				},
				new CodProducao()
				{
					ID = CodProducaoEnum.Acucar,
					Description = "Açucar"
				},
			};
		}
	}
}
