/*
 * Collects the inputs for the PIS/COFINS adjustment records. It takes the manually created M630
 * entries from the first M600 record. For each M215/M615 and M220/M620 adjustment configuration,
 * it fetches SAP document lines and copies each one into a movement tagged with that
 * configuration's Id. The loaders append to shared store lists and do not clear them first, so
 * calling a loader twice adds the same entries again. The M215/M615 query reads Estabelecimentos,
 * DataInicio, DataFinal and Entidade, so these must be set before loading.
 */
namespace GaldeZa.DI.EFDContribuicoes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.SPEDContribuicoes;
    using GaldeZa.DI.Entidades;
    using GaldeZa.DI.PisCofins.ExportacaoDados;
    using GaldeZa.DI.PisCofins.Management;
    using GaldeZa.DI.PisCofins.Settings;
    using GaldeZa.DI.PisCofins.Settings.ConfiguracoesAjustesContribuicaoPISCOFINS;
    using GaldeZa.DI.Sped.Models;
    using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
    using TaxOne.Tipos;

    public partial class ContribStore : IContribStore
    {
		private void DefinirRegistrosM630CriadosManualmente()
		{
			// Only the first M600 record is examined; when there is none, nothing is added.
			var pisCofinsM600 = M600Records.FirstOrDefault();
			if (pisCofinsM600 is null)
			{
				return;
			}
			foreach (var pisCofinsM610 in pisCofinsM600.M610List)
			{
				// Only M630 entries whose GeradoAutomatico is false are kept. Entries from every
				// M610 under that M600 are appended in M610 order.
				var queryable = pisCofinsM610.M630List.Where(c => !c.GeradoAutomatico).ToList();
				AjustesRegistroM630CriadosManualmente.AddRange(queryable);
			}
		}

		private void CarregarMovimentosRegistroM215_M615()
		{
			foreach (var item in _configuracaoAjusteContribuicaoPISCOFINSServico.ObterConfiguracoesM215M615(EntidadeId, true))
			{
				// Each line returned for this configuration becomes one movement below.
				var list = ObterMovimentosPorConfiguracaoM215_M615(item);

				List<MovimentoDevolucaoRegistroAjusteContribuicoes> list2 = new List<MovimentoDevolucaoRegistroAjusteContribuicoes>();

				foreach (var linha in list)
				{
					// The field-by-field copy carries ConfiguracaoId = item.Id, which ties each
					// movement back to the configuration whose query produced it.
					MovimentoDevolucaoRegistroAjusteContribuicoes movimento = new MovimentoDevolucaoRegistroAjusteContribuicoes
					{
						DocEntry = linha.DocEntry,
						DocNum = linha.DocEntry,
						ObjType = linha.ObjType,
						DocDate = linha.DocDate,
						DocDueDate = linha.DocDueDate,
						DocTime = linha.DocTime,
						Model = linha.Model,
						SeriesStr = linha.SeriesStr,
						Serial = linha.Serial,
						CardCode = linha.CardCode,
						CardName = linha.CardName,
						BplId = linha.BplId,
						DocTotal = linha.DocTotal,
						DiscSum = linha.DiscSum,
						DiscPrcnt = linha.DiscPrcnt,
						TaxDate = linha.TaxDate,
						SeqCode = linha.SeqCode,
						SubStr = linha.SubStr,
						CANCELED = linha.CANCELED,
						DocStatus = linha.DocStatus,
						Comments = linha.Comments,
						SlpCode = linha.SlpCode,
						PayToCode = linha.PayToCode,
						ItemCode = linha.ItemCode,
						Dscription = linha.Dscription,
						Quantity = linha.Quantity,
						Price = linha.Price,
						LineTotal = linha.LineTotal,
						WhsCode = linha.WhsCode,
						Usage = linha.Usage,
						CFOPCode = linha.CFOPCode,
						CSTfPIS = linha.CSTfPIS,
						CSTfCOFINS = linha.CSTfCOFINS,
						AcctCode = linha.AcctCode,
						ValorImposto = linha.ValorImposto,
						AliqImposto = linha.AliqImposto,
						TipoImposto = linha.TipoImposto,
						BaseSum = linha.BaseSum,
						ConfiguracaoId = item.Id
					};
					list2.Add(movimento);
				}
				// Movements for each configuration are appended in configuration order after those
				// already in the list.
				MovimentosRegistrosM215_M615.AddRange(list2);
			}
		}

		private List<LinhaCabecalhoDocumentoSAP> ObterMovimentosPorConfiguracaoM215_M615(
			ConfiguracaoAjusteContribuicaoM215M615PISCOFINS configuracao)
		{
			// Establishments with a BusinessPlaceId of 0 are left out of the branch filter; if
			// none remain, an empty array is passed.
			var bplIds = Estabelecimentos
				.Where(c => c.BusinessPlaceId != 0)
				.Select(c => c.BusinessPlaceId)
				.ToArray();

			// Optional filters collapse to empty arrays instead of one-element arrays. For
			// example, an empty CST gives CSTS = {} and a CST of "50" gives {"50"}. Likewise,
			// Utilizacao 0 gives {} and Utilizacao 5 gives {"5"}. ModelosFiscais always holds
			// exactly one element, configuracao.Modelo.
			var parametrosDocumentoSapContrib = new ParametrosDocumentoSapContrib
			{
				CFOPS = configuracao.CFOPs,
				CSTS = string.IsNullOrEmpty(configuracao.CST) ? Array.Empty<string>() : new string[] { configuracao.CST },
				Utilizacoes = (configuracao.Utilizacao != 0)
					? new string[] { configuracao.Utilizacao.ToString() }
					: Array.Empty<string>(),
				ModelosFiscais = new string[] { configuracao.Modelo },
				BPLId = bplIds.Any() ? bplIds : Array.Empty<int>(),
				DBTaxOne = DBTaxOne.Instance.DataBaseName,
				DataInicial = DataInicio,
				DataFinal = DataFinal,
				EntidadeID = Entidade.ID,
				ObjType = configuracao.TipoDocumento,
				ConsiderarCancelamentoForaPeriodo = configuracao.ConsiderarDocumentoDeCancelamento,
			};

			// The filter built above goes to the injected document source, whose result is
			// returned unchanged.
			return _todasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS.ObterDocumentosParaRegistroDeAjustesDoContribuicoes(parametrosDocumentoSapContrib);
		}

		private void CarregarMovimentosDevolucaoRegistrosM220_M620()
		{
			// Id is part of the grouping key, so configurations with different Ids never share a
			// group. Each group's Key.Id becomes the ConfiguracaoId of its movements.
			foreach (var configuracoes in _configuracaoAjusteContribuicaoPISCOFINSServico.ObterConfiguracoesM220M620(EntidadeId)
				.GroupBy(c => new
				{
					c.CodigoAjuste,
					c.TipoAjuste,
					c.CST,
					c.CSTAjuste,
					c.AliqCOFINS,
					c.CFOP,
					c.Utilizacao,
					c.Modelo,
					c.TipoDocumento,
					c.Id
				})
				.ToList())
			{
				// The whole group is passed as the configuration argument, not a single
				// configuration.
				var list = ObterMovimentosPorConfiguracaoM220_M620(configuracoes);

				List<MovimentoDevolucaoRegistroAjusteContribuicoes> list2 = new List<MovimentoDevolucaoRegistroAjusteContribuicoes>();

				foreach (var linha in list)
				{
					MovimentoDevolucaoRegistroAjusteContribuicoes movimento = new MovimentoDevolucaoRegistroAjusteContribuicoes
					{
						DocEntry = linha.DocEntry,
						DocNum = linha.DocEntry,
						ObjType = linha.ObjType,
						DocDate = linha.DocDate,
						DocDueDate = linha.DocDueDate,
						DocTime = linha.DocTime,
						Model = linha.Model,
						SeriesStr = linha.SeriesStr,
						Serial = linha.Serial,
						CardCode = linha.CardCode,
						CardName = linha.CardName,
						BplId = linha.BplId,
						DocTotal = linha.DocTotal,
						DiscSum = linha.DiscSum,
						DiscPrcnt = linha.DiscPrcnt,
						TaxDate = linha.TaxDate,
						SeqCode = linha.SeqCode,
						SubStr = linha.SubStr,
						CANCELED = linha.CANCELED,
						DocStatus = linha.DocStatus,
						Comments = linha.Comments,
						SlpCode = linha.SlpCode,
						PayToCode = linha.PayToCode,
						ItemCode = linha.ItemCode,
						Dscription = linha.Dscription,
						Quantity = linha.Quantity,
						Price = linha.Price,
						LineTotal = linha.LineTotal,
						WhsCode = linha.WhsCode,
						Usage = linha.Usage,
						CFOPCode = linha.CFOPCode,
						CSTfPIS = linha.CSTfPIS,
						CSTfCOFINS = linha.CSTfCOFINS,
						AcctCode = linha.AcctCode,
						ValorImposto = linha.ValorImposto,
						AliqImposto = linha.AliqImposto,
						TipoImposto = linha.TipoImposto,
						BaseSum = linha.BaseSum,
						ConfiguracaoId = configuracoes.Key.Id
					};
					list2.Add(movimento);
				}
				// These movements accumulate in a separate list from the M215/M615 movements, one
				// batch per group.
				MovimentosDevolucaoRegistrosM220_M620.AddRange(list2);
			}
		}
	}
}
