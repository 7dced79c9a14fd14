/*
 * Builds ICMS calculation adjustments from the store's movements. The query helpers keep only
 * entry, non-cancelled movements of one kind, apply the operation filter and group the lines by
 * document fields. The public methods turn these groups, or the CIAP monthly closing, into
 * AjusteApuracaoMovimento records. Each record is saved through _todosOsAjustesApuracaoMovimento
 * and also added to apuracaoStore.AjusteDaApuracaoMov, so the store holds both saved and in-memory
 * copies.
 */
using System.Collections.Generic;
using System.Linq;

using GaldeZa.Dominio.AjusteApuracaoMov;
using GaldeZa.DI.Impostos;
using GaldeZa.Infra.AjusteApuracaoMov;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Ciap;
using GaldeZa.Dominio.Generico;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
    public partial class ServicoGeracaoAjusteApuracao
    {
		/// <summary>
		/// Groups lines that carry ICMS paid in advance by document and item. The key includes
		/// DocEntry and Utilizacao, so lines that differ only in one of these fall into separate
		/// groups.
		/// </summary>
		private IEnumerable<IGrouping<dynamic, Movimento>> ObterMovimentosConsideradosAjusteIcmsAntecipadosAgrupados
			(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado)
        {
			var movimentos = apuracaoStore.Movimentos
				.SomenteEntradas()
				.SomenteNaoCancelados()
				.SomenteComIcmsAnt()
				.AplicarFiltroApuracao(movimentoAjusteVinculado.OperacaoEnum)
				.GroupBy(c => new
				{
					c.Entidade,
					c.DocLanc,
					c.ObjType,
					c.DocEntry,
					c.Model,
					c.Serial,
					c.ChaveNfe,
					c.SeriesStr,
					c.SubStr,
					c.Item,
					c.SimplesNacional,
					c.Utilizacao
				});

			// A code of zero or less means no filter. Because Utilizacao is part of the key,
			// filtering groups here keeps the same lines as filtering before grouping would.
			if (movimentoAjusteVinculado.CodigoUtilizacao > 0)
            {
				movimentos = movimentos.Where(doc => doc.Key.Utilizacao == movimentoAjusteVinculado.CodigoUtilizacao);
			}

			return movimentos;
		}

		/// <summary>
		/// Uses the same filters but leaves DocEntry and Utilizacao out of the key and skips the
		/// utilization filter. Lines that match in every other key field merge into one group
		/// across entries.
		/// </summary>
		private IEnumerable<IGrouping<dynamic, Movimento>> ObterMovimentosConsideradosAjusteIcmsAntecipadosNaoVinculadosNf
			(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado)
		{
			return apuracaoStore.Movimentos
				.SomenteEntradas()
				.SomenteNaoCancelados()
				.SomenteComIcmsAnt()
				.AplicarFiltroApuracao(movimentoAjusteVinculado.OperacaoEnum)
				.GroupBy(c => new
				{
					c.Entidade,
					c.DocLanc,
					c.ObjType,
					c.Model,
					c.Serial,
					c.ChaveNfe,
					c.SeriesStr,
					c.SubStr,
					c.Item,
					c.SimplesNacional
				});
		}
		public void AdicionarAjustesCreditoSimplesNacional(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado, string codigoSefaz)
        {
			var movimentosSimplesNacional = ObterMovimentosConsideradosAjusteCreditosSimplesNacionalAgrupados(apuracaoStore, movimentoAjusteVinculado);
			var listaAjustes = new List<AjusteApuracaoMovimento>();
			foreach (var movimento in movimentosSimplesNacional)
			{
				var ajuste = new AjusteApuracaoMovimento();
				ajuste.Entidade = apuracaoStore.EntidadeId;
				ajuste.PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId;
				ajuste.Imposto = apuracaoStore.ImpostoId;
				ajuste.UF = apuracaoStore.Estabelecimento.UF;
				ajuste.OrigemMovimentoAjuste = true;
				ajuste.AjusteApuracao = movimentoAjusteVinculado.CodAjusteId.ToString();

				ajuste.ObjType = movimento.Key.ObjType;
				ajuste.DocEntry = movimento.Key.DocEntry;
				ajuste.DataDocumento = movimento.Key.DocLanc;
				ajuste.CodigoAjusteSefaz = codigoSefaz;
				ajuste.TipoImposto = 1;
				ajuste.Serie = movimento.Key.SeriesStr;
				ajuste.SubSerie = movimento.Key.SubStr;
				ajuste.NumeroDocumento = movimento.Key.Serial.ToString();
				// ChaveNfe is not part of this key, so it is read from the group's first line.
				// GroupBy never yields an empty group, so First cannot fail.
				ajuste.ChaveAcesso = movimento.First().ChaveNfe;
				ajuste.NumeroDeclaracao = movimentoAjusteVinculado.NumeroDeclaracao;
				ajuste.Complemento = movimentoAjusteVinculado.Complemento;
				// Base and rate come from the key, so each distinct base and rate pair in a
				// document gives its own adjustment. Valor sums the group's lines; lines of 10 and
				// 5 give 15.
				ajuste.BaseImposto = movimento.Key.BaseSimplesNacional;
				ajuste.AliqImposto = movimento.Key.AliqSimplesNacional;
				ajuste.Valor = movimento.Sum(c => c.ValorSimplesNacional);

				listaAjustes.Add(ajuste);
				// Each adjustment goes into the store at once, but the saves run as one batch
				// after the loop. With no groups, the batch gets an empty array.
				apuracaoStore.AjusteDaApuracaoMov.Add(ajuste);
			}
			_todosOsAjustesApuracaoMovimento.IncluirEmLote(listaAjustes.ToArray());
		}
		private IEnumerable<IGrouping<dynamic, Movimento>> ObterMovimentosConsideradosAjusteCreditosSimplesNacionalAgrupados
			(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado)
		{
			return apuracaoStore.Movimentos
				.SomenteEntradas()
				.SomenteNaoCancelados()
				.SomenteComSimplesNacional()
				.Where(x => movimentoAjusteVinculado.CodigoUtilizacao != 0 ? x.Utilizacao == movimentoAjusteVinculado.CodigoUtilizacao : true)
				.AplicarFiltroApuracao(movimentoAjusteVinculado.OperacaoEnum)
				.GroupBy(c => new
				{
					c.DocEntry,
					c.DocLanc,
					c.ObjType,
					c.Serial,
					c.SubStr,
					c.SeriesStr,
					c.Utilizacao,
					c.BaseSimplesNacional,
					c.AliqSimplesNacional
				}).ToList();
		}

		public void AdicionarAjustesCreditoCIAP(IApuracaoStore apuracaoStore, MovimentoAjusteVinculado movimentoAjusteVinculado, string codigoSefaz)
        {
			var ciapCreditoMensal = _ciapCreditService.ObterCiapEncerramentoPorEntidaeEPeriodoEComValorMaiorQueZero(apuracaoStore.EntidadeId, apuracaoStore.DataInicio, apuracaoStore.DataFinal);

			// No closing for the period means no CIAP adjustment is made.
			if (ciapCreditoMensal == null)
            {
				return;
            }
			var ajuste = new AjusteApuracaoMovimento();
			ajuste.Entidade = apuracaoStore.EntidadeId;
			ajuste.PeriodoApuracao = apuracaoStore.ApuracaoPeriodoId;
			ajuste.Imposto = apuracaoStore.ImpostoId;
			ajuste.UF = apuracaoStore.Estabelecimento.UF;
			ajuste.OrigemMovimentoAjuste = true;
			ajuste.AjusteApuracao = movimentoAjusteVinculado.CodAjusteId.ToString();
			ajuste.DataDocumento = ciapCreditoMensal.DataReffn;
			ajuste.CodigoAjusteSefaz = codigoSefaz;
			ajuste.TipoImposto = 1;
			ajuste.NumeroDeclaracao = movimentoAjusteVinculado.NumeroDeclaracao;
			ajuste.Complemento = movimentoAjusteVinculado.Complemento;
			// Appropriated credit plus other CIAP credits, e.g. 100 + 20 gives 120.
			ajuste.Valor = ciapCreditoMensal.TotalApropriado + ciapCreditoMensal.TotalOutrosCreditosCiap;
			ajuste.CodInfAdicional = movimentoAjusteVinculado.CodigoInfAdicional;
			// A single record, so it is saved alone rather than in a batch.
			_todosOsAjustesApuracaoMovimento.Incluir(ajuste);
			apuracaoStore.AjusteDaApuracaoMov.Add(ajuste);
		}

		private IEnumerable<Movimento> ObterMovimentosFundapES(IApuracaoStore apuracaoStore)
        {
			// Keeps every line with a positive FUNDAP value and applies no entry or cancellation
			// filter.
			return apuracaoStore.Movimentos.Where(x => x.ValorFUNDAP > 0);
        }

	}
}
