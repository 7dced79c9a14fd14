/*
 * Plain data holder with a code, a name and a change date.
 */
using System;

namespace GaldeZa.DI.Sped.Models
{
	public class CentroCusto
	{
		public DateTime DataAlteracao { get; set; }
		public string Codigo { get; set; }
		public string Nome { get; set; }
	}
}
