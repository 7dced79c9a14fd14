/*
 * Builds period-closing ICMS adjustments from the linked adjustment configurations held in the
 * store. Each method filters ImpostosMovimentoAjuste by the store's entity, its tax id, one or
 * more categories, and an effective date no later than the period start, ordered oldest first. The
 * matching configurations then go to the grouped or per-document generators, to the CFOP/CAT66
 * generators, or to _servicoGeracaoAjusteApuracao. Some categories allow only one configuration
 * and throw when more than one matches. The reversal method passes two running balances by ref so
 * the generation service can change them for the caller.
 */
using Obberel.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Impostos.ApuracaoImposto;
using GaldeZa.Infra;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Apuracao.ApuracaoImpostos
{
	public partial class ServicoDeEncerramentoApuracaoPeriodo
    {
		/// <summary>
		/// Handles ICMS-ST antecipado. Only the configuration in force at the period start is used:
		/// the latest effective date on or before DataInicio.
		/// </summary>
		private void GerarAjustesICMSSTAntecipado(IApuracaoStore _ApuracaoStore)
		{
			int entidadeId = _ApuracaoStore.EntidadeId;
			int impostosId = _ApuracaoStore.ImpostoId;
			string uf = _ApuracaoStore.Estabelecimento.UF;
			int apuracaoPeriodoId = _ApuracaoStore.ApuracaoPeriodoId;
			DateTime datavigencia = _ApuracaoStore.DataInicio;
			IEnumerable<MovimentoAjusteVinculado> impostosMovimentoAjusteVinculados = _ApuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == entidadeId
				&& c.ImpostoId == impostosId
				&& c.CatImposto == (int)TipoImpostoEnum.IcmsStAnt
				&& c.DataVigencia <= datavigencia)
				.OrderBy(c => c.DataVigencia)
				.ToList();
			// Keeps only rows whose DataVigencia equals the newest one, so older configurations
			// are superseded. Example: rows dated January and March with a period starting in
			// April leave only the March rows. An empty list stays empty, because the predicate,
			// and with it Last(), runs only per element.
			impostosMovimentoAjusteVinculados = impostosMovimentoAjusteVinculados.Where(c => c.DataVigencia == impostosMovimentoAjusteVinculados.Last().DataVigencia).ToList();
			if (!impostosMovimentoAjusteVinculados.Any())
				return;

			// Two rows sharing the newest date are ambiguous, so this throws. The loop below
			// therefore runs at most once.
			if (impostosMovimentoAjusteVinculados.Count() > 1)
				throw new Exception("Existem duas configurações para ajustes de IcmsSt Antecipado para mesma empresa e vigência");

			foreach (MovimentoAjusteVinculado impostoMovimentoAjuste in impostosMovimentoAjusteVinculados)
			{
				// Agrupa chooses between one grouped adjustment and one adjustment per document.
				// Both paths receive the same third argument.
				if (impostoMovimentoAjuste.Agrupa)
				{
					GerarAjusteVinculadoAgrupado(_ApuracaoStore, impostoMovimentoAjuste, 3);
					continue;
				}

				GerarAjustesVinculadoPorDocumento(_ApuracaoStore, impostoMovimentoAjuste, 3);
			}
		}

		/// <summary>
		/// Handles FCP-ST antecipado. Rows are not narrowed to the newest date, so the uniqueness
		/// check counts every matching row, whatever its date.
		/// </summary>
		private void GerarAjusteFCPSTAntecipado(IApuracaoStore apuracaoStore)
		{
			int entidadeId = apuracaoStore.EntidadeId;
			int impostosId = apuracaoStore.ImpostoId;
			DateTime datavigencia = apuracaoStore.DataInicio;
			var impostosMovimentoAjusteVinculados = apuracaoStore.ImpostosMovimentoAjuste
				.Where(c => c.EntidadeId == entidadeId && c.ImpostoId == impostosId && c.CatImposto == (int)TipoImpostoEnum.FCPStAntecipado
				&& c.DataVigencia <= datavigencia)
				.OrderBy(c => c.DataVigencia);
			// The query is deferred, so Any, Count and First each re-run the filter over
			// ImpostosMovimentoAjuste.
			if (impostosMovimentoAjusteVinculados is null || !impostosMovimentoAjusteVinculados.Any())
				return;

			if (impostosMovimentoAjusteVinculados.Count() > 1)
				throw new Exception("Existem duas configurações para ajustes de fcpSt Antecipado para mesma empresa e vigência");

			// Reaching here means exactly one row matched.
			var impostoMovimentoAjuste = impostosMovimentoAjusteVinculados.First();

			if (impostoMovimentoAjuste.Agrupa)
			{
				// Unlike the ICMS-ST path, the third argument here is the Icms enum value, not a
				// literal.
				GerarAjusteVinculadoAgrupado(apuracaoStore, impostoMovimentoAjuste, (int)TipoImpostoEnum.Icms);
				return;
			}

			GerarAjustesVinculadoPorDocumento(apuracaoStore, impostoMovimentoAjuste, (int)TipoImpostoEnum.Icms);
		}

		/// <summary>
		/// Runs only when estado is exactly "MG". For any other value it returns before reading the
		/// store.
		/// </summary>
		private void GerarAjustesICMSSTRE(IApuracaoStore _ApuracaoStore, string estado)
		{
			if (estado != "MG")
				return;

			var entidadeId = _ApuracaoStore.EntidadeId;
			var impostosId = _ApuracaoStore.ImpostoId;
			var uf = _ApuracaoStore.Estabelecimento.UF;
			var apuracaoPeriodoId = _ApuracaoStore.ApuracaoPeriodoId;
			var datavigencia = _ApuracaoStore.DataInicio;

			var impostosMovimentoAjusteVinculados = _ApuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == entidadeId
				&& c.ImpostoId == impostosId
				&& c.CatImposto == (int)TipoImpostoEnum.ICMSSTRegimeEspecial
				&& c.DataVigencia <= datavigencia).OrderBy(c => c.DataVigencia).ToList();
			// Same narrowing to the newest effective date as in the ICMS-ST antecipado method.
			// Duplicates at that date throw just below.
			impostosMovimentoAjusteVinculados = impostosMovimentoAjusteVinculados.Where(c => c.DataVigencia == impostosMovimentoAjusteVinculados.Last().DataVigencia).ToList();

			if (!impostosMovimentoAjusteVinculados.Any())
				return;

			if (impostosMovimentoAjusteVinculados.Count() > 1)
				throw new Exception("Existem duas configurações para ajustes de IcmsSt Regime Especial para mesma empresa e vigência");

			foreach (var impostoMovimentoAjuste in impostosMovimentoAjusteVinculados)
			{
				// The Sefaz code is resolved from the configuration's CodAjusteId with the state
				// fixed to "MG", not from the establishment's UF.
				var codigoSefaz = ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, impostoMovimentoAjuste.CodAjusteId, "MG");
				_servicoGeracaoAjusteApuracao.AdicionarAjustesICMSSTRE(_ApuracaoStore, impostoMovimentoAjuste, estado, codigoSefaz);
			}
		}

		/// <summary>
		/// No uniqueness check here. Every Difal configuration up to the period start is processed,
		/// oldest first, so several effective dates can each generate adjustments.
		/// </summary>
		private void GerarAjustesDiferencialICMS(IApuracaoStore _ApuracaoStore)
		{
			var entidadeId = _ApuracaoStore.EntidadeId;
			var impostosId = _ApuracaoStore.ImpostoId;
			var uf = _ApuracaoStore.Estabelecimento.UF;
			var apuracaoPeriodoId = _ApuracaoStore.ApuracaoPeriodoId;
			var datavigencia = _ApuracaoStore.DataInicio;

			foreach (var impostoMovimentoAjuste in _ApuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == entidadeId
				&& c.ImpostoId == impostosId
				&& c.CatImposto == (int)TipoImpostoEnum.ICMSDifal
				&& c.DataVigencia <= datavigencia).OrderBy(c => c.DataVigencia))
			{
				if (impostoMovimentoAjuste.Agrupa)
				{
					GerarAjusteVinculadoAgrupado(_ApuracaoStore, impostoMovimentoAjuste, 1);
					continue;
				}

				GerarAjustesVinculadoPorDocumento(_ApuracaoStore, impostoMovimentoAjuste, 1);
			}

			// Difal ST configurations always go per document; their Agrupa flag is not consulted.
			foreach (var imposto in _ApuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == entidadeId
				&& c.ImpostoId == impostosId
				&& c.CatImposto == (int)TipoImpostoEnum.ICMSDifalST
				&& c.DataVigencia <= datavigencia).OrderBy(c => c.DataVigencia).ToList())
			{
				GerarAjustesVinculadoPorDocumento(_ApuracaoStore, imposto, 1);
			}
		}

		/// <summary>
		/// Every ICMS antecipado configuration up to the period start generates an adjustment. For
		/// the Lei 38455 deduction, only the oldest matching configuration is used.
		/// </summary>
		private void GerarAjustesICMSAntecipado(IApuracaoStore _ApuracaoStore)
		{
			var impostosMovimentoAjusteVinculados = _ApuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == _ApuracaoStore.EntidadeId
				&& c.ImpostoId == _ApuracaoStore.ImpostoId
				&& c.CatImposto == (int)TipoImpostoEnum.ICMSAntecipado
				&& c.DataVigencia <= _ApuracaoStore.DataInicio).OrderBy(c => c.DataVigencia).ToList();

			var impostosMovimentoAjusteVinculadosDeducao = _ApuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == _ApuracaoStore.EntidadeId
				&& c.ImpostoId == _ApuracaoStore.ImpostoId
				&& c.CatImposto == (int)TipoImpostoEnum.ICMSDeducaoLei38455
				&& c.DataVigencia <= _ApuracaoStore.DataInicio).OrderBy(c => c.DataVigencia).ToList();

			foreach (var imposto in impostosMovimentoAjusteVinculados)
				_servicoGeracaoAjusteApuracao.AdicionarIcmsAntecipado(_ApuracaoStore, imposto, ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, imposto.CodAjusteId, _ApuracaoStore.Estabelecimento.UF));

			// The predicate is always true, so this is equivalent to Any(). First() and
			// FirstOrDefault() refer to the same element, so the Sefaz code matches the
			// configuration passed.
			if (impostosMovimentoAjusteVinculadosDeducao.Any(x => true == true))
				_servicoGeracaoAjusteApuracao.AdicionarIcmsAntDeducao(_ApuracaoStore, impostosMovimentoAjusteVinculadosDeducao.First(), ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, impostosMovimentoAjusteVinculadosDeducao.FirstOrDefault().CodAjusteId, _ApuracaoStore.Estabelecimento.UF));
		}

		/// <summary>
		/// Uses only the oldest Lei 38455 reversal configuration. valorSaldoTransportar and
		/// valorEstornoCredito are forwarded by ref, so any change the service makes is visible to
		/// the caller. With no configuration, both are left as received.
		/// </summary>
		private void GerarAjustesEstornoICMSAntecipado(IApuracaoStore _ApuracaoStore, ref decimal valorSaldoTransportar, ref decimal valorEstornoCredito)
		{
			var impostosMovimentoAjusteVinculadosEstorno = _ApuracaoStore.ImpostosMovimentoAjuste.Where(c => c.EntidadeId == _ApuracaoStore.EntidadeId && c.ImpostoId == _ApuracaoStore.ImpostoId && c.CatImposto == (int)TipoImpostoEnum.ICMSEstornoLei38455 && c.DataVigencia <= _ApuracaoStore.DataInicio).OrderBy(c => c.DataVigencia).ToList();

			if (impostosMovimentoAjusteVinculadosEstorno.Any(x => true == true))
				_servicoGeracaoAjusteApuracao.AdicionarIcmsAntEstorno(_ApuracaoStore, impostosMovimentoAjusteVinculadosEstorno.First(), ref valorSaldoTransportar, ref valorEstornoCredito, ObterCodigoSefazConformeCodAjusteEUf(_ApuracaoStore, impostosMovimentoAjusteVinculadosEstorno.FirstOrDefault().CodAjusteId, _ApuracaoStore.Estabelecimento.UF));
		}

		private void GerarAjustesValoresDestacadosICMS(IApuracaoStore _ApuracaoStore)
		{
			var entidadeId = _ApuracaoStore.EntidadeId;
			var impostosId = _ApuracaoStore.ImpostoId;
			var uf = _ApuracaoStore.Estabelecimento.UF;
			var apuracaoPeriodoId = _ApuracaoStore.ApuracaoPeriodoId;
			var datavigencia = _ApuracaoStore.DataInicio;
			var tiposImposto = new[]
			{
				TipoImpostoEnum.ICMSStDestacado,
				TipoImpostoEnum.OutrosImpostos,
				TipoImpostoEnum.ICMSDiferido,
				TipoImpostoEnum.ICMSIsentas,
				TipoImpostoEnum.ICMSOutras
			};

			// Builds one dictionary entry per category that has matching rows. GroupBy keeps
			// source order, so each list stays ordered by effective date. Categories with no rows
			// get no key.
			var impostosAgrupados = _ApuracaoStore.ImpostosMovimentoAjuste
				.Where(c => c.EntidadeId == entidadeId
					&& c.ImpostoId == impostosId
					&& tiposImposto.Contains((TipoImpostoEnum)c.CatImposto) // Check if c.CatImposto is in tiposImposto
					&& c.DataVigencia <= datavigencia)
				.OrderBy(c => c.DataVigencia)
				.GroupBy(c => (TipoImpostoEnum)c.CatImposto)
				.ToDictionary(g => g.Key, g => g.ToList());

			// ST destacado, outros impostos and diferido configurations are merged into one list
			// in that order. They are processed together by the CAT66 generator.
			List<MovimentoAjusteVinculado> impostosMovimentoAjusteVinculados = new List<MovimentoAjusteVinculado>();

			if (impostosAgrupados.TryGetValue(TipoImpostoEnum.ICMSStDestacado, out var icmsStDestacado))
			{
				impostosMovimentoAjusteVinculados.AddRange(icmsStDestacado);
			}

			if (impostosAgrupados.TryGetValue(TipoImpostoEnum.OutrosImpostos, out var outrosImpostos))
			{
				impostosMovimentoAjusteVinculados.AddRange(outrosImpostos);
			}

			if (impostosAgrupados.TryGetValue(TipoImpostoEnum.ICMSDiferido, out var icmsDiferido))
			{
				impostosMovimentoAjusteVinculados.AddRange(icmsDiferido);
			}

			// Missing categories become empty lists, so the Any() checks below skip them without
			// null handling.
			var ICMSIsentas = impostosAgrupados.TryGetValue(TipoImpostoEnum.ICMSIsentas, out var icmsIsentas) ? icmsIsentas : new List<MovimentoAjusteVinculado>();
			var ICMSOutras = impostosAgrupados.TryGetValue(TipoImpostoEnum.ICMSOutras, out var icmsOutras) ? icmsOutras : new List<MovimentoAjusteVinculado>();

			var impostosMovimentoAjuste = new List<MovimentoAjusteVinculado>();

			if (impostosMovimentoAjusteVinculados.Any())
			{
				GerarAjustesVinculadoPorCFOPCAT66(_ApuracaoStore, impostosMovimentoAjusteVinculados);
				impostosMovimentoAjuste.AddRange(impostosMovimentoAjusteVinculados);
			}

			if (ICMSIsentas.Any())
			{
				GerarAjustesVinculadoPorCFOPCAT66ICMSIsentas(_ApuracaoStore, ICMSIsentas);
				impostosMovimentoAjuste.AddRange(ICMSIsentas);
			}

			if (ICMSOutras.Any())
			{
				// ICMS Outras must have a single configuration. All effective dates count, so an
				// old and a new configuration together also throw.
				if (ICMSOutras.Count() > 1)
				{
					throw new Exception("Existem duas configurações para ICMS Outras");
				}

				GerarAjustesVinculadoPorCFOPCAT66ICMSOutras(_ApuracaoStore, ICMSOutras.FirstOrDefault());
				impostosMovimentoAjuste.AddRange(ICMSOutras);
			}

			// The final call receives every processed configuration in this order: ST destacado,
			// outros, diferido, isentas, outras. It is skipped when none of the five categories
			// matched.
			if (impostosMovimentoAjuste.Any())
			{
				_servicoGeracaoAjusteApuracao.AdicionarAjustesICMSDIFERIDO(_ApuracaoStore, impostosMovimentoAjuste);
			}
		}
	}
}
