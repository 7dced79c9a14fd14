#region Usings

using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.RessarcimentoICMSCat42;

#endregion

namespace GaldeZa.DI.Sped.Extentions
{
	/// <summary>
	/// Extensao da classe RessarcimentoIcmsApuracao<see cref="RessarcimentoIcmsCat42Apuracao" />
	/// </summary>
	public static class RessarcimentoCat42Extentions
	{
		/// <summary>
		/// Método de extensão da classe IEnumerable<RessarcimentoIcmsCat42Apuracao>
		/// Fornece os RessarcimentoIcmsCat42Apuracao que correspondem aos modelos passados por parâmetro.
		/// </summary>
		public static IEnumerable<RessarcimentoIcmsCat42Apuracao> SomenteModelos(this IEnumerable<RessarcimentoIcmsCat42Apuracao> documentosfiscais, params string[] modelos)
		{
			// Exact, case-sensitive match; an empty models list returns nothing.
			return documentosfiscais.Where(c => modelos.Contains(c.Modelo));
		}

		/// <summary>
		/// Método de extensão da classe IEnumerable<RessarcimentoIcmsCat42Apuracao>
		/// Fornece os RessarcimentoIcmsCat42Apuracao que correspondem a operaçao de entrada.
		/// </summary>
		public static IEnumerable<RessarcimentoIcmsCat42Apuracao> SomenteEntradas(this IEnumerable<RessarcimentoIcmsCat42Apuracao> documentosfiscais)
		{
			// IndOper is an int, so the enum is cast before comparing.
			return documentosfiscais.Where(c => c.IndOper == (int)IndOperacaoEnum.Entrada);
		}
	}
}
