#region Usings

using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Impostos;

#endregion

namespace GaldeZa.DI.Sped.Extentions
{
	/// <summary>
	/// Extensao da classe MovimentoAjusteVinculado<see cref="MovimentoAjusteVinculado" />
	/// </summary>
	public static class MovimentoAjusteVinculadoExtentions
	{
		/// <summary>
		/// Método de extensão da classe IEnumerable<MovimentoAjusteVinculado>
		/// Fornece os ajustes de apurações cuja operação seja sem operação ou operação interna
		/// </summary>
		public static IEnumerable<MovimentoAjusteVinculado> SemOperacaoOuOperacaoInterna(this IEnumerable<MovimentoAjusteVinculado> movAjuste)
		{
			// Any one condition is enough. A NaoDefinido entry appears in both the internal and
			// the interstate results, and a matching CFOP first digit admits an entry whatever its
			// OperacaoEnum says.
			return movAjuste.Where(c => c.OperacaoEnum == IndTipoApuracaoEnum.NaoDefinido || c.OperacaoEnum == IndTipoApuracaoEnum.OperacaoInterna || c.PossuiCFOPDeOperacaoInterna());
		}

		/// <summary>
		/// Método de extensão da classe IEnumerable<MovimentoAjusteVinculado>
		/// Fornece os ajustes de apurações cuja operação seja sem operação ou operação interestadual
		/// </summary>
		public static IEnumerable<MovimentoAjusteVinculado> SemOperacaoOuOperacaoInterestadual(this IEnumerable<MovimentoAjusteVinculado> movAjuste)
		{
			return movAjuste.Where(c => c.OperacaoEnum == IndTipoApuracaoEnum.NaoDefinido || c.OperacaoEnum == IndTipoApuracaoEnum.Interestadual || c.PossuiCFOPDeOperacaoInterestadual());
		}

		/// <summary>
		/// Retorna se a CFOP da apuração é CFOP de operação interna.
		/// </summary>
		private static bool PossuiCFOPDeOperacaoInterna(this MovimentoAjusteVinculado movimento)
		{
			// A null or empty CFOP never matches, so such entries pass only through OperacaoEnum.
			if (string.IsNullOrEmpty(movimento.CFOP) || movimento.CFOP.Length == 0) return false;

			// Only the first character counts: the entry and exit digits for the operation are
			// each compared with it.
			var primeiroDigito = movimento.CFOP.First();

			return primeiroDigito == CFOPsOperacaoInternaOperacaoInterestadual.Entradas.OperacaoInterna || primeiroDigito == CFOPsOperacaoInternaOperacaoInterestadual.Saidas.OperacaoInterna;
		}

		/// <summary>
		/// Retorna se a CFOP da apuração é CFOP de operação interestadual.
		/// </summary>
		private static bool PossuiCFOPDeOperacaoInterestadual(this MovimentoAjusteVinculado movimento)
		{
			// Same empty-CFOP rule as the internal check.
			if (string.IsNullOrEmpty(movimento.CFOP) || movimento.CFOP.Length == 0) return false;

			var primeiroDigito = movimento.CFOP.First();

			return primeiroDigito == CFOPsOperacaoInternaOperacaoInterestadual.Entradas.OperacaoInterestadual || primeiroDigito == CFOPsOperacaoInternaOperacaoInterestadual.Saidas.OperacaoInterestadual;
		}
	}
}
