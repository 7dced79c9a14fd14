using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.Sped.Extentions
{
	/// <summary>
	/// Extensao da classe ExtensaoRetencaoPISCOFINS<see cref="ExtensaoRetencaoPISCOFINS" />
	/// </summary>
	public static class ExtensaoRetencaoPISCOFINS
	{
		/// <summary>
		/// Método de extensão da classe List
		/// Fornece registros apenas cujo CodigoNatureza pertence a Regime Não Cumulativo
		/// </summary>
		public static List<PisCofins1300> Registros1300NaoCumulativos(this List<PisCofins1300> registros)
		{
			// Compares NaturezaReceitaId with the regime enum value. Returns a new list and leaves
			// the source untouched; an empty input gives an empty list.
			return registros
			.Where(c => c.NaturezaReceitaId == (int)RegimesPisCofinsTipoEnum.NaoCumulativo).ToList();
		}

		/// <summary>
		/// Método de extensão da classe List
		/// Fornece registros apenas cujo CodigoNatureza pertence a Regime Cumulativo
		/// </summary>
		public static List<PisCofins1300> Registros1300Cumulativos(this List<PisCofins1300> registros)
		{
			// Same filter with the cumulative regime value; records of any other id are dropped by
			// both methods.
			return registros.Where(c => c.NaturezaReceitaId == (int)RegimesPisCofinsTipoEnum.Cumulativo).ToList();
		}

		/// <summary>
		/// Método de extensão da classe List
		/// Fornece registros apenas cujo CodigoNatureza pertence a Regime Não Cumulativo
		/// </summary>
		public static List<PisCofins1700> Registros1700NaoCumulativos(this List<PisCofins1700> registros)
		{
			// Same rule as the 1300 version.
			return registros.Where(c => c.NaturezaReceitaId == (int)RegimesPisCofinsTipoEnum.NaoCumulativo).ToList();
		}

		/// <summary>
		/// Método de extensão da classe List
		/// Fornece registros apenas cujo CodigoNatureza pertence a Regime Cumulativo
		/// </summary>
		public static List<PisCofins1700> Registros1700Cumulativos(this List<PisCofins1700> registros)
		{
			return registros.Where(c => c.NaturezaReceitaId == (int)RegimesPisCofinsTipoEnum.Cumulativo).ToList();
		}
	}
}
