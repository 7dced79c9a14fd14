#region Usings

using System;
using System.Collections.Generic;
using GaldeZa.Tipos;

#endregion

namespace GaldeZa.DI.Sped.Extentions
{
	/// <summary>
	/// Metodos de extensão para executar operações em paralelo sobre coleções
	/// </summary>
	public static class CollectionExtentions
	{
		/// <summary>
		/// Executa a operação em paralelo
		/// </summary>
		public static IEnumerable<T> ProgressoParaleloSeForHana<T>(this IEnumerable<T> elementos, Action<T> action)
		{
			// Both overloads without a flag always pass true, so the "Forcado" variant currently
			// behaves the same as this one.
			return CollectionExtensions.ProgressoParalelo(elementos, action, true);
		}

		/// <summary>
		/// Executa a operação em paralelo de forma forçada
		/// </summary>
		public static IEnumerable<T> ProgressoParaleloSeForHanaForcado<T>(this IEnumerable<T> elementos, Action<T> action)
		{
			return CollectionExtensions.ProgressoParalelo(elementos, action, true);
		}

		/// <summary>
		/// Executa a operação em paralelo se progressoParalelo for true
		/// </summary>
		public static IEnumerable<T> ProgressoParaleloSeForHana<T>(this IEnumerable<T> elementos, Boolean progressoParalelo, Action<T> action)
		{
			// Forwards the caller's flag unchanged.
			return CollectionExtensions.ProgressoParalelo(elementos, action, progressoParalelo);
		}
	}
}
