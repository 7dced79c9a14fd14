/*
 * Builds fiscal-entry observation records from movements and loads the operation natures that
 * movements use, as part of FiscalStore. The first method groups non-cancelled movements of D100
 * models by their observation text. It gives each distinct text a sequential six-digit code drawn
 * from the caller's shared counter, or one code per 255-character piece if the text is longer. It
 * then links every movement in the group to those codes. The second method loads the
 * establishment's natures, keeps only those referenced by movements, and removes duplicates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Linq = System.Linq.Expressions;
using System.Linq;
using NosLog = GaldeZa.Infra.LogSistema;
using GaldeZa.DI.Core;
using GaldeZa.Infra.DependencyInjection;
using GaldeZa.Tipos;
using GaldeZa.Infra;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal
{
	public partial class FiscalStore : IFiscalStore
	{
		/// <summary>
		/// The index is passed by ref so codes continue from the caller's counter, and the caller
		/// sees how many codes were used.
		/// </summary>
		private void AdicionarInformacoesLancamentoFiscalAPartirDoBlocoD(ref int index)
		{
			LogMemory("AdicionarInformacoesLancamentoFiscalAPartirDoBlocoD: Iniciando.");
			LogMemory($"AdicionarInformacoesLancamentoFiscalAPartirDoBlocoD: Analisando {Movimentos.Count} movimentos.");
			// Ordering the groups by text makes code assignment repeatable for the same set of
			// observations.
			var grupoObservacao = Movimentos
				.SomenteModelos(BlocoD.RegistroD100.ModelosRegistroD100)
				.SomenteNaoCancelados()
				.SomenteComObservacoesLancamentoFiscal()
				.GroupBy(m => m.ObservacaoLancamentoFiscal)
				.OrderBy(m => m.Key)
				.ToList();
			LogMemory($"AdicionarInformacoesLancamentoFiscalAPartirDoBlocoD: Agrupamento concluído. {grupoObservacao.Count} grupos encontrados.");

			foreach (var grupo in grupoObservacao)
			{
				//grupo.Key é a descrição
				if (grupo.Key.Length <= 255)
				{
					// For example, index 7 gives code "000007" and leaves index at 8.
					var codigo = index.ToString(CultureInfo.InvariantCulture).PadLeft(6, '0');
					var informacaoLancamentoFiscal = new InformacaoLancamentoFiscal
					{
						Codigo = codigo,
						EstabelecimentoId = EntidadeId,
						Texto = grupo.Key.TrimStart().TrimEnd()
					};
					InformacoesLancamentoFiscais.Add(informacaoLancamentoFiscal);

					++index;
					foreach (var movimento in grupo)
						movimento.CodObservacaoLancamentoFiscal = informacaoLancamentoFiscal.Codigo;
				}
				else
				{
					LogMemory($"AdicionarInformacoesLancamentoFiscalAPartirDoBlocoD: Observação longa encontrada (tamanho: {grupo.Key.Length}). Será dividida.");
					// Long texts record every piece's code, in order, on each movement's
					// CodigosObservacaoLancamentoFiscal list instead of the single code property.
					var partes = grupo.Key.SplitBySize(255);
					LogMemory($"AdicionarInformacoesLancamentoFiscalAPartirDoBlocoD: Observação dividida em {partes.Count()} partes.");
					foreach (var parte in partes)
					{
						var codigo = index.ToString(CultureInfo.InvariantCulture).PadLeft(6, '0');
						var informacaoLancamentoFiscal = new InformacaoLancamentoFiscal
						{
							Codigo = codigo,
							EstabelecimentoId = EntidadeId,
							Texto = parte.TrimStart().TrimEnd()
						};
						InformacoesLancamentoFiscais.Add(informacaoLancamentoFiscal);
						++index;
						foreach (var movimento in grupo)
							movimento.CodigosObservacaoLancamentoFiscal.Add(informacaoLancamentoFiscal.Codigo);
					}
				}
			}
			LogMemory($"AdicionarInformacoesLancamentoFiscalAPartirDoBlocoD: Processamento de {grupoObservacao.Count} grupos concluído.");
		}

		private void LoadNaturezas()
		{
			LogMemory("Inicio do Carregamento das Naturezas");

			if (NaturezasOperacoes == null)
				NaturezasOperacoes = new List<Natureza>();

			var natureza = new List<Natureza>();

			// This early return leaves NaturezasOperacoes as it was, or as an empty list if it was
			// null.
			if (BlocoB && Estabelecimento.EmpresaNaoContribuinteICMS)
				return;

			var naturezas = _naturezaRepository.GetAll(Estabelecimento.Codigo);
			if (naturezas != null)
				natureza.AddRange(naturezas);

			var movimentoAgrupadUtilizacao = Movimentos.SomenteSemModelos(ModelosFiscaisSemNaturezaOperacao).SomenteReferenteC170(this).AsParallel().ToList();

			//remove as naturezas não utilizadas
			natureza.RemoveAll(c => !movimentoAgrupadUtilizacao.Any(m => m.Utilizacao == c.Codigo && m.Entidade == c.EstabecimentoId));
			// The reassignment runs after filtering because the filter matches on each nature's
			// own establishment.
			if (Estabelecimento.EscrituracaoMatriz)
				natureza.ForEach(c => c.EstabecimentoId = Estabelecimento.MatrizConsolidadora);

			// Grouping by establishment, code and description merges the duplicates created by the
			// matrix reassignment.
			NaturezasOperacoes = natureza.GroupBy(c => new { c.EstabecimentoId, c.Codigo, c.Descricao }).Select(c => new Natureza
			{
				Codigo = c.Key.Codigo,
				Descricao = c.Key.Descricao,
				EstabecimentoId = c.Key.EstabecimentoId
			});
			LogMemory("Fim do Carregamento das Naturezas");
		}
	}
}
