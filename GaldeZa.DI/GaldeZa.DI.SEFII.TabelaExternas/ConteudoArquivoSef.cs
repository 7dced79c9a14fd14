/*
 * Defines the fixed rows of the ConteudoArquivoSef domain table, each pairing a
 * ConteudoArquivoSefEnum member with a display description. The constructor passes the table name
 * to the base class and subscribes a handler to OnBeforeLoadValues, and that handler fills
 * InicialValues whenever the event is raised.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.SefII.TabelaExternas
{
	public class ConteudoArquivoSef : TableAdapterDomain<ConteudoArquivoSefEnum>
	{
		public struct Definition
		{
			public static readonly string TableName = "ConteudoArquivoSef";
		}

		public ConteudoArquivoSef() : base(Definition.TableName)
		{
			OnBeforeLoadValues += ConteudoArquivo_OnBeforeLoadValues;
		}

		private void ConteudoArquivo_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
		{
			// A fresh list replaces any earlier one, so raising the event more than once still
			// leaves exactly five rows instead of appending duplicates.
			InicialValues = new List<TableAdapter>();

			InicialValues.Add(new ConteudoArquivoSef
			{
				ID = ConteudoArquivoSefEnum.LancamentosOperacoesResultadosFiscais,
				Description = "Lançamentos de operações e resultados fiscais (LA-ICMS)"
			});

			InicialValues.Add(new ConteudoArquivoSef
			{
				ID = ConteudoArquivoSefEnum.ExtratoDocumentosFiscais,
				Description = "Extrato de documentos fiscais (eDoc)"
			});

			InicialValues.Add(new ConteudoArquivoSef
			{
				ID = ConteudoArquivoSefEnum.LivroDeRegistroDoInventario,
				Description = "Lançamento referente ao inventario (LA-RI)"
			});

			InicialValues.Add(new ConteudoArquivoSef
			{
				ID = ConteudoArquivoSefEnum.ResumosInformacoesConsolidadas,
				Description = "Resumos e informações consolidadas (LA-GIA-ICMS)"
			});

			InicialValues.Add(new ConteudoArquivoSef
			{
				ID = ConteudoArquivoSefEnum.ControlesFiscais,
				Description = "Controles Fiscais (LA-RIDF)"
			});
		}
	}
}
