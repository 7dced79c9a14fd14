#region Usings

using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.RessarcimentoICMSADRCST;

#endregion

namespace GaldeZa.DI.Sped.Extentions
{
	/// <summary>
	/// Extensao da classe RessarcimentoIcmsApuracao<see cref="RessarcimentoIcmsADRCSTApuracao" />
	/// </summary>
	public static class RessarcimentoADRCSTExtentions
	{
		/// <summary>
		/// Método de extensão da classe IEnumerable<RessarcimentoIcmsADRCSTApuracao>
		/// Fornece os RessarcimentoIcmsADRCSTApuracao que correspondem aos modelos passados por parâmetro.
		/// </summary>
		public static IEnumerable<RessarcimentoIcmsADRCSTApuracao> SomenteModelos(this IEnumerable<RessarcimentoIcmsADRCSTApuracao> documentosfiscais, params string[] modelos)
		{
			// Exact, case-sensitive match on Modelo; no models passed means no results. The filter
			// is deferred, so it runs only when the result is enumerated.
			return documentosfiscais.Where(c => modelos.Contains(c.Modelo));
		}

		/// <summary>
		/// Método de extensão da classe IEnumerable<RessarcimentoIcmsADRCSTApuracao>
		/// Fornece os RessarcimentoIcmsADRCSTApuracao que correspondem a operaçao de entrada.
		/// </summary>
		public static IEnumerable<RessarcimentoIcmsADRCSTApuracao> SomenteEntradas(this IEnumerable<RessarcimentoIcmsADRCSTApuracao> documentosfiscais)
		{
			// IndOper is stored as an int, so the enum is cast before comparing.
			return documentosfiscais.Where(c => c.IndOper == (int)IndOperacaoEnum.Entrada);
		}

		/// <summary>
		/// Método de extensão da classe IEnumerable<RessarcimentoIcmsADRCSTApuracao>
		/// Fornece os RessarcimentoIcmsADRCSTApuracao que correspondem a operaçao de saida.
		/// </summary>
		public static IEnumerable<RessarcimentoIcmsADRCSTApuracao> SomenteSaidas(this IEnumerable<RessarcimentoIcmsADRCSTApuracao> documentosfiscais)
		{
			// Entries whose IndOper is neither value are dropped by both this filter and
			// SomenteEntradas.
			return documentosfiscais.Where(c => c.IndOper == (int)IndOperacaoEnum.Saida);
		}
	}
}
