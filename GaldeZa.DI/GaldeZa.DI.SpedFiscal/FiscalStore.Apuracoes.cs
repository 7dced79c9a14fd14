/*
 * Loads, for the current entity and the DataInicio–DataFinal period, the tax assessment summaries
 * with their details, plus units of measure, cost centers, accounts and import declarations, into
 * shared FiscalStore properties. Each Get* method asks the summary repository for one tax type
 * and, for list results, uses the highest PeriodoApuracao to fetch detail and additional-info
 * rows. The Load* methods filter or group data loaded elsewhere (Movimentos, CiapBens,
 * ItemsDoBlocoK, Declaracoes). GetApuracaoICMST reads Impostos and AjusteDaApuracaoMov, and
 * LoadCentroCusto and LoadPlanoContas read CiapBens, so those must be filled first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Apuracao.InormacoesAdicionais;
using GaldeZa.DI.Ciap;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Prefeitura;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Dominio.Sbo.Documentos;
using static GaldeZa.DI.Sped.Constantes.ConstantesSped.Ecd;
using static GaldeZa.DI.Sped.Constantes.ConstantesSped.Efd;
using static GaldeZa.DI.DBTaxOne;
using GaldeZa.DI.ApuracaoAjustes;
using TaxOne.Tipos;
namespace GaldeZa.DI.SpedFiscal
{
	public partial class FiscalStore : IFiscalStore
	{
		/// <summary>
		/// Both filters run in the query: only movements of the current entity whose DataVigencia
		/// is on or before DataInicio.
		/// </summary>
		private List<MovimentoAjusteVinculado> ObterMovimentosAjustesVinculados()
		{
			MovimentoAjusteVinculado movimentoAjusteE = DBTaxOne.CreateObject<MovimentoAjusteVinculado>();
			TableQuery queryMovimentoAjusteE = new TableQuery(movimentoAjusteE, false);
			queryMovimentoAjusteE.Where.Add(new QueryParam(movimentoAjusteE.Collumns[MovimentoAjusteVinculado.FieldsName.EntidadeId], Obberel.DI.eCondition.eEqual, Entidade.ID));
			queryMovimentoAjusteE.Where.Add(new QueryParam(movimentoAjusteE.Collumns[MovimentoAjusteVinculado.FieldsName.DataVigencia], Obberel.DI.eCondition.eLesserEqual, DataInicio));
			return movimentoAjusteE.FillCollection(queryMovimentoAjusteE).ToList();
		}

		private void GetSubApuracao()
		{
			// A null from the repository becomes an empty list, so the Count check below cannot
			// fail; with no summaries, the detail and additional-info lists keep their earlier
			// values.
			ResumoApuracaoSubApuracao = GetResumoByTaxList(8) ?? new List<ApuracaoPeriodoResumo>();
			if (ResumoApuracaoSubApuracao.Count == 0)
				return;

			// With several summaries in the period, only the largest period id is used, e.g. ids
			// 12 and 15 load details for 15 only.
			var periodoApuracaoId = ResumoApuracaoSubApuracao.Max(c => c.PeriodoApuracao);
			ResumoApuracaoSubApuracaoDetalhe = GetAll<ApuracaoPeriodoDetalhe>(new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId, periodoApuracaoId));
			ResumoApuracaoSubIcmsInfAdicional = GetAll<ApuracaoPeriodoInfAdicional>(new KeyValuePair<string, object>(ApuracaoPeriodoInfAdicional.FieldsName.PeriodoId, periodoApuracaoId));
		}

		private void GetApuracaoFCP()
		{
			ResumoApuracaoFcp = GetResumoByTaxList(9);
			// The detail list is reset before the empty check, so with no FCP summaries callers
			// get an empty list rather than an earlier one.
			ResumoApuracaoFcpDetalhe = new List<ApuracaoPeriodoDetalhe>();
			if (ResumoApuracaoFcp.Count == 0)
				return;

			var periodoApuracaoId = ResumoApuracaoFcp.Max(c => c.PeriodoApuracao);
			ResumoApuracaoFcpDetalhe = GetAll<ApuracaoPeriodoDetalhe>(new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId, periodoApuracaoId)) ?? new List<ApuracaoPeriodoDetalhe>();
		}

		private void GetApuracaoDIFAL()
		{
			// With no DIFAL summaries, ResumoApuracaoDifalDetalhe is left as it was.
			ResumoApuracaoDifal = GetResumoByTaxList(7);
			if (ResumoApuracaoDifal.Count == 0)
				return;

			var periodoApuracaoId = ResumoApuracaoDifal.Max(c => c.PeriodoApuracao);
			ResumoApuracaoDifalDetalhe = GetAll<ApuracaoPeriodoDetalhe>(new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId, periodoApuracaoId));
			if (ResumoApuracaoDifalDetalhe == null)
				ResumoApuracaoDifalDetalhe = new List<ApuracaoPeriodoDetalhe>();
		}

		private void GetApuracaoICMST()
		{
			ResumoApuracaoIcmsSt = GetResumoByTaxList(3);
			if (ResumoApuracaoIcmsSt.Count == 0)
				return;

			var periodoApuracaoId = ResumoApuracaoIcmsSt.Max(c => c.PeriodoApuracao);
			ResumoApuracaoIcmsStDetalhe = GetAll<ApuracaoPeriodoDetalhe>(new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId, periodoApuracaoId));
			if (ResumoApuracaoIcmsStDetalhe == null)
				ResumoApuracaoIcmsStDetalhe = new List<ApuracaoPeriodoDetalhe>();

			// Closed ICMS-ST periods are appended to ApuracaoPeriodos before the ST period tables
			// are read.
			LoadApuracaoPeriodoSt();
			ApuracaoPeriodoSts = GetAll<ApuracaoPeriodoSt>();
			ApuracaoPeriodoStUfs = GetAll<ApuracaoPeriodoStUf>();

			// All linked adjustments are loaded unfiltered; the entity, tax, category and date
			// filters are applied in memory below.
			var todosOsAjustes = GetAll<MovimentoAjusteVinculado>();
			// The tax id comes from the first summary only.
			var impostoId = ResumoApuracaoIcmsSt.First().Imposto;
			var icmsstImposto = Impostos.LastOrDefault(i => i.ID == impostoId);

			if (icmsstImposto != null)
			{
				var recolhimentos = GetAll<ImpostoRecolhimento>(new KeyValuePair<string, object>(ImpostoRecolhimento.FieldsName.ImpostoId, impostoId));
				icmsstImposto.ImpostoRecolhimentos.AddRange(recolhimentos);
				// Removing and re-adding moves the tax, now holding its collection records, to the
				// end of Impostos, where LastOrDefault lookups will find it.
				Impostos.Remove(icmsstImposto);
				Impostos.Add(icmsstImposto);
			}

			// Only the first adjustment for the special-regime ICMS-ST category in force by
			// DataInicio is used.
			var icmsStREfAjuste = todosOsAjustes.FirstOrDefault(c => c.EntidadeId == Entidade.ID && c.ImpostoId == impostoId && c.CatImposto == TipoImpostoEnum.ICMSSTRegimeEspecial.To<int>() && c.DataVigencia <= DataInicio);
			if (icmsStREfAjuste != null)
			{
				MovimentoAjusteICMSSTRegimeEspecial = icmsStREfAjuste;
				// Matching is by text: AjusteApuracao must equal CodAjusteId converted to a
				// string.
				AJustesRegimeEspecialICMSST = AjusteDaApuracaoMov.Where(c => c.AjusteApuracao == icmsStREfAjuste.CodAjusteId.ToString()).ToList();
			}
		}

		private void GetApuracaoIPI()
		{
			// IPI and ICMS read a single summary, and its PeriodoApuracao keys the detail queries
			// directly.
			ResumoApuracaoIpi = GetResumoApuracaoByTax(2);
			ResumoApuracaoIpiDetalhe = GetAll<ApuracaoPeriodoDetalhe>(new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId, ResumoApuracaoIpi.PeriodoApuracao));
			AjusteApuracaoSfdipis = GetAll<AjusteApuracaoSFDIPI>();
		}

		private void GetApuracaoICMS()
		{
			ResumoApuracaoIcms = GetResumoApuracaoByTax(1);
			ResumoApuracaoIcmsDetalhe = GetAll<ApuracaoPeriodoDetalhe>(new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId, ResumoApuracaoIcms.PeriodoApuracao));
			ResumoApuracaoIcmsInfAdicional = GetAll<ApuracaoPeriodoInfAdicional>(new KeyValuePair<string, object>(ApuracaoPeriodoInfAdicional.FieldsName.PeriodoId, ResumoApuracaoIcms.PeriodoApuracao));
		}

		private List<ApuracaoPeriodoResumo> GetResumoByTaxList(int tipoImposto)
		{
			// The establishment is looked up again on every call.
			var estabelecimentoRepositorio = new EstabelecimentoRepositorio();
			var estabelecimento = estabelecimentoRepositorio.GetByKey(EntidadeId);
			return _apuracaoResumoRepository.GetApuracaoPeriodoResumosByTaxList(estabelecimento, tipoImposto, DataInicio, DataFinal);
		}

		private void LoadApuracaoPeriodoSt()
		{
			if (ApuracaoPeriodos == null)
				ApuracaoPeriodos = new List<ApuracaoPeriodo>();

			// SingleOrDefault throws if Impostos holds more than one ICMSST tax; with none, no
			// periods are added.
			var imposto = Impostos.SingleOrDefault(v => v.Tipo == (int)TipoImpostoEnum.ICMSST);
			if (imposto == null)
				return;

			// Only periods with status Fechado within DataInicio–DataFinal are fetched.
			var periodosEspeciaisST = DBTaxOne.CreateObject<ApuracaoPeriodo>()
				.GetByEntity(EntidadeId, imposto.ID, StatusPeriodoEnum.Fechado, DataInicio, DataFinal);

			// Periods are appended, so repeated calls accumulate entries.
			if (periodosEspeciaisST != null)
				ApuracaoPeriodos.AddRange(periodosEspeciaisST);
		}

		private ApuracaoPeriodoResumo GetResumoApuracaoByTax(int tipoImposto)
		{
			var estabelecimentoRepositorio = new EstabelecimentoRepositorio();
			var estabelecimento = estabelecimentoRepositorio.GetByKey(EntidadeId);
			return _apuracaoResumoRepository.GetResumoApuracaoByTax(estabelecimento, tipoImposto, DataInicio, DataFinal);
		}

		private void LoadUnidades()
		{
			LogMemory($"Início do Carregamento das Unidades");
			if (Unidades == null)
				Unidades = new List<Unidade>();

			var novasUnidades = new List<GaldeZa.DI.Sped.Unidade>();

			// For Bloco B with a company that is not an ICMS contributor, no units are added at
			// all.
			if (BlocoB && Estabelecimento.EmpresaNaoContribuinteICMS)
				return;

			// Units from C170-related movements; a name of "UNIDADE" becomes "UNIDADE <code>",
			// e.g. code KG gives "UNIDADE KG".
			novasUnidades.AddRange
			(Movimentos
				.SomenteReferenteC170(this)
				.GroupBy(c => new { c.UnitMsr, c.NameUntMsr, c.Entidade })
				.Select(c => new GaldeZa.DI.Sped.Unidade { EstabelecimentoId = c.Key.Entidade, Codigo = c.Key.UnitMsr, Descricao = c.Key.NameUntMsr.Equals("UNIDADE") ? $"UNIDADE {c.Key.UnitMsr}" : c.Key.NameUntMsr })
				.ToList()
			);

			var ressarcimentosC180C181 = new List<Ressarcimento>();
			
			// Refund units are added only when the C180/C185 records are enabled.
			if (RegistroC180C185)
			{
				ressarcimentosC180C181 = RessarcimentosRestituicaoICMSSTSaidas.ToList();
				novasUnidades.AddRange(
					ressarcimentosC180C181.GroupBy(c => new
					{
						c.Unidade
					})
					.Select(c => new GaldeZa.DI.Sped.Unidade
					{
						EstabelecimentoId = EntidadeId,
						Codigo = c.Key.Unidade,
						Descricao = $"UNIDADE {c.Key.Unidade}"
					})
					.Distinct()
					.ToList());
			}
			novasUnidades.AddRange(
				 ItemsDoBlocoK.GroupBy(c => new { c.Unidade, c.EstabelecimentoId })
				.Select(c => new GaldeZa.DI.Sped.Unidade { EstabelecimentoId = c.Key.EstabelecimentoId, Codigo = c.Key.Unidade, Descricao = $"UNIDADE {c.Key.Unidade}" })
				.Distinct()
				.ToList());

			// Declaration units are keyed by Estabelecimento.Codigo rather than EntidadeId.
			novasUnidades.AddRange(
				 Declaracoes.GroupBy(c => new { c.UnItem })
				.Select(c => new GaldeZa.DI.Sped.Unidade { EstabelecimentoId = Estabelecimento.Codigo, Codigo = c.Key.UnItem, Descricao = $"UNIDADE {c.Key.UnItem}" })
				.Distinct()
				.ToList());

			// Duplicates across sources collapse to one unit per establishment and code, with the
			// description chosen by ObterDescricaoDaUnidade and the greatest description as
			// fallback.
			var todasUnidades = novasUnidades.GroupBy(c => new
			{
				c.EstabelecimentoId,
				c.Codigo
			})
			.Select(c => new GaldeZa.DI.Sped.Unidade
			{
				EstabelecimentoId = c.Key.EstabelecimentoId,
				Codigo = c.Key.Codigo,
				Descricao = ObterDescricaoDaUnidade(c.Key.Codigo, c.Max(d => d.Descricao), novasUnidades)
			});

			Unidades.AddRange(todasUnidades);
			LogMemory($"Fim do Carregamento das Unidades");
		}

		private string ObterDescricaoDaUnidade(string codigo, string descricao, List<GaldeZa.DI.Sped.Unidade> novasUnidades)
		{
			// Any description for the code without "UNIDADE", from any establishment, wins, e.g.
			// "UNIDADE KG" and "QUILOGRAMA" give "QUILOGRAMA".
			if (novasUnidades.Any(c => c.Codigo == codigo && !c.Descricao.Contains("UNIDADE")))
				return novasUnidades.First(c => c.Codigo == codigo && !c.Descricao.Contains("UNIDADE")).Descricao;
			return descricao;
		}

		private void LoadCentroCusto()
		{
			LogMemory($"Inicio do Carregamento do Centro de Custos");
			if (CentroCustos == null)
				CentroCustos = new List<CentroCusto>();

			var todosCentrosCusto = _centroCustoRepositorio.GetAll(EntidadeId);
			// Every cost center gets DataInicio as its change date.
			todosCentrosCusto.ForEach((c) => c.DataAlteracao = DataInicio);

			var CiapBemCentroCusto = CiapBens;
			Func<CentroCusto, bool> CentroDeCustoComMovimento = (centrocusto) => CiapBemCentroCusto.Any(m => m.CentroCusto == centrocusto.Codigo);

			// Keeps only cost centers referenced by some CiapBens item; the parallel filter does
			// not preserve the repository order.
			var novosCentrosDeCusto = todosCentrosCusto.AsParallel()
				.Where(centrocusto => CentroDeCustoComMovimento(centrocusto))
				.ToList();

			// CIAP items without a cost center are covered by a default entry with code "X".
			if (CiapBens.Where(c => string.IsNullOrEmpty(c.CentroCusto)).Any())
			{
				var centrosCusto = new List<CentroCusto>
				{
					new CentroCusto { DataAlteracao= DataInicio, Codigo ="X", Nome="Padrao" }
				};

				novosCentrosDeCusto.AddRange(centrosCusto);
			}

			// The filtered list replaces CentroCustos entirely.
			CentroCustos = novosCentrosDeCusto;
			LogMemory($"Fim do Carregamento do Centro de Custos");
		}

		private void LoadPlanoContas()
		{
			LogMemory($"Inicio {nameof(LoadPlanoContas)}");
			if (PlanoContas == null)
				PlanoContas = new List<PlanoConta>();

			// The Where is deferred, so CiapBens is read each time PlanoContas is enumerated, not
			// at this point.
			PlanoContas = _planoContaRepository.GetAll(EntidadeId)
				.Where(c => CiapBens.Any(x => x.Account == c.CodigoConta));

			LogMemory($"Fim {nameof(LoadPlanoContas)}");
		}

		private void LoadDIs()
		{
			LogMemory("Carregando DIs dos movimentos em lote");

			// Only non-cancelled import movements without an ECF movement are considered.
			var movimentos = Movimentos.SomenteNaoCancelados()
				.SomenteSemMovimentoEcf()
				.SomenteImportacao()
				.ToList();
			if (!movimentos.Any())
				return;

			// One id per distinct DocEntry and ObjType pair, so a document with several lines is
			// passed once.
			var docEntries = movimentos.GroupBy(m => new { m.DocEntry, m.ObjType })
				.Select(g => new IdDoDocumento { DocEntry = g.Key.DocEntry, TipoDoDocumento = g.Key.ObjType })
				.ToList();

			ProcessarPaginasDeDIs(movimentos, docEntries);
			LogMemory("Fim do carregamento de DIs dos movimentos");
		}
	}
}
