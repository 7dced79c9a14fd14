/*
 * Maps each pipe-delimited line after the first header line onto these fields in declared order.
 */
using System;
using FileHelpers;

namespace GaldeZa.DI.SpedFiscal
{
	[DelimitedRecord("|")]
	[IgnoreFirst(1)]
	public class IndiceParticipacaoFiscalLayout
	{
		public String Codigo;
		public String Descricao;
		public DateTime Data;
		public string FinalDaLinha;
	}
}
