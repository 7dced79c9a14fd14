/*
 * Computes, for one entity and period, per-item ICMS refund (ressarcimento) and complement amounts
 * from fiscal movement lines, while keeping a running stock balance of quantity and borne ICMS for
 * each item. CalcularRessarcimentoCat42 validates the request, loads movements and items, and then
 * runs one of two walks. The opening-balance walk allocates a fiscal inventory to the newest
 * qualifying entries. The period walk processes entries, exits and returns in date order, starting
 * from the previous closing balances. Each walk fills apuração rows and one balance record per
 * item, after which totals are summed and the status is set to closed.
 * RecalcularRessarcimentoCat42 repeats both walks over the stored rows instead of movements, and
 * Save and CancelarRessarcimentoCat42 persist the result together with a history entry.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Obberel.DI;
using Obberel.DI.Commons;
using GaldeZa.DI.Aliquota;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.ObjectTypes;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.Tipos;

namespace GaldeZa.DI.RessarcimentoICMSCat42
{
	/// <summary>
	/// Holds no instance fields, only constants and static arrays. Every method works on its
	/// arguments and the database, and the walks change the passed RessarcimentoIcmsCat42 and its
	/// lists in place.
	/// </summary>
	public class RessarcimentoICMSCat42Service
	{
		/// <summary>
		/// TipoDocumento text that marks opening-balance rows. The recalculation walk recognises
		/// those rows by exact equality with this text, so changing it stops rows saved earlier
		/// from being recognised.
		/// </summary>
		private const string SaldoInicial = "Saldo Inicial";

		/// <summary>
		/// Entry point for a fresh calculation. It returns the same object it received, now filled
		/// with rows, balance records, totals and a closed status, but it persists nothing.
		/// </summary>
		public RessarcimentoIcmsCat42 CalcularRessarcimentoCat42(RessarcimentoIcmsCat42 ressarcimentoCat42)
		{
			// A PeriodoId of zero means no period was chosen, and the calculation stops before any
			// database read.
			if(ressarcimentoCat42.PeriodoId == 0) {
				throw new Exception("Favor selecionar um período de apuração.");
			}

			// Only a closed calculation with the same entity and exactly the same start and end
			// dates blocks this one, so cancelled calculations and overlapping date ranges do not.
			VerificaExisteRessarcimentoEntidadePeriodo(ressarcimentoCat42.EntidadeId, ressarcimentoCat42.DataInicial, ressarcimentoCat42.DataFinal);

			var apuarSaldoInicial = ressarcimentoCat42.ressarcimentoStFinalidadeEnum == RessarcimentoICMSCat42FinalidadeEnum.ApurarSaldoInicial;

			if(apuarSaldoInicial) {
				// In opening-balance mode, a second closed opening-balance calculation for the
				// entity is refused, and an inventory is required because the whole allocation
				// depends on it.
				VerificaExisteRessarcimentoSaldoInical(ressarcimentoCat42.EntidadeId, ressarcimentoCat42.DataInicial, ressarcimentoCat42.DataFinal);

				if(ressarcimentoCat42.InventarioFiscalId == 0) {
					throw new Exception("Inventário Fiscal não foi informado");
				}
			}

			// The walks remove lines from this list by CFOP and by entity flag. Each call
			// therefore needs its own freshly loaded list.
			var movimentos = GetMoviments(ressarcimentoCat42, apuarSaldoInicial);
			// All items of the entity. GetItensDoResssarcimento may remove items from this same
			// list.
			var items = new ItemRepository().GetAll(ressarcimentoCat42.EntidadeId);

			if(apuarSaldoInicial) {
				ressarcimentoCat42.RessarcimentoIcmsCat42DocumentoFiscalList = ApurarSaldoInicialRessarcimento(ressarcimentoCat42, movimentos, items);
			} else {
				ressarcimentoCat42.RessarcimentoIcmsCat42DocumentoFiscalList = ApurarRessarcimento(ressarcimentoCat42, movimentos, items);
			}

			// Totals are computed only after the row list has been replaced by the walk's output.
			CalcularTotaisResssarcimentos(ressarcimentoCat42);

			// The status is set in memory only. Save or the data layer must be called to store it.
			ressarcimentoCat42.RessarcimentoStStatusEnum = RessarcimentoICMSCat42StatusEnum.Fechado;
			return ressarcimentoCat42;
		}

		/// <summary>
		/// Sums the three totals over rows not marked Deleted. An empty list yields zero for each
		/// total.
		/// </summary>
		private static void CalcularTotaisResssarcimentos(RessarcimentoIcmsCat42 ressarcimentoCat42)
		{
			ressarcimentoCat42.TotalRessarcimento = ressarcimentoCat42.RessarcimentoIcmsCat42DocumentoFiscalList.Where(c => c.StateRecord != eState.Deleted).Sum(c => c.ValorRessarcimento);

			ressarcimentoCat42.TotalComplemento = ressarcimentoCat42.RessarcimentoIcmsCat42DocumentoFiscalList.Where(c => c.StateRecord != eState.Deleted).Sum(c => c.ValorComplemento);

			ressarcimentoCat42.TotalICMSOperacao = ressarcimentoCat42.RessarcimentoIcmsCat42DocumentoFiscalList.Where(c => c.StateRecord != eState.Deleted).Sum(c => c.ValorIcmsCreditoOperacaoPropria);
		}

		/// <summary>
		/// Allocates the entity's fiscal inventory quantity of each item to its entries with ICMS
		/// ST, walking from the newest entry backwards until the inventory is used up. It returns
		/// one row per allocated entry and adds one balance record per item with a positive
		/// inventory.
		/// </summary>
		private List<RessarcimentoIcmsCat42Apuracao> ApurarSaldoInicialRessarcimento(RessarcimentoIcmsCat42 ressarcimentoCat42, List<Movimento> movimentos, List<Item> itens)
		{
			var ressarcimentoDocumentos = new List<RessarcimentoIcmsCat42Apuracao>();

			// Balance records are removed outright here rather than marked Deleted, so any earlier
			// in-memory records for this object are dropped.
			ressarcimentoCat42.RessarcimentoIcmsCat42RegistroSaldosList.Clear();

			var cfopsEntrada = DBGaldeZa.GetAll<RessarcimentoICMSCat42CFOPEntradas>().Where(c => c.EntityId == ressarcimentoCat42.EntidadeId).ToList();

			var objetosap = DBGaldeZa.GetAll<ObjectId>();

			// This is the same list instance as movimentos, so the removal below also changes the
			// caller's list.
			var documentosEntrada = movimentos;
			if(cfopsEntrada.Any())
			{
				// Applies only when the entity has at least one entry CFOP configured. It then
				// drops the entity's entry lines whose CFOP is not configured, while an empty
				// configuration keeps every entry.
				documentosEntrada.RemoveAll(m => m.Entidade == ressarcimentoCat42.EntidadeId && m.IndicadorOperacao == IndicadorOperacaoEnum.Entrada && cfopsEntrada.All(c => c.Cfop != m.Cfop));
			}

			var inventarioFiscalItems = DBGaldeZa.GetAll<InventarioFiscalItem>(new KeyValuePair<string, object>(InventarioFiscalItem.FieldsName.InventarioFiscalId, ressarcimentoCat42.InventarioFiscalId));

			// Keeps regular situations, entries and the listed models, and only lines with a
			// positive highlighted ICMS ST amount, since only these can carry an ST cost into the
			// opening balance.
			var documentosEntradaSujeitoRessarcimento = documentosEntrada.SomenteSituacoes(SituacaoDocumentoRegular).SomenteEntradas().SomenteModelos(ModelosFiscaisRessarcimento).Where(c => c.ValorICMSSTDestacado > decimal.Zero).ToList();

			if(documentosEntradaSujeitoRessarcimento.Any()) {
				// When qualifying entries exist, inventory lines for items with no such entry are
				// discarded. When none exist, the inventory is left untouched, but no item
				// qualifies anyway.
				inventarioFiscalItems.RemoveAll(m => documentosEntradaSujeitoRessarcimento.All(c => c.Item != m.Item));
			}

			var registroSaldos = new List<RessarcimentoIcmsCat42RegistroSaldos>();

			// An empty balance list is passed, so only items that appear in the qualifying entries
			// are processed.
			foreach(var item in GetItensDoResssarcimento(ressarcimentoCat42.EntidadeId, documentosEntradaSujeitoRessarcimento, itens, registroSaldos))
			{
				decimal quantidadeSaldos = 0;
				decimal valorSuportadoInicial = 0;
				decimal quantidadeSaldosInicial = 0;
				decimal quantidadeInventario = 0;
				decimal quantidadeSaldoEstoqueFiscal = 0;
				decimal valorSuportadoTotal = 0;
				const int codigoLegalNaoInformado = -1;
				var numeroOrdem = 0;
				var aliqIcmsEmissaoDoItemDaEntrada = item.AliquotaIcms;

				var ressarcimentoDocumento = new RessarcimentoIcmsCat42Apuracao();

				// QUANTIDADE SALDO INICIAL
				quantidadeInventario = inventarioFiscalItems
					.Where(c => c.Item == item.Codigo).Sum(c => c.Qtd);

				// Items with zero or negative inventory get neither rows nor a balance record.
				if (quantidadeInventario <= 0m)
				{
					continue;
				}

				// DEFINIR O SALDO DA UF
				quantidadeSaldos = quantidadeInventario;

				// APURAR SALDO INICIAL
				foreach (var docfiscais in documentosEntradaSujeitoRessarcimento.Where(c => c.Item == item.Codigo).OrderByDescending(c => c.DataEntradaSaida))
				{
					var ressarcimentoIcmsCat42Apuracao = new RessarcimentoIcmsCat42Apuracao();

					// Once the inventory quantity is fully allocated, older entries are not
					// visited, so they produce no row.
					if (quantidadeSaldos <= 0m)
					{
						break;
					}
					
					numeroOrdem++;

					PreencherDadosBaseDocumento(ressarcimentoCat42, objetosap, item, codigoLegalNaoInformado, numeroOrdem, docfiscais, ressarcimentoIcmsCat42Apuracao);

					// The effective emission value wins when it is positive, and otherwise the
					// highlighted value is used. The same rule applies to ST on the next line.
					decimal valorDestacado = docfiscais.ValorICMSEfetivoEmissao > 0 ? docfiscais.ValorICMSEfetivoEmissao : docfiscais.ValorIcmsDestacado;
					
					decimal valorDestacadoSt = docfiscais.ICMSSTRetEmissao > 0 ? docfiscais.ICMSSTRetEmissao : docfiscais.ValorICMSSTDestacado;

					decimal valorDestacadoStAntecipado = docfiscais.ValorICMSStAntecipado > 0 ? docfiscais.ValorICMSStAntecipado : docfiscais.ValorICMSStAntecipado;
					
					// The borne ICMS of the entry is its own ICMS plus ST plus anticipated ST, for
					// the entire line quantity.
					ressarcimentoIcmsCat42Apuracao.ValorIcmsTotal = valorDestacado + valorDestacadoSt + valorDestacadoStAntecipado;

					// Example: inventory 15. The newest entry has qty 10 and total 50, so it is
					// taken whole at unit 5, bearing 50 and leaving 5. The next entry has qty 8
					// and total 40, so only 5 units are taken at unit 5, bearing 25. The balance
					// then reaches 0 and the loop stops.
					if (quantidadeSaldos >= ressarcimentoIcmsCat42Apuracao.Quantidade) {
						quantidadeSaldos -= ressarcimentoIcmsCat42Apuracao.Quantidade;
						ressarcimentoIcmsCat42Apuracao.QuantidadeEntrada = ressarcimentoIcmsCat42Apuracao.Quantidade;
						// The unit value always divides by the full line quantity, even when only
						// part of it is allocated, so a partial allocation bears a proportional
						// share.
						ressarcimentoIcmsCat42Apuracao.ValorUnitarioSuportadoEntrada = ressarcimentoIcmsCat42Apuracao.Quantidade > 0 ? ressarcimentoIcmsCat42Apuracao.ValorIcmsTotal / ressarcimentoIcmsCat42Apuracao.Quantidade : 0;
						
						ressarcimentoIcmsCat42Apuracao.ValorSuportadoEntrada = Math.Round((ressarcimentoIcmsCat42Apuracao.QuantidadeEntrada * ressarcimentoIcmsCat42Apuracao.ValorUnitarioSuportadoEntrada), 2);
					} else {
						// A partial allocation takes exactly the remaining inventory and zeroes
						// it, which ends the walk for this item at the next iteration.
						ressarcimentoIcmsCat42Apuracao.QuantidadeEntrada = quantidadeSaldos;
						ressarcimentoIcmsCat42Apuracao.ValorUnitarioSuportadoEntrada = ressarcimentoIcmsCat42Apuracao.Quantidade > 0 ? ressarcimentoIcmsCat42Apuracao.ValorIcmsTotal / ressarcimentoIcmsCat42Apuracao.Quantidade : 0;
						
						ressarcimentoIcmsCat42Apuracao.ValorSuportadoEntrada = Math.Round((ressarcimentoIcmsCat42Apuracao.QuantidadeEntrada * ressarcimentoIcmsCat42Apuracao.ValorUnitarioSuportadoEntrada), 2);
						quantidadeSaldos = 0;
					}
					
					// CALCULAR SALDO DO ESTOQUE_FISCAL
					CalcularSaldoEstoqueFiscal(ref quantidadeSaldoEstoqueFiscal, ref valorSuportadoTotal, ressarcimentoIcmsCat42Apuracao);

					// Rows are appended newest entry first, numbered 1, 2 and onward. The balance
					// accumulators start at zero for each item and grow with every allocated
					// entry.
					ressarcimentoDocumentos.Add(ressarcimentoIcmsCat42Apuracao);
				}

				// REGISTRO SALDOS
				PreecherRegistroSaldosIngresso(ressarcimentoCat42, item, quantidadeSaldosInicial, quantidadeInventario, valorSuportadoInicial, valorSuportadoTotal);
			}

			return ressarcimentoDocumentos;
		}

		/// <summary>
		/// As called from the opening-balance walks, the initial quantity and ICMS are zero.
		/// QtdFinal is the inventory quantity, and IcmsTotalFinal is the ICMS borne by the
		/// allocated entries.
		/// </summary>
		private static void PreecherRegistroSaldosIngresso(RessarcimentoIcmsCat42 ressarcimentoCat42, Item item, decimal quantidadeSaldosInicial, decimal quantidadeSaldoInventario, decimal valorSuportadoInicial, decimal valorSuportadoTotal)
		{
			var registro = new RessarcimentoIcmsCat42RegistroSaldos
			{
				CodigoItem = item.ItemCode,
				DescricaoItem = item.Descricao,
				CodigoBarras = item.CodigoBarras,
				Unidade = item.Unidade,
				CodigoNcm = item.CodigoNcm,
				CodigoCest = item.Cest,
				AliquotaInterna = item.AliquotaIcms,
				QtdInicial = quantidadeSaldosInicial,
				IcmsTotalInicial = valorSuportadoInicial,
				QtdFinal = quantidadeSaldoInventario,
				IcmsTotalFinal = valorSuportadoTotal,
			};

			ressarcimentoCat42.RessarcimentoIcmsCat42RegistroSaldosList.Add(registro);
		}

		/// <summary>
		/// Cancels a calculation by setting its status, adding a cancellation history entry and
		/// saving. It refuses when a later closed calculation exists for the entity.
		/// </summary>
		public void CancelarRessarcimentoCat42(RessarcimentoIcmsCat42 ressarcimentoCat42)
		{
			// Later means a closed calculation whose start date falls after this one's end date.
			// It must be cancelled first.
			ValidarCancelamentoRessarcimento(ressarcimentoCat42.EntidadeId, ressarcimentoCat42.DataFinal);
			
			ressarcimentoCat42.RessarcimentoStStatusEnum = RessarcimentoICMSCat42StatusEnum.Cancelado;

			// The history entry is built from a newly created apuração object, so its document
			// fields hold that object's defaults. Only the type and message describe the event.
			var ressarcimentoIcmsCat42ApuracaoHist =
				ObterRessarcimentoIcmsCat42ApuracaoHist(DBGaldeZa.CreateObject<RessarcimentoIcmsCat42Apuracao>(),
					HistTypeEnum.Cancellation, "Apuração Cancelada.");

			ressarcimentoCat42.RessarcimentoIcmsCat42ApuracaoHists.Add(ressarcimentoIcmsCat42ApuracaoHist);

			// The record is marked updated before saving, so the data layer writes it as a change
			// rather than as a new record.
			ressarcimentoCat42.Update();

			DBGaldeZa.Save(ressarcimentoCat42);
		}

		/// <summary>
		/// Throws when a closed calculation exists for the entity with identical start and end
		/// dates.
		/// </summary>
		private void VerificaExisteRessarcimentoEntidadePeriodo(int pEntidadeId, DateTime pDtInicial, DateTime pDtFinal)
		{
			if(DBGaldeZa.GetAll<RessarcimentoIcmsCat42>().Exists(c => 
				c.EntidadeId == pEntidadeId && 
				c.DataInicial == pDtInicial &&
				c.DataFinal == pDtFinal &&
				c.RessarcimentoStStatusEnum == RessarcimentoICMSCat42StatusEnum.Fechado))
			{
				throw new Exception(string.Format("Já existe um Ressarcimento para esta entidade e período !"));
			}
		}

		private void ValidarCancelamentoRessarcimento(int pEntidadeId, DateTime pDtFinal)
		{
			if(VerificarRessarcimentoPosterior(pEntidadeId, pDtFinal)) {
				throw new Exception(string.Format("Não é possível Cancelar ! Já existe Ressarcimentos com data posterior"));
			}
		}

		/// <summary>
		/// Returns true when the entity has a closed calculation starting strictly after pDtFinal.
		/// A calculation starting on pDtFinal itself does not count.
		/// </summary>
		public bool VerificarRessarcimentoPosterior(int pEntidadeId, DateTime pDtFinal)
		{
			return DBGaldeZa.GetAll<RessarcimentoIcmsCat42>().Where(c =>
				c.EntidadeId == pEntidadeId &&
				c.RessarcimentoStStatusEnum == RessarcimentoICMSCat42StatusEnum.Fechado &&
				c.DataInicial > pDtFinal).Any();
		}

		/// <summary>
		/// The dates are not compared, so any closed opening-balance calculation of the entity
		/// blocks another one.
		/// </summary>
		private void VerificaExisteRessarcimentoSaldoInical(int pEntidadeId, DateTime pDtInicial, DateTime pDtFinal)
		{
			if(DBGaldeZa.GetAll<RessarcimentoIcmsCat42>().Exists(c => 
				c.EntidadeId == pEntidadeId && 
				c.FinalidadeArquivoId == ((int)RessarcimentoICMSCat42FinalidadeEnum.ApurarSaldoInicial).To<int>() &&
				c.RessarcimentoStStatusEnum == RessarcimentoICMSCat42StatusEnum.Fechado))
			{
				throw new Exception(string.Format("É Permitido somente um único Ressarcimento de Saldo Inicial !"));
			}
		}

		/// <summary>
		/// Walks each item's entries, exits and returns of the period in date order. It starts from
		/// the item's previous closing balance and computes, for each exit, the ICMS borne at
		/// average cost against the confronto value. The difference becomes a refund or a
		/// complement. One row is produced per line, plus an opening row and a balance record per
		/// item.
		/// </summary>
		private List<RessarcimentoIcmsCat42Apuracao> ApurarRessarcimento(RessarcimentoIcmsCat42 ressarcimentoCat42, List<Movimento> movimentos, List<Item> items)
		{
			var ressarcimentoDocumentos = new List<RessarcimentoIcmsCat42Apuracao>();
			var ressarcimentoDocumentosAnteriores = new List<RessarcimentoIcmsCat42Apuracao>();

			ressarcimentoCat42.RessarcimentoIcmsCat42RegistroSaldosList.Clear();

			var cfopsEntrada = DBGaldeZa.GetAll<RessarcimentoICMSCat42CFOPEntradas>().Where(c => c.EntityId == ressarcimentoCat42.EntidadeId).ToList();
			var cfopsSaidas = DBGaldeZa.GetAll<RessarcimentoICMSCat42CFOPSaidas>().Where(c => c.EntityId == ressarcimentoCat42.EntidadeId).ToList();

			var objetosap = DBGaldeZa.GetAll<ObjectId>();
			
			// This is the same list as movimentos, so the CFOP and entity filters below also
			// shrink the caller's list.
			var documentos = movimentos;
			if(cfopsEntrada.Any())
			{
				documentos.RemoveAll(m => m.Entidade == ressarcimentoCat42.EntidadeId && m.IndicadorOperacao == IndicadorOperacaoEnum.Entrada && cfopsEntrada.All(c => c.Cfop != m.Cfop));
			}

			if (cfopsSaidas.Any())
			{
				// Exits are filtered the same way as entries, using the exit CFOP list. An empty
				// exit list keeps every exit.
				documentos.RemoveAll(m => m.Entidade == ressarcimentoCat42.EntidadeId && m.IndicadorOperacao == IndicadorOperacaoEnum.Saida && cfopsSaidas.All(c => c.Cfop != m.Cfop));
			}

			var entidade = DBGaldeZa.GetByKey<Entidade>(ressarcimentoCat42.EntidadeId);
			// When the entity flag is set, the entity's lines with a positive MovimentoFisico are
			// dropped before any item is processed.
			if(entidade.RessarcimentoCat42SomenteMovEstoque) {
				documentos.RemoveAll(m => m.Entidade == ressarcimentoCat42.EntidadeId && m.MovimentoFisico > decimal.Zero);
			}

			// Both sides keep only regular situations and the listed fiscal models. Entries and
			// exits are then merged into one list per item below.
			var documentosEntrada = documentos.SomenteSituacoes(SituacaoDocumentoRegular).SomenteEntradas().SomenteModelos(ModelosFiscaisRessarcimento);
			var documentosSaida = documentos.SomenteSituacoes(SituacaoDocumentoRegular).SomenteSaidas().SomenteModelos(ModelosFiscaisRessarcimento);
			
			var documentosEntradaSaida = documentosEntrada.Concat(documentosSaida).ToList();

			// These balance records, read for the entity and dates, supply each item's opening
			// quantity and ICMS.
			var registroSaldos = DBGaldeZa.CreateObject<RessarcimentoIcmsCat42RegistroSaldos>().GetBySaldos(ressarcimentoCat42.EntidadeId, ressarcimentoCat42.DataInicial, ressarcimentoCat42.DataFinal);	

			// An item is processed when it has lines in the period or an opening balance, so items
			// with a balance but no movement still get an opening row and a balance record.
			foreach (var item in GetItensDoResssarcimento(ressarcimentoCat42.EntidadeId, documentosEntradaSaida, items, registroSaldos))
			{
				// This value is passed as is to GetByDocumentosAnteriores when loading earlier
				// entries.
				var numeroOrdemDocumentosAnteriores = 10;
				var numeroOrdem = 0;
				decimal quantidadeSaldos = 0;
				decimal valorSuportadoInicial = 0;
				decimal quantidadeSaldosInicial = 0;
				decimal valorSuportadoTotal = 0;
				decimal valorunitarioSaldos = 0;
				const int codigoLegalNaoInformado = -1;
				var aliqIcmsEmissaoDoItemDaEntrada = item.AliquotaIcms;

				// Sorting by TransId after the date gives same-day lines a fixed order, which
				// decides which balance each exit sees.
				var documentosDoItemDesordenados = documentosEntradaSaida.Where(c => c.Item == item.Codigo).OrderBy(c => c.DataEntradaSaida).ThenBy(c => c.TransId);

				// True when the item has at least one exit. Earlier entries are loaded only then,
				// because only exits need a confronto value.
				var entradaDesordeado = documentosDoItemDesordenados.Any(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Saida);

				var documentosFiscaisAnteriores = new List<RessarcimentoIcmsCat42Apuracao>();

				if (entradaDesordeado) {
					documentosFiscaisAnteriores = DBGaldeZa.CreateObject<RessarcimentoIcmsCat42Apuracao>().GetByDocumentosAnteriores(ressarcimentoCat42.EntidadeId, numeroOrdemDocumentosAnteriores, ((int)IndicadorOperacaoEnum.Entrada).To<int>(), item.Codigo, ressarcimentoCat42.DataInicial, ObjectosDevolucao);
				}

				// QUANTIDADE SALDO INICIAL
				quantidadeSaldosInicial = registroSaldos.Where(c => c.CodigoItem == item.Codigo).Sum(c => c.QtdFinal);
				// A negative opening quantity is treated as zero for the walk. The balance record
				// still receives the unclamped sum as its initial quantity.
				quantidadeSaldos = quantidadeSaldosInicial <= 0 ? 0 : quantidadeSaldosInicial;

				// VALOR SUPORTADO INICIAL
				valorSuportadoInicial = registroSaldos.Where(c => c.CodigoItem == item.Codigo).Sum(c => c.IcmsTotalFinal);

				// DEFINIR O SALDO DA UF
				valorSuportadoTotal = quantidadeSaldos > decimal.Zero ? valorSuportadoInicial : decimal.Zero;

				// The average unit value of the opening balance. It is zero when there is no
				// quantity, which avoids a division by zero.
				valorunitarioSaldos = quantidadeSaldos > 0 ? valorSuportadoTotal / quantidadeSaldos : 0;
				// Adds the opening row with NumeroOrdemId 0 ahead of the numbered lines. Because
				// of that number, renumbering leaves the row alone.
				PreecherDadosDocumentoSaldoInicial(ressarcimentoCat42, ressarcimentoDocumentos, item, quantidadeSaldos, valorSuportadoTotal, valorunitarioSaldos, numeroOrdem);


				foreach(var docfiscais in documentosDoItemDesordenados)
				{
					var ressarcimentoIcmsCat42Apuracao = new RessarcimentoIcmsCat42Apuracao();

					// Return handling is chosen by object type membership in ObjectosDevolucao,
					// independently of the direction.
					var isDevolucao = VerificaDocumentoDevolucao(docfiscais.ObjType, ObjectosDevolucao);
					// Document rows are numbered 1, 2 and onward within the item, after the
					// opening row's 0.
					numeroOrdem++;

					// The base filler must run first because it resets every totalizer. The
					// type-specific fillers below then set only the fields they own.
					PreencherDadosBaseDocumento(ressarcimentoCat42, objetosap, item, codigoLegalNaoInformado, numeroOrdem, docfiscais, ressarcimentoIcmsCat42Apuracao);

					if (isDevolucao) {
						// Matches come from rows built earlier in this run and from saved rows.
						// With no match, the return keeps its zeroed totalizers and leaves the
						// balance unchanged.
						var documentosReferenciados = ObterDocumentoReferenciaDevolucao(ressarcimentoCat42, ressarcimentoDocumentos, docfiscais, ressarcimentoIcmsCat42Apuracao);
						// A return recorded as an entry reverses an exit and is filled as a
						// negative exit. Each match overwrites the same fields, so the last match
						// decides.
						if(docfiscais.IndicadorOperacao == IndicadorOperacaoEnum.Entrada) {
							foreach (var doc in documentosReferenciados) {
								PreecherDadosDevolucaoSaida(docfiscais, ressarcimentoIcmsCat42Apuracao, doc);
							}
						}
						else {
							// A return recorded as an exit reverses an entry and is filled as a
							// negative entry, priced at the referenced entry's unit value.
							foreach(var doc in documentosReferenciados)
							{
								PreencherDadosDevolucaoEntrada(codigoLegalNaoInformado, docfiscais, ressarcimentoIcmsCat42Apuracao, doc);
							}
						}
					}
					else
					{
						if(docfiscais.IndicadorOperacao == IndicadorOperacaoEnum.Entrada) {
							// Besides filling the row, this appends it to
							// documentosFiscaisAnteriores, so later exits in this walk can use
							// this entry for confronto.
							PreecherDadosDocumentoEntrada(codigoLegalNaoInformado, documentosFiscaisAnteriores, docfiscais, ressarcimentoIcmsCat42Apuracao);
						}
						else {
							// The exit is priced at the balance before this line, because the
							// balance is updated only after the filler returns.
							PreecherDadosDocumentoSaida(cfopsSaidas, quantidadeSaldos, valorSuportadoTotal, codigoLegalNaoInformado, aliqIcmsEmissaoDoItemDaEntrada, documentosFiscaisAnteriores, docfiscais, ressarcimentoIcmsCat42Apuracao);
						}
					}

					// Updates the running balance with this line and stamps the resulting balance
					// on the row.
					CalcularSaldoEstoqueFiscal(ref quantidadeSaldos, ref valorSuportadoTotal, ressarcimentoIcmsCat42Apuracao);

					ressarcimentoDocumentos.Add(ressarcimentoIcmsCat42Apuracao);
				}

				// REGISTRO SALDOS
				PreecherRegistroSaldos(ressarcimentoCat42, item, quantidadeSaldosInicial, valorSuportadoInicial, quantidadeSaldos, valorSuportadoTotal);
			}

			return ressarcimentoDocumentos;
		}

		/// <summary>
		/// Adds entries and subtracts exits, then stores the new balance on the row. Example:
		/// balance qty 10 and value 50, then an exit of qty 4 bearing 20, gives qty 6, value 30 and
		/// unit 5. A zero or negative quantity gives unit 0.
		/// </summary>
		private static void CalcularSaldoEstoqueFiscal(ref decimal quantidadeSaldos, ref decimal valorSuportadoTotal, RessarcimentoIcmsCat42Apuracao documentofiscal)
		{
			quantidadeSaldos = quantidadeSaldos + documentofiscal.QuantidadeEntrada - documentofiscal.QuantidadeSaida;
			valorSuportadoTotal = valorSuportadoTotal + documentofiscal.ValorSuportadoEntrada - documentofiscal.ValorSuportadoSaida;

			documentofiscal.QuantidadeSaldo = quantidadeSaldos;
			documentofiscal.ValorSuportadoSaldo = valorSuportadoTotal;
			documentofiscal.ValorUnitarioSaldo = quantidadeSaldos > 0 ? valorSuportadoTotal / quantidadeSaldos : 0;
		}

		/// <summary>
		/// Records the item's opening and closing quantity and ICMS for this period. The closing
		/// values serve as the opening values of the next period through GetBySaldos.
		/// </summary>
		private static void PreecherRegistroSaldos(RessarcimentoIcmsCat42 ressarcimentoCat42, Item item, decimal quantidadeSaldosInicial, decimal valorSuportadoInicial, decimal quantidadeSaldos, decimal valorSuportadoTotal)
		{
			var registro = new RessarcimentoIcmsCat42RegistroSaldos
			{
				CodigoItem = item.ItemCode,
				DescricaoItem = item.Descricao,
				CodigoBarras = item.CodigoBarras,
				Unidade = item.Unidade,
				CodigoNcm = item.CodigoNcm,
				CodigoCest = item.Cest,
				AliquotaInterna = item.AliquotaIcms,
				QtdInicial = quantidadeSaldosInicial,
				IcmsTotalInicial = valorSuportadoInicial,
				QtdFinal = quantidadeSaldos,
				IcmsTotalFinal = valorSuportadoTotal,
			};

			ressarcimentoCat42.RessarcimentoIcmsCat42RegistroSaldosList.Add(registro);
		}

		/// <summary>
		/// The opening row carries only the balance. IndOper and CodLegal are set to -1, and it
		/// uses the SaldoInicial marker that the recalculation walk uses to pass the row through
		/// untouched.
		/// </summary>
		private static void PreecherDadosDocumentoSaldoInicial(RessarcimentoIcmsCat42 ressarcimentoCat42, List<RessarcimentoIcmsCat42Apuracao> ressarcimentoDocumentos, Item item, decimal quantidadeSaldos, decimal valorSuportadoTotal, decimal valorunitarioSaldos, int numeroOrdem)
		{
			var ressarcimentoiCat42Apuracao = new RessarcimentoIcmsCat42Apuracao();
			
			ressarcimentoiCat42Apuracao.EntidadeId = ressarcimentoCat42.EntidadeId;
			ressarcimentoiCat42Apuracao.PeriodoId = ressarcimentoCat42.PeriodoId;
			ressarcimentoiCat42Apuracao.DataMov = ressarcimentoCat42.DataInicial;
			ressarcimentoiCat42Apuracao.NumeroOrdemId = numeroOrdem;
			ressarcimentoiCat42Apuracao.IndOper = -1;
			ressarcimentoiCat42Apuracao.TipoDocumento = SaldoInicial;
			ressarcimentoiCat42Apuracao.Item = item.ItemCode;
			ressarcimentoiCat42Apuracao.Descricao = item.Descricao;
			ressarcimentoiCat42Apuracao.QuantidadeSaldo = quantidadeSaldos;
			ressarcimentoiCat42Apuracao.ValorUnitarioSaldo = valorunitarioSaldos;
			ressarcimentoiCat42Apuracao.ValorSuportadoSaldo = valorSuportadoTotal;
			ressarcimentoiCat42Apuracao.CodLegal = -1;

			ressarcimentoDocumentos.Add(ressarcimentoiCat42Apuracao);
		}
		
		/// <summary>
		/// Fills an exit row. Its borne ICMS is quantity times the current average unit balance,
		/// and its confronto value depends on the legal code. The refund is borne minus confronto,
		/// and a negative or zero difference is stored as a complement. The recalc branch reads the
		/// quantity and CFOP from the stored row instead of a movement.
		/// </summary>
		private void PreecherDadosDocumentoSaida(List<RessarcimentoICMSCat42CFOPSaidas> cfopsSaidas, decimal quantidadeSaldos, decimal valorSuportadoTotal, int codigoLegalNaoInformado, decimal AliquotaInternaIcmsItem, List<RessarcimentoIcmsCat42Apuracao> documentoFiscaisEntradasAnteriores, Movimento docfiscais, RessarcimentoIcmsCat42Apuracao documentofiscal, bool recalc = false)
		{
			if (recalc)
			{
				// In recalculation the stored row's CFOP is looked up again, so changes to the
				// exit CFOP configuration take effect.
				var codigoLegalterioSaida = GetCodigoLegalCfop(documentofiscal.CFOP, cfopsSaidas);
				decimal valorConforntoUnitario = 0m;
				documentofiscal.CodLegal = codigoLegalterioSaida;
				documentofiscal.QuantidadeSaida = documentofiscal.Quantidade;
				documentofiscal.ValorUnitarioSuportadoSaida = quantidadeSaldos > decimal.Zero ? valorSuportadoTotal / quantidadeSaldos : decimal.Zero;
				documentofiscal.ValorSuportadoSaida = documentofiscal.QuantidadeSaida * documentofiscal.ValorUnitarioSuportadoSaida;

				// As called during recalculation, the rate passed here is the row's stored
				// AliqIcmsConfronto, so that stored rate is kept.
				documentofiscal.AliqIcmsConfronto = AliquotaInternaIcmsItem;
				documentofiscal.ValorConfronto = GetValorConfronto(codigoLegalterioSaida, docfiscais, AliquotaInternaIcmsItem, documentoFiscaisEntradasAnteriores, out valorConforntoUnitario, documentofiscal, true);
				documentofiscal.ValorUnitarioConfronto = valorConforntoUnitario;

				// Only a positive legal code produces a difference. Example: balance 10 units
				// bearing 50 gives unit 5. An exit of 4 bears 20. A confronto of 12 gives a refund
				// of 8, while a confronto of 26 gives a complement of 6.
				var ressarcimento = codigoLegalterioSaida > 0 ? documentofiscal.ValorSuportadoSaida - documentofiscal.ValorConfronto : 0;

				if (ressarcimento > decimal.Zero)
				{
					documentofiscal.ValorRessarcimento = ressarcimento;
				}
				else
				{
					documentofiscal.ValorComplemento = Math.Abs(ressarcimento);
				}

				// For own-operation credit, the confronto value is also reported as the credit of
				// the own operation.
				if (codigoLegalterioSaida == (int) RessarcimentoICMSCat42LegalEnum.CreditoOperacaoPropria)
				{
					documentofiscal.ValorIcmsCreditoOperacaoPropria = documentofiscal.ValorConfronto;
				}
			}
			else
			{
				// On a fresh calculation the movement's CFOP decides the legal code, and 0 means
				// no exit CFOP is configured.
				var codigoLegalterioSaida = GetCodigoLegalCfop(docfiscais.Cfop, cfopsSaidas);
				decimal valorConforntoUnitario = 0m;
				documentofiscal.CodLegal = codigoLegalterioSaida;
				documentofiscal.QuantidadeSaida = docfiscais.InvQty;
				documentofiscal.ValorUnitarioSuportadoSaida = quantidadeSaldos > decimal.Zero ? valorSuportadoTotal / quantidadeSaldos : decimal.Zero;
				// The borne value is not rounded here, unlike confronto values for credit codes,
				// which are rounded to 2 places.
				documentofiscal.ValorSuportadoSaida = documentofiscal.QuantidadeSaida * documentofiscal.ValorUnitarioSuportadoSaida;
				documentofiscal.AliqIcmsConfronto = AliquotaInternaIcmsItem;
				documentofiscal.ValorConfronto = GetValorConfronto(codigoLegalterioSaida, docfiscais, AliquotaInternaIcmsItem, documentoFiscaisEntradasAnteriores, out valorConforntoUnitario, documentofiscal);

				documentofiscal.ValorUnitarioConfronto = valorConforntoUnitario;

				var ressarcimento = codigoLegalterioSaida > 0 ? documentofiscal.ValorSuportadoSaida - documentofiscal.ValorConfronto : 0;

				if (ressarcimento > decimal.Zero)
				{
					documentofiscal.ValorRessarcimento = ressarcimento;
				}
				else
				{
					documentofiscal.ValorComplemento = Math.Abs(ressarcimento);
				}

				//Credito de Operação Própria
				if (codigoLegalterioSaida == (int) RessarcimentoICMSCat42LegalEnum.CreditoOperacaoPropria)
				{
					documentofiscal.ValorIcmsCreditoOperacaoPropria = documentofiscal.ValorConfronto;
				}
			}

		}
		
		/// <summary>
		/// Fills a non-return entry row with its full borne ICMS and appends it to the list of
		/// earlier entries used for later exits' confronto. Both branches compute the unit value by
		/// dividing the ICMS total by the entry quantity.
		/// </summary>
		private static void PreecherDadosDocumentoEntrada(int codigoLegalNaoInformado, List<RessarcimentoIcmsCat42Apuracao> documentoFiscaisEntradasAnteriores, Movimento docfiscais, RessarcimentoIcmsCat42Apuracao documentofiscal, bool recalc = false)
		{

			if (recalc)
			{
				// Recalculation rebuilds the total from the row's stored ICMS, ST and anticipated
				// ST, so edits to those stored fields flow into the result. The entry quantity is
				// kept as stored.
				documentofiscal.CodLegal = codigoLegalNaoInformado;
				documentofiscal.ValorIcmsTotal = documentofiscal.ValorIcms + documentofiscal.ValorIcmsSt +
				                                 documentofiscal.ValorIcmsStAntecipado;
				documentofiscal.QuantidadeEntrada =
					documentofiscal.QuantidadeEntrada;
				documentofiscal.ValorUnitarioSuportadoEntrada =
					documentofiscal.QuantidadeEntrada > 0
						? documentofiscal.ValorIcmsTotal / documentofiscal.QuantidadeEntrada
						: 0;
				documentofiscal.ValorSuportadoEntrada = documentofiscal.ValorIcmsTotal;

				documentoFiscaisEntradasAnteriores.Add(documentofiscal);
			}
			else
			{
				documentofiscal.CodLegal = codigoLegalNaoInformado;

				documentofiscal.CodLegal = codigoLegalNaoInformado;

				// The effective emission ICMS and retained ST replace the highlighted values when
				// positive, matching the opening-balance walk.
				decimal valorDestacado = docfiscais.ValorICMSEfetivoEmissao > 0 ? docfiscais.ValorICMSEfetivoEmissao : docfiscais.ValorIcmsDestacado;
				
				decimal valorDestacadoSt = docfiscais.ICMSSTRetEmissao > 0 ? docfiscais.ICMSSTRetEmissao : docfiscais.ValorICMSSTDestacado;

				decimal valorDestacadoStAntecipado = docfiscais.ValorICMSStAntecipado > 0 ? docfiscais.ValorICMSStAntecipado : docfiscais.ValorICMSStAntecipado;

				// Example: ICMS 18, ST 30 and anticipated 0 with qty 6 give a total of 48, a unit
				// of 8, and 48 borne.
				documentofiscal.ValorIcmsTotal = valorDestacado + valorDestacadoSt + valorDestacadoStAntecipado;

				documentofiscal.QuantidadeEntrada = docfiscais.InvQty;

				documentofiscal.ValorUnitarioSuportadoEntrada = documentofiscal.QuantidadeEntrada > 0 ? documentofiscal.ValorIcmsTotal / documentofiscal.QuantidadeEntrada : 0;

				// The whole total is borne, unrounded, since the entry adds its full quantity to
				// the balance.
				documentofiscal.ValorSuportadoEntrada = documentofiscal.ValorIcmsTotal;

				documentoFiscaisEntradasAnteriores.Add(documentofiscal);
			}
		}
		

		/// <summary>
		/// Fills an exit that returns an entry as a negative entry. Its quantity is negated and
		/// priced at the referenced entry's unit value, so the balance drops by the returned
		/// quantity and its ICMS, and every confronto and refund field is zero.
		/// </summary>
		private static void PreencherDadosDevolucaoEntrada(int codigoLegalNaoInformado, Movimento docfiscais, RessarcimentoIcmsCat42Apuracao documentofiscal, RessarcimentoIcmsCat42Apuracao docRef)
		{
			documentofiscal.CodLegal = codigoLegalNaoInformado;

			// The recalculation walk passes no movement, so the quantity comes from the stored
			// row.
			if (docfiscais != null)
			{
				documentofiscal.QuantidadeEntrada = docfiscais.InvQty * -1;
			}
			else
			{
				documentofiscal.QuantidadeEntrada = documentofiscal.Quantidade * -1;
			}

			documentofiscal.ValorUnitarioSuportadoEntrada = docRef.ValorUnitarioSuportadoEntrada;

			// Example: returning 2 units of an entry with unit 8 gives an entry quantity of -2 and
			// a borne value of -16, and the balance falls by 2 units and 16.
			documentofiscal.ValorIcmsTotal = documentofiscal.QuantidadeEntrada * documentofiscal.ValorUnitarioSuportadoEntrada;
			documentofiscal.ValorSuportadoEntrada = documentofiscal.ValorIcmsTotal;

			documentofiscal.AliqIcmsConfronto = 0;
			documentofiscal.ValorConfronto = 0;
			documentofiscal.ValorUnitarioConfronto = 0;
			documentofiscal.ValorRessarcimento = 0;
			documentofiscal.ValorComplemento = 0;
			documentofiscal.ValorIcmsCreditoOperacaoPropria = 0;
		}
		
		/// <summary>
		/// Fills an entry that returns an exit as a negative exit. It inherits the referenced
		/// exit's borne unit, confronto unit and per-unit refund and complement, and its ICMS total
		/// is zero.
		/// </summary>
		private static void PreecherDadosDevolucaoSaida(Movimento docfiscais, RessarcimentoIcmsCat42Apuracao documentofiscal, RessarcimentoIcmsCat42Apuracao docRef)
		{
			documentofiscal.ValorIcmsTotal = 0;

			// On a fresh calculation the legal code is taken from the referenced exit. In
			// recalculation the row keeps its stored code and quantity source.
			if (docfiscais != null)
			{
				documentofiscal.CodLegal = docRef.CodLegal;
				documentofiscal.QuantidadeSaida = docfiscais.InvQty * -1;
			}
			else
			{
				documentofiscal.QuantidadeSaida = documentofiscal.Quantidade * -1;
				documentofiscal.CodLegal = documentofiscal.CodLegal;
			}

			// A negative exit quantity times the inherited unit makes a negative borne value, so
			// the later balance update adds the returned units back.
			documentofiscal.ValorUnitarioSuportadoSaida = docRef.ValorUnitarioSuportadoSaida;
			documentofiscal.ValorSuportadoSaida = documentofiscal.QuantidadeSaida * documentofiscal.ValorUnitarioSuportadoSaida;

			documentofiscal.AliqIcmsConfronto = docRef.AliqIcmsConfronto;
			documentofiscal.ValorUnitarioConfronto = docRef.ValorUnitarioConfronto;
			documentofiscal.ValorConfronto = documentofiscal.QuantidadeSaida * documentofiscal.ValorUnitarioConfronto;

			decimal itemRessarcimento = 0m;
			decimal itemComplemento = 0m;

			// Refund and complement are spread per unit of the referenced exit. Example: an exit
			// of 4 with refund 8 gives 2 per unit, so a return of 1 gets -2. When the reference
			// has no positive exit quantity, both are zero.
			if(docRef.QuantidadeSaida > decimal.Zero)
			{
				itemRessarcimento = docRef.ValorRessarcimento / docRef.QuantidadeSaida;

				itemComplemento = docRef.ValorComplemento / docRef.QuantidadeSaida;
			}

			documentofiscal.ValorRessarcimento = documentofiscal.QuantidadeSaida * itemRessarcimento;
			documentofiscal.ValorComplemento = documentofiscal.QuantidadeSaida * itemComplemento;
			// The own-operation credit mirrors the (negative) confronto only under the
			// own-operation credit code.
			documentofiscal.ValorIcmsCreditoOperacaoPropria = documentofiscal.CodLegal == (int) RessarcimentoICMSCat42LegalEnum.CreditoOperacaoPropria ? documentofiscal.ValorConfronto : 0;
		}
		
		/// <summary>
		/// Copies identification, participant, item, value and tax fields of a movement line into a
		/// row, then resets every totalizer and sets the legal code to the not-informed value. The
		/// direction-specific fillers rely on this reset.
		/// </summary>
		private void PreencherDadosBaseDocumento(RessarcimentoIcmsCat42 ressarcimentoCat42, List<ObjectId> objetosap, Item item, int codigoLegalNaoInformado, int numeroOrdem, Movimento docfiscais, RessarcimentoIcmsCat42Apuracao documentofiscal)
		{
			documentofiscal.EntidadeId = docfiscais.Entidade;
			documentofiscal.PeriodoId = ressarcimentoCat42.PeriodoId;
			documentofiscal.NumeroOrdemId = numeroOrdem;
			documentofiscal.IndOper = ((int)(docfiscais.IndicadorOperacao)).To<int>();
			
			documentofiscal.TipoDocumento = GetTipoDocumento(objetosap, docfiscais.ObjType, docfiscais.EspecieDoc);
			
			documentofiscal.ObjType = docfiscais.ObjType;
			documentofiscal.DocEntry = docfiscais.DocEntry;
			documentofiscal.DataMov = docfiscais.DataEntradaSaida;
			documentofiscal.Modelo = docfiscais.Model;
			documentofiscal.NumeroSerieEquipamento = docfiscais.NumeroSerieEquipamento;
			documentofiscal.Serie = docfiscais.SeriesStr;
			documentofiscal.Serial = docfiscais.Serial;
			documentofiscal.ChaveAcesso = docfiscais.ChaveNfe;

			// Every participant field is read through docfiscais.Participante, so a movement
			// without a participant cannot be processed.
			documentofiscal.Participante = docfiscais.Participante.Codigo.NoSimbols();
			documentofiscal.BPCode = docfiscais.CardCode;
			documentofiscal.BPName = docfiscais.CardName;
			documentofiscal.CNPJ = docfiscais.Cnpj;
			documentofiscal.CPF = docfiscais.Cpf;
			documentofiscal.SUFRAMA = docfiscais.Participante.Suframa;
			documentofiscal.IE = docfiscais.InscrEstadual;
			documentofiscal.UF = docfiscais.Estado;
			documentofiscal.PkAddres = "";
			documentofiscal.Municipio = docfiscais.CodigoIbgeMunicipio;

			documentofiscal.Endereco = docfiscais.Participante.Endereco;
			documentofiscal.Numero = docfiscais.Participante.Numero;
			documentofiscal.Complemento = docfiscais.Participante.Complemento;
			documentofiscal.Bairro = docfiscais.Participante.Bairro;
			documentofiscal.Cep = docfiscais.Participante.Cep;
			documentofiscal.Pais = docfiscais.Participante.CodigoPais;

			documentofiscal.CodIBGE = docfiscais.CodigoIbgeMunicipio;

			documentofiscal.SequencialItem = docfiscais.LineNum;
			documentofiscal.Item = item.ItemCode;
			documentofiscal.Descricao = item.Descricao;
			documentofiscal.Unidade = docfiscais.UnitMsr;
			documentofiscal.Quantidade = docfiscais.InvQty;
			documentofiscal.ValorUnitario = docfiscais.ValorUnitario;
			documentofiscal.ValorMercadorias = docfiscais.ValorMercadoria;
			documentofiscal.ValorContabil = docfiscais.ValorContabil;

			documentofiscal.CFOP = docfiscais.Cfop;

			//ICMS
			documentofiscal.BaseIcms = ObterValorBaseIcms(docfiscais);
			
			// The own-ICMS base, rate and value use the same emission gate, so all three come from
			// the emission set or all three from the highlighted set.
			documentofiscal.AliqIcms = ObterValorAliqIcms(docfiscais);
			
			documentofiscal.ValorIcms = ObterValorIcms(docfiscais);

			//ICMS ST Antecipado
			documentofiscal.BaseIcmsStAntecipado = docfiscais.BaseIcmsStAntecipado;
			documentofiscal.AliqIcmsStAntecipado = docfiscais.AliqIcmsStAntecipado;
			documentofiscal.ValorIcmsStAntecipado = docfiscais.ValorICMSStAntecipado;

			//ICMS ST
			documentofiscal.BaseIcmsSt = ObterValorBaseIcmsSt(docfiscais);
			
			documentofiscal.AliqIcmsSt = ObterValorAliquotaIcmsSt(docfiscais);
			
			documentofiscal.ValorIcmsSt = ObterValorIcmsSt(docfiscais);
			
			documentofiscal.MVASt = docfiscais.MVASt;

			// Totalizadores
			documentofiscal.CodLegal = codigoLegalNaoInformado;
			// Zeroing here means a return with no referenced document, or a line no filler
			// handles, leaves the balance and totals unchanged.
			documentofiscal.ValorIcmsTotal = 0;
			documentofiscal.QuantidadeEntrada = 0;
			documentofiscal.ValorUnitarioSuportadoEntrada = 0;
			documentofiscal.ValorSuportadoEntrada = 0;
			documentofiscal.QuantidadeSaida = 0;
			documentofiscal.ValorUnitarioSuportadoSaida = 0;
			documentofiscal.ValorSuportadoSaida = 0;
			documentofiscal.ValorRessarcimento = 0;
			documentofiscal.ValorComplemento = 0;
			documentofiscal.ValorIcmsCreditoOperacaoPropria = 0;
		}

		/// <summary>
		/// Uses reflection over T's public properties named ICMSSubSTEmissao, BaseICMSSTEmissao,
		/// ICMSSTRetEmissao and pSTEmissao. Names absent from T are simply not found.
		/// </summary>
		private bool VerificarSeDeveConsiderarCamposUsuarioICMSEmissao<T>(T mov)
		{
			var campos = typeof(T).GetProperties()
				.Where(prop =>
					prop.Name == "ICMSSubSTEmissao" ||
					prop.Name == "BaseICMSSTEmissao" ||
					prop.Name == "ICMSSTRetEmissao" ||
					prop.Name == "pSTEmissao");

			// True when any of the found properties converts to a number above zero. One positive
			// emission field switches all own-ICMS values to the emission set.
			return campos.Any(prop => Convert.ToDouble(prop.GetValue(mov)) > 0);
		}

		/// <summary>
		/// Checks a single named property, which must exist on T, for a value above zero.
		/// </summary>
		private bool VerificarSeDeveConsiderarCamposUsuarioICMSEmissao<T>(T mov, string nomeDoCampo)
		{
			return Convert.ToDecimal(typeof(T).GetProperties().FirstOrDefault(c => c.Name == nomeDoCampo).GetValue(mov)) > 0;
		}
		
		/// <summary>
		/// Base, rate and value of own ICMS each switch together on the same emission check, which
		/// keeps the row consistent.
		/// </summary>
		private decimal ObterValorBaseIcms(Movimento movimento)
		{
			return this.VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento)
				? movimento.BaseICMSEfetivoEmissao
				: movimento.BaseIcmsDestacado;
		}

		private decimal ObterValorAliqIcms(Movimento movimento)
		{
			return this.VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento)
				? movimento.AliqICMSEfetivoEmissao :
				movimento.AliqIcmsDestacado;
		}

		private decimal ObterValorIcms(Movimento movimento)
		{
			return this.VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento)
				? movimento.ValorICMSEfetivoEmissao
				: movimento.ValorIcmsDestacado;
		}

		/// <summary>
		/// Rate priority: the emission rate when the emission ST base is positive, then a positive
		/// anticipated rate, and otherwise the highlighted rate.
		/// </summary>
		private decimal ObterValorAliquotaIcmsSt(Movimento movimento)
		{
			if(this.VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento, "BaseICMSSTEmissao"))
			{
				return movimento.pSTEmissao;
			}
			
			if(movimento.AliqIcmsStAntecipado > 0)
			{
				return movimento.AliqIcmsStAntecipado;
			}
			
			return movimento.AliqIcmsStDestacado;
		}

		/// <summary>
		/// Base priority: the emission ST base when any emission field is positive, then a positive
		/// anticipated base, then BaseIcmsSt, falling back to the highlighted base when BaseIcmsSt
		/// is zero.
		/// </summary>
		private decimal ObterValorBaseIcmsSt(Movimento movimento)
		{
			if(this.VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento))
			{
				return movimento.BaseICMSSTEmissao;
			}
			
			if (movimento.BaseIcmsStAntecipado > 0)
			{
				return movimento.BaseIcmsStAntecipado;
			}

			if (movimento.BaseIcmsSt == 0)
			{
				return movimento.BaseIcmsStDestacado;
			}
			
			return movimento.BaseIcmsSt;
		}

		/// <summary>
		/// Value priority: positive retained emission ST, then positive anticipated ST, and
		/// otherwise the highlighted ST.
		/// </summary>
		private decimal ObterValorIcmsSt(Movimento movimento)
		{
			if (this.VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento, "ICMSSTRetEmissao"))
			{
				return movimento.ICMSSTRetEmissao;
			}
			
			if (movimento.ValorICMSStAntecipado > 0)
			{
				return movimento.ValorICMSStAntecipado;
			}

			return movimento.ValorICMSSTDestacado;
		}

		/// <summary>
		/// Stores the movement's base document references on the row. It then collects the rows
		/// that describe that base line, both rows built earlier in this run and rows already
		/// saved.
		/// </summary>
		private static List<RessarcimentoIcmsCat42Apuracao> ObterDocumentoReferenciaDevolucao(RessarcimentoIcmsCat42 ressarcimentoCat42, List<RessarcimentoIcmsCat42Apuracao> ressarcimentoDocumentos, Movimento docfiscais, RessarcimentoIcmsCat42Apuracao documentofiscal)
		{
			documentofiscal.BaseObjType = docfiscais.BaseType;
			documentofiscal.BaseDocEntry = docfiscais.BaseEntry;
			documentofiscal.BaseLineNum = docfiscais.BaseLineNum;

			//caso o documento de devolução já tenha sido salvo no create na array de resarcimento
			var documentosantesdasalvar = ressarcimentoDocumentos.Where(T0 => T0.ObjType == documentofiscal.BaseObjType && T0.DocEntry == documentofiscal.BaseDocEntry && T0.SequencialItem == documentofiscal.BaseLineNum);

			//caso o documento referenciado por uma devolução já foi salvo na tabela.
			var documentossalvos = DBGaldeZa.CreateObject<RessarcimentoIcmsCat42Apuracao>().GetByDocumento(ressarcimentoCat42.EntidadeId, documentofiscal.BaseObjType, documentofiscal.BaseDocEntry, documentofiscal.BaseLineNum);

			// In-memory matches come first and saved ones after. Since each match is applied in
			// turn, a saved match decides the values when both exist.
			return documentosantesdasalvar.Concat(documentossalvos).ToList();
		}

		/// <summary>
		/// A document is a return only by object type membership in the given list.
		/// </summary>
		private bool VerificaDocumentoDevolucao(int objType, int[] objectosdevolucao)
		{
			return objectosdevolucao.Contains(objType);
		}

		/// <summary>
		/// Selects the items to process: those with lines in the given documents for their
		/// establishment, or with a previous balance record. When the entity's CEST flag is set,
		/// items with an empty CEST are excluded first.
		/// </summary>
		private List<Item> GetItensDoResssarcimento(int entidadeId, List<Movimento> documentos, List<Item> items, List<RessarcimentoIcmsCat42RegistroSaldos> ressarcimentoRegistroSaldos)
		{
			var registroSaldos = ressarcimentoRegistroSaldos;
			var entidade = DBGaldeZa.GetByKey<Entidade>(entidadeId);
			var itens = items;
			if(entidade.RessarcimentoCat42SomenteItemComCest) {
				// Removes from the caller's list. Only an exact empty string is removed, so a null
				// CEST stays.
				itens.RemoveAll(m => m.CestItem == string.Empty);
			}

			Func<Item, bool> itemComSaldos = item => registroSaldos.Any(m => m.CodigoItem == item.Codigo);
			
			// Lines are grouped by entity and item once, so each item check scans groups rather
			// than every line.
			var documentosAgrupado = documentos.AsParallel().GroupBy(c => new { c.Entidade, c.Item }).ToArray();
			Func<Item, bool> ItemQueEstaDocumentos = item => documentosAgrupado.Any(m => m.Key.Entidade == item.EstabelecimentoId && m.Key.Item == item.Codigo);

			// The parallel query is not ordered, so the order in which items are processed, and
			// thus of their rows in the output list, can differ between runs.
			var itemQueEstaSendoUsadosNosDocumentos = itens.AsParallel().Where(item => ItemQueEstaDocumentos.Invoke(item) || itemComSaldos.Invoke(item)).ToList();
			return itemQueEstaSendoUsadosNosDocumentos;
		}

		/// <summary>
		/// Builds the document type text as the species, a dash, and the short name of the matching
		/// object. With no objects at all it returns an empty string.
		/// </summary>
		private string GetTipoDocumento(List<ObjectId> objetosap, int objType, string especieDoc)
		{
			var tipoDocumento = string.Empty;
			
			if(!(objetosap.Any()))
			{
				return tipoDocumento;
			}

			// The highest short name among objects with this code is used. When no object matches,
			// Max over an empty string sequence gives null, so the text ends in a bare dash.
			var description = objetosap.Where(c => c.Code == objType).Max(c => c.ShortName);
			
			tipoDocumento = especieDoc + " - " + description;

			return tipoDocumento;
		}

		/// <summary>
		/// Returns the confronto value of an exit and, through valorunitarioicms, its unit value.
		/// Credit codes use earlier entries' unit ICMS times the exit quantity. The return codes
		/// apply the rate to the line's ICMS base, or to its goods value when the base is zero. Any
		/// other code returns zero for both.
		/// </summary>
		private decimal GetValorConfronto(int codigoLegal, Movimento docfiscais, decimal AliqIcms, List<RessarcimentoIcmsCat42Apuracao> docfiscaisanteriores, out decimal valorunitarioicms, RessarcimentoIcmsCat42Apuracao ressarcimentoIcmsCat42Apuracao, bool recalc = false)
		{
			if (recalc)
			{
				decimal valor = 0;
				valorunitarioicms = 0;

				// The recalc branch repeats the fresh logic but reads quantity, base and goods
				// value from the stored row instead of the movement.
				var rn = codigoLegal == (int)RessarcimentoICMSCat42LegalEnum.NaoInformado;
				var cn = codigoLegal == (int)RessarcimentoICMSCat42LegalEnum.CreditoOperacaoPropria;
				var ca = codigoLegal == (int)RessarcimentoICMSCat42LegalEnum.CreditoAquisicoes;
				var denc = codigoLegal == (int)RessarcimentoICMSCat42LegalEnum.DevolucaoEntradasNaoConsideradas;
				var dec = codigoLegal == (int)RessarcimentoICMSCat42LegalEnum.DevolucaoEntradasConsideradas;

				// The not-informed code gives no confronto at all.
				if(rn) {
					return 0;
				}

				if (cn || ca) {
					valorunitarioicms = GetValorUnitarioConfronto(docfiscais, docfiscaisanteriores, ressarcimentoIcmsCat42Apuracao, true);
					// Rounded to 2 places, unlike the return-code values below.
					valor = (Math.Round((ressarcimentoIcmsCat42Apuracao.QuantidadeSaida * valorunitarioicms), 2));
				}
				else if(denc || dec) {
					// Example: base 200 and rate 18 give 36, and with quantity 4 the unit is 9.
					if(ressarcimentoIcmsCat42Apuracao.BaseIcms > decimal.Zero) {
						valor = ressarcimentoIcmsCat42Apuracao.BaseIcms * (AliqIcms / 100);
						valorunitarioicms = valor / ressarcimentoIcmsCat42Apuracao.Quantidade;
					}
					else {
						valor = ressarcimentoIcmsCat42Apuracao.ValorMercadorias * (AliqIcms / 100);
						valorunitarioicms = valor / ressarcimentoIcmsCat42Apuracao.Quantidade;
					}
				}

				return valor;
			}
			else
			{
				decimal valor = 0;
				valorunitarioicms = 0;

				var rn = codigoLegal == (int)RessarcimentoICMSCat42LegalEnum.NaoInformado;
				var cn = codigoLegal == (int)RessarcimentoICMSCat42LegalEnum.CreditoOperacaoPropria;
				var ca = codigoLegal == (int)RessarcimentoICMSCat42LegalEnum.CreditoAquisicoes;
				var denc = codigoLegal == (int)RessarcimentoICMSCat42LegalEnum.DevolucaoEntradasNaoConsideradas;
				var dec = codigoLegal == (int)RessarcimentoICMSCat42LegalEnum.DevolucaoEntradasConsideradas;

				if (rn)
				{
					return 0;
				}

				if (cn || ca)
				{
					valorunitarioicms = GetValorUnitarioConfronto(docfiscais, docfiscaisanteriores, ressarcimentoIcmsCat42Apuracao);
					valor = (Math.Round((docfiscais.InvQty * valorunitarioicms), 2));
				}
				else if (denc || dec)
				{
					// Example: base 100 and rate 18 give 18, and with an invoiced quantity of 3
					// the unit is 6. The rate is the item's internal rate passed in by the caller.
					if (docfiscais.BaseIcms > decimal.Zero)
					{
						valor = docfiscais.BaseIcms * (AliqIcms / 100);
						valorunitarioicms = valor / docfiscais.InvQty;
					}
					else
					{
						valor = docfiscais.ValorMercadoria * (AliqIcms / 100);
						valorunitarioicms = valor / docfiscais.InvQty;
					}
				}

				return valor;
			}
		}

		/// <summary>
		/// Picks the own-ICMS unit value of one earlier entry dated on or before the exit. It walks
		/// from the newest entry back and stops at the first whose quantity covers the exit
		/// quantity, or ends at the oldest when none does.
		/// </summary>
		private decimal GetValorUnitarioConfronto(Movimento doc, List<RessarcimentoIcmsCat42Apuracao> docfiscaisanteriores, RessarcimentoIcmsCat42Apuracao ressarcimentoIcmsCat42Apuracao, bool recalc = false)
		{
			if (recalc)
			{
				var valorconfronto = 0m;
				var qtdStatemant = ressarcimentoIcmsCat42Apuracao.Quantidade;
				var qtdDocumento = 0m;
				var totalIcms = 0m;

				// Only entries dated on or before the exit take part. Entries added during this
				// walk join the ones loaded for earlier periods.
				foreach (var documento in docfiscaisanteriores.Where(c => c.DataMov <= ressarcimentoIcmsCat42Apuracao.DataMov)
					.OrderByDescending(c => c.DataMov))
				{
					qtdDocumento = documento.Quantidade;
					totalIcms = documento.ValorIcms;

					// Example: an exit of 5 with entries, newest first, of qty 3 and ICMS 9 and
					// then qty 10 and ICMS 40 stops at the second, giving unit 4.
					if (qtdDocumento >= qtdStatemant)
					{
						break;
					}
				}

				// With no candidate entry, or one of zero quantity, the unit value is zero, so
				// credit-code confronto becomes zero.
				if (qtdDocumento > decimal.Zero)
				{
					valorconfronto = totalIcms / qtdDocumento;
				}

				return valorconfronto;
			}
			else
			{
				var valorconfronto = 0m;
				// The fresh branch compares against the movement's Qtd, while the stored row's
				// Quantidade is used in recalculation.
				var qtdStatemant = doc.Qtd;
				var qtdDocumento = 0m;
				var totalIcms = 0m;

				foreach (var documento in docfiscaisanteriores.Where(c => c.DataMov <= doc.DataEntradaSaida)
					.OrderByDescending(c => c.DataMov))
				{
					qtdDocumento = documento.Quantidade;
					totalIcms = documento.ValorIcms;

					if (qtdDocumento >= qtdStatemant)
					{
						break;
					}
				}

				if (qtdDocumento > decimal.Zero)
				{
					valorconfronto = totalIcms / qtdDocumento;
				}

				return valorconfronto;
			}
		}

		/// <summary>
		/// Maps a CFOP to the legal code configured for exits. With no exit configuration at all,
		/// it returns 0, and no refund or complement is computed.
		/// </summary>
		private int GetCodigoLegalCfop(string cfop, List<RessarcimentoICMSCat42CFOPSaidas> cfopsSaidas)
		{
			var codigolegal = 0;
			if (!cfopsSaidas.Any())
			{
				return codigolegal;
			}

			// When a CFOP appears with several codes, the highest code wins.
			codigolegal = cfopsSaidas.Where(c => c.Cfop == cfop).Max(c => c.CodLegal);

			return codigolegal;
		}

		/// <summary>
		/// Loads the entity's entries from DataBuscaInicial to DataFinal. Only in period mode does
		/// it also load exits, and those start at DataInicial. The walks re-sort, so the combined
		/// order does not matter.
		/// </summary>
		private static List<Movimento> GetMoviments(RessarcimentoIcmsCat42 ressarcimentoCat42, bool apuracaosaldoinical)
		{
			var repositorio = new MovimentoRepositorio();

			var entradas = new List<Movimento>();
			var saidas = new List<Movimento>();

			if (apuracaosaldoinical)
			{
				// Both modes read entries over the same window. The opening-balance mode simply
				// leaves the exit list empty.
				entradas = repositorio.GetAll(ressarcimentoCat42.EntidadeId, IndicadorOperacaoEnum.Entrada, ressarcimentoCat42.DataBuscaInicial, ressarcimentoCat42.DataFinal);
			}
			else
			{
				entradas = repositorio.GetAll(ressarcimentoCat42.EntidadeId, IndicadorOperacaoEnum.Entrada, ressarcimentoCat42.DataBuscaInicial, ressarcimentoCat42.DataFinal);
				saidas = repositorio.GetAll(ressarcimentoCat42.EntidadeId, IndicadorOperacaoEnum.Saida, ressarcimentoCat42.DataInicial, ressarcimentoCat42.DataFinal);
			}

			entradas.AddRange(saidas);

			return entradas;
		}

		/// <summary>
		/// Persists the calculation. A new record also gets a closed history entry first, so a
		/// closed entry is written only on the first save.
		/// </summary>
		public void Save(RessarcimentoIcmsCat42 ressarcimentoCat42) {
			if(ressarcimentoCat42.StateRecord == eState.New) {
				var ressarcimentoIcmsCat42ApuracaoHist = ObterRessarcimentoIcmsCat42ApuracaoHist(DBGaldeZa.CreateObject<RessarcimentoIcmsCat42Apuracao>(), HistTypeEnum.Closed, "Apuração Fechada.");
				ressarcimentoCat42.RessarcimentoIcmsCat42ApuracaoHists.Add(ressarcimentoIcmsCat42ApuracaoHist);
			}
			DBGaldeZa.Save(ressarcimentoCat42);
		}

		/// <summary>
		/// Builds a history entry from a row's identifying and ICMS fields plus a type and message.
		/// Callers here pass freshly created rows, so only the type and message carry meaning.
		/// </summary>
		public RessarcimentoIcmsCat42ApuracaoHist ObterRessarcimentoIcmsCat42ApuracaoHist(RessarcimentoIcmsCat42Apuracao ressarcimentoIcmsCat42Apuracao, HistTypeEnum histTypeEnum, string msg) {
			var ressarcimentoIcmsCat42ApuracaoHist = DBGaldeZa.CreateObject<RessarcimentoIcmsCat42ApuracaoHist>();
			ressarcimentoIcmsCat42ApuracaoHist.IndOper = ressarcimentoIcmsCat42Apuracao.IndOper;
			ressarcimentoIcmsCat42ApuracaoHist.ObjType = ressarcimentoIcmsCat42Apuracao.ObjType;
			ressarcimentoIcmsCat42ApuracaoHist.DocEntry = ressarcimentoIcmsCat42Apuracao.DocEntry;
			ressarcimentoIcmsCat42ApuracaoHist.TipoDocumento = ressarcimentoIcmsCat42Apuracao.TipoDocumento;
			ressarcimentoIcmsCat42ApuracaoHist.NumeroOrdemId = ressarcimentoIcmsCat42Apuracao.NumeroOrdemId;
			ressarcimentoIcmsCat42ApuracaoHist.ItemCode = ressarcimentoIcmsCat42Apuracao.Item;
			ressarcimentoIcmsCat42ApuracaoHist.ItemName = ressarcimentoIcmsCat42Apuracao.Descricao;
			ressarcimentoIcmsCat42ApuracaoHist.Message = msg;
			ressarcimentoIcmsCat42ApuracaoHist.TipoHist = (int)histTypeEnum;
			ressarcimentoIcmsCat42ApuracaoHist.BaseIcms = ressarcimentoIcmsCat42Apuracao.BaseIcms;
			ressarcimentoIcmsCat42ApuracaoHist.AliqIcms = ressarcimentoIcmsCat42Apuracao.AliqIcms;
			ressarcimentoIcmsCat42ApuracaoHist.ValorIcms = ressarcimentoIcmsCat42Apuracao.ValorIcms;
			ressarcimentoIcmsCat42ApuracaoHist.BaseIcmsSt = ressarcimentoIcmsCat42Apuracao.BaseIcmsSt;
			ressarcimentoIcmsCat42ApuracaoHist.ValorIcmsSt = ressarcimentoIcmsCat42Apuracao.ValorIcmsSt;
			ressarcimentoIcmsCat42ApuracaoHist.AliqIcmsSt = ressarcimentoIcmsCat42Apuracao.AliqIcmsSt;
			ressarcimentoIcmsCat42ApuracaoHist.BaseIcmsStAntecipado = ressarcimentoIcmsCat42Apuracao.BaseIcmsStAntecipado;
			ressarcimentoIcmsCat42ApuracaoHist.AliqIcmsStAntecipado = ressarcimentoIcmsCat42Apuracao.AliqIcmsStAntecipado;
			ressarcimentoIcmsCat42ApuracaoHist.ValorIcmsStAntecipado = ressarcimentoIcmsCat42Apuracao.ValorIcmsStAntecipado;
			ressarcimentoIcmsCat42ApuracaoHist.ValorIcmsTotal = ressarcimentoIcmsCat42Apuracao.ValorIcmsTotal;
			ressarcimentoIcmsCat42ApuracaoHist.AliqIcmsConfronto = ressarcimentoIcmsCat42Apuracao.AliqIcmsConfronto;
			ressarcimentoIcmsCat42ApuracaoHist.ChaveAcesso = ressarcimentoIcmsCat42Apuracao.ChaveAcesso;
			return ressarcimentoIcmsCat42ApuracaoHist;
		}

		/// <summary>
		/// Recomputes an existing calculation from its stored rows instead of movements.
		/// Renumbering runs before validation, so rows are renumbered even when validation then
		/// throws.
		/// </summary>
		public void RecalcularRessarcimentoCat42(RessarcimentoIcmsCat42 ressarcimentoCat42, string companyDB)
		{
			//Reordenar número de ordem dos itens para que seja sequencial. 
			ReordenarNumeroOrdem(ressarcimentoCat42.RessarcimentoIcmsCat42DocumentoFiscalList.Where(c => c.StateRecord != eState.Deleted).ToList());
			
			if(ressarcimentoCat42.PeriodoId == 0) {
				throw new Exception("Favor selecionar um período de apuração.");
			}

			var apuarSaldoInicial = ressarcimentoCat42.ressarcimentoStFinalidadeEnum == RessarcimentoICMSCat42FinalidadeEnum.ApurarSaldoInicial;

			if(apuarSaldoInicial) {
				// The single-opening-balance rule is checked only when the record is not already
				// closed. Recalculating a closed opening-balance record is therefore not blocked,
				// which it otherwise would be, itself included.
				if(ressarcimentoCat42.RessarcimentoStStatusEnum != RessarcimentoICMSCat42StatusEnum.Fechado) {
					VerificaExisteRessarcimentoSaldoInical(ressarcimentoCat42.EntidadeId, ressarcimentoCat42.DataInicial, ressarcimentoCat42.DataFinal);
				}

				if(ressarcimentoCat42.InventarioFiscalId == 0) {
					throw new Exception("Inventário Fiscal não foi informado");
				}
			}

			// Unlike a fresh calculation, there is no duplicate-period check here, because the
			// record being recalculated already exists.
			if(apuarSaldoInicial) {
				RecalcularSaldoInicialRessarcimento(ressarcimentoCat42, companyDB);
			} else {
				RecalcularApuracaoRessarcimento(ressarcimentoCat42, companyDB);
			}

			CalcularTotaisResssarcimentos(ressarcimentoCat42);

			// The status is set in memory only. Saving is left to the caller.
			ressarcimentoCat42.RessarcimentoStStatusEnum = RessarcimentoICMSCat42StatusEnum.Fechado;
		}

		/// <summary>
		/// Reruns the period walk over stored rows, grouped by item. Opening rows pass through,
		/// entries are rebuilt from stored tax values, exits are repriced against the running
		/// balance, and returns are re-linked. Rows are changed in place, and a fresh balance
		/// record replaces each old one.
		/// </summary>
		private void RecalcularApuracaoRessarcimento(RessarcimentoIcmsCat42 ressarcimentoCat42, string companyDB)
		{
			var registroSaldos = DBGaldeZa.CreateObject<RessarcimentoIcmsCat42RegistroSaldos>().GetBySaldos(ressarcimentoCat42.EntidadeId, ressarcimentoCat42.DataInicial, ressarcimentoCat42.DataFinal);
			var cfopsEntrada = DBGaldeZa.GetAll<RessarcimentoICMSCat42CFOPEntradas>().Where(c => c.EntityId == ressarcimentoCat42.EntidadeId).ToList();
			var cfopsSaidas = DBGaldeZa.GetAll<RessarcimentoICMSCat42CFOPSaidas>().Where(c => c.EntityId == ressarcimentoCat42.EntidadeId).ToList();

			// Old balance records are marked Deleted rather than removed, so the data layer can
			// delete them. New records are then added to the same list.
			ressarcimentoCat42.RessarcimentoIcmsCat42RegistroSaldosList.ForEach(c => c.StateRecord = eState.Deleted);

			// This grouping does not skip Deleted rows, so an item whose rows are all deleted
			// still gets a balance record built from its opening balance alone.
			var documentosagrupadospoitem = ressarcimentoCat42.RessarcimentoIcmsCat42DocumentoFiscalList
				.OrderBy(c => c.NumeroOrdemId)
				.GroupBy(c => c.Item);

			var ressarcimentoDocumentos = new List<RessarcimentoIcmsCat42Apuracao>();

			foreach(var ressarcimentoIcmsCat42ApuracaoList in documentosagrupadospoitem)
			{
				var numeroOrdem = 10;
				decimal quantidadeSaldos = 0;
				decimal valorSuportadoInicial = 0;
				decimal quantidadeSaldosInicial = 0;
				decimal valorSuportadoTotal = 0;
				decimal valorunitarioSaldos = 0;
				const int codigoLegalNaoInformado = -1;
				// The item's rate from the database feeds only the balance record. Exits keep
				// their stored confronto rate.
				var aliqIcmsEmissaoDoItemDaEntrada = ObterIcmsItem(companyDB, ressarcimentoIcmsCat42ApuracaoList.Key);

				// Sorted by date only. LINQ's OrderBy is stable, so same-day rows keep their order
				// in the stored list.
				var documentosDoItemDesordenados = ressarcimentoCat42.RessarcimentoIcmsCat42DocumentoFiscalList
					.Where(c => c.Item == ressarcimentoIcmsCat42ApuracaoList.Key && c.StateRecord != eState.Deleted).OrderBy(c => c.DataMov);
				var entradaDesordeado = documentosDoItemDesordenados.Any(c => c.IndOper == IndicadorOperacaoEnum.Saida.To<int>());

				var documentosFiscaisAnteriores = new List<RessarcimentoIcmsCat42Apuracao>();
				if (entradaDesordeado) {
					documentosFiscaisAnteriores = DBGaldeZa.CreateObject<RessarcimentoIcmsCat42Apuracao>().GetByDocumentosAnteriores(ressarcimentoCat42.EntidadeId, numeroOrdem, ((int)IndicadorOperacaoEnum.Entrada).To<int>(), ressarcimentoIcmsCat42ApuracaoList.Key, ressarcimentoCat42.DataInicial, ObjectosDevolucao);
				}

				// QUANTIDADE SALDO INICIAL
				quantidadeSaldosInicial = registroSaldos.Where(c => c.CodigoItem == ressarcimentoIcmsCat42ApuracaoList.Key).Sum(c => c.QtdFinal);
				// Unlike the fresh walk, a negative opening quantity is not clamped to zero here.
				quantidadeSaldos = quantidadeSaldosInicial;

				// VALOR SUPORTADO INICIAL
				valorSuportadoInicial = registroSaldos.Where(c => c.CodigoItem == ressarcimentoIcmsCat42ApuracaoList.Key).Sum(c => c.IcmsTotalFinal);
				valorSuportadoTotal = valorSuportadoInicial;

				valorunitarioSaldos = quantidadeSaldos > 0 ? valorSuportadoTotal / quantidadeSaldos : 0;

				foreach (var docfiscais in documentosDoItemDesordenados)
				{
					// Opening rows are kept as they are and do not move the balance, since the
					// balance already starts from the stored balance records.
					if (docfiscais.TipoDocumento.Equals(SaldoInicial)) {
						ressarcimentoDocumentos.Add(docfiscais);
						continue;
					}
					// The stored confronto rate is captured before the fillers run and is passed
					// back to the exit filler, which keeps the rate.
					var aliqIcmsConfronto = docfiscais.AliqIcmsConfronto;
					var isDevolucao = VerificaDocumentoDevolucao(docfiscais.ObjType, ObjectosDevolucao);

					if (isDevolucao) {
						var documentosReferenciados = ObterDocumentoReferenciaDevolucaoRecalc(ressarcimentoCat42, ressarcimentoDocumentos, docfiscais);
						if(docfiscais.IndOper == IndicadorOperacaoEnum.Entrada.To<int>()) {
							foreach(var doc in documentosReferenciados) {
								PreecherDadosDevolucaoSaida(null, docfiscais, doc);
							}
						}
						else{
							foreach(var doc in documentosReferenciados) {
								PreencherDadosDevolucaoEntrada(codigoLegalNaoInformado, null, docfiscais, doc);
							}
						}
					}
					else {
						if(docfiscais.IndOper == IndicadorOperacaoEnum.Entrada.To<int>()) {
							// The row's own legal code is passed, so a stored entry keeps its
							// code.
							PreecherDadosDocumentoEntrada(docfiscais.CodLegal, documentosFiscaisAnteriores, null, docfiscais, true);
						}
						else {
							// No movement is passed, so the exit filler reads quantity and CFOP
							// from the stored row.
							PreecherDadosDocumentoSaida(cfopsSaidas, quantidadeSaldos, valorSuportadoTotal, codigoLegalNaoInformado, aliqIcmsConfronto, documentosFiscaisAnteriores, null, docfiscais, recalc: true);
						}
					}

					CalcularSaldoEstoqueFiscal(ref quantidadeSaldos, ref valorSuportadoTotal, docfiscais);

					// Collected rows serve only as in-memory matches for later returns. The stored
					// list itself was already changed in place.
					ressarcimentoDocumentos.Add(docfiscais);
				}
				// REGISTRO SALDOS
				PreecherRegistroSaldosRecalc(ressarcimentoCat42, aliqIcmsEmissaoDoItemDaEntrada, quantidadeSaldosInicial, valorSuportadoInicial, quantidadeSaldos, valorSuportadoTotal, ressarcimentoIcmsCat42ApuracaoList.Key, companyDB);
			}
		}

		/// <summary>
		/// Finds the rows behind a stored return using the base references saved on the row, from
		/// rows processed earlier in this run and from saved rows.
		/// </summary>
		private static List<RessarcimentoIcmsCat42Apuracao> ObterDocumentoReferenciaDevolucaoRecalc(RessarcimentoIcmsCat42 ressarcimentoCat42, List<RessarcimentoIcmsCat42Apuracao> ressarcimentoDocumentos, RessarcimentoIcmsCat42Apuracao documentofiscal)
		{
			//caso o documento de devolução já tenha sido salvo no create na array de resarcimento
			var documentosantesdasalvar = ressarcimentoDocumentos.Where(T0 => T0.ObjType == documentofiscal.BaseObjType && T0.DocEntry == documentofiscal.BaseDocEntry && T0.SequencialItem == documentofiscal.BaseLineNum);

			//caso o documento referenciado por uma devolução já foi salvo na tabela.
			var documentossalvos = DBGaldeZa.CreateObject<RessarcimentoIcmsCat42Apuracao>().GetByDocumento(ressarcimentoCat42.EntidadeId, documentofiscal.BaseObjType, documentofiscal.BaseDocEntry, documentofiscal.BaseLineNum);

			return documentosantesdasalvar.Concat(documentossalvos).ToList();
		}

		/// <summary>
		/// Renumbers each item's rows 1, 2 and onward in their current order, closing gaps and
		/// breaking ties, while leaving number-0 opening rows untouched. Example: 0, 1, 3, 4
		/// becomes 0, 1, 2, 3, and 1, 1 becomes 1, 2.
		/// </summary>
		private void ReordenarNumeroOrdem(List<RessarcimentoIcmsCat42Apuracao> ressarcimentoIcmsCat42ApuracaoList)
		{
			var documentosagrupadospoitem = ressarcimentoIcmsCat42ApuracaoList.Where(c => c.StateRecord != eState.Deleted)
				.OrderBy(c => c.NumeroOrdemId)
				.GroupBy(c => c.Item);
				
			foreach(var row in documentosagrupadospoitem) {
				var numeroOrdem = 0;
				foreach(var itemDocumento in row) {
					//Área para reordenar os documentos
					if (itemDocumento.NumeroOrdemId != 0) {
						// A row is renumbered when it does not directly follow the previous
						// number, and the counter then follows the new number.
						if((itemDocumento.NumeroOrdemId - 1) != numeroOrdem) {
							itemDocumento.NumeroOrdemId = numeroOrdem + 1;
							numeroOrdem = itemDocumento.NumeroOrdemId;
						}
						else {
							numeroOrdem = itemDocumento.NumeroOrdemId;
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds a balance record for a recalculated item, reading its code, name, barcode and
		/// unit from the item object of companyDB, and its CEST and NCM from ObterItemNCMCest.
		/// </summary>
		private static void PreecherRegistroSaldosRecalc(RessarcimentoIcmsCat42 ressarcimentoCat42, decimal aliquotaIcms, decimal quantidadeSaldosInicial, decimal valorSuportadoInicial, decimal quantidadeSaldos, decimal valorSuportadoTotal, string itemCode, string companyDB)
		{
			var registro = new RessarcimentoIcmsCat42RegistroSaldos();
			var item = new Obberel.DI.B1.Itens.Item(companyDB);
			item.GetByKey(itemCode);
			registro.CodigoItem = item.ItemCode;
			registro.DescricaoItem = item.ItemName;
			registro.CodigoBarras = item.CodeBars;
			registro.Unidade = item.InvntryUom;
			var itemIncmsCest = ObterItemNCMCest(companyDB, itemCode);
			// The lookup always returns one pair, with CEST as key and NCM as value. Both are
			// empty when the item is not found or the query fails.
			registro.CodigoCest = itemIncmsCest.First().Key;
			registro.CodigoNcm = itemIncmsCest.First().Value;
			registro.AliquotaInterna = aliquotaIcms;
			registro.QtdInicial = quantidadeSaldosInicial;
			registro.IcmsTotalInicial = valorSuportadoInicial;
			registro.QtdFinal = quantidadeSaldos;
			registro.IcmsTotalFinal = valorSuportadoTotal;

			ressarcimentoCat42.RessarcimentoIcmsCat42RegistroSaldosList.Add(registro);
		}

		/// <summary>
		/// Reruns the opening-balance allocation over stored rows: each item's inventory quantity
		/// is reallocated to its stored entries in stored order, and the ICMS total is rebuilt from
		/// the stored tax fields. Balance records are replaced for items with positive inventory.
		/// </summary>
		private void RecalcularSaldoInicialRessarcimento(RessarcimentoIcmsCat42 ressarcimentoCat42, string companyDB) {
			var ressarcimentoDocumentos = new List<RessarcimentoIcmsCat42Apuracao>();

			var cfopsEntrada = DBGaldeZa.GetAll<RessarcimentoICMSCat42CFOPEntradas>().Where(c => c.EntityId == ressarcimentoCat42.EntidadeId).ToList();

			var objetosap = DBGaldeZa.GetAll<ObjectId>();

			var inventarioFiscalItems = DBGaldeZa.GetAll<InventarioFiscalItem>(new KeyValuePair<string, object>(InventarioFiscalItem.FieldsName.InventarioFiscalId, ressarcimentoCat42.InventarioFiscalId));

			var registroSaldos = new List<RessarcimentoIcmsCat42RegistroSaldos>();

			// Stored order follows NumeroOrdemId, which the original walk assigned newest entry
			// first, so the allocation order is the same.
			var documentosagrupadospoitem = ressarcimentoCat42.RessarcimentoIcmsCat42DocumentoFiscalList
				.Where(c => c.StateRecord != eState.Deleted)
				.OrderBy(c => c.NumeroOrdemId)
				.GroupBy(c => c.Item);

			// Every old balance record is marked Deleted. Items skipped below for lack of
			// inventory therefore end up without a balance record.
			ressarcimentoCat42.RessarcimentoIcmsCat42RegistroSaldosList.ForEach(c => c.StateRecord = eState.Deleted);
			
			foreach(var ressarcimentoIcmsCat42ApuracaoList in documentosagrupadospoitem) {
				decimal quantidadeSaldos = 0;
				decimal valorSuportadoInicial = 0;
				decimal quantidadeSaldosInicial = 0;
				decimal quantidadeInventario = 0;
				decimal quantidadeSaldoEstoqueFiscal = 0;
				decimal valorSuportadoTotal = 0;
				const int codigoLegalNaoInformado = -1;
				var aliqIcmsEmissaoDoItemDaEntrada = ObterIcmsItem(companyDB, ressarcimentoIcmsCat42ApuracaoList.Key);

				var ressarcimentoDocumento = new RessarcimentoIcmsCat42Apuracao();

				// QUANTIDADE SALDO INICIAL
				quantidadeInventario = inventarioFiscalItems
					.Where(c => c.Item == ressarcimentoIcmsCat42ApuracaoList.Key).Sum(c => c.Qtd);

				// Items with no positive inventory are skipped, and their rows keep their stored
				// values.
				if (quantidadeInventario <= 0m)
				{
					continue;
				}

				// DEFINIR O SALDO DA UF
				quantidadeSaldos = quantidadeInventario;

				// APURAR SALDO INICIAL
				foreach (var docfiscais in ressarcimentoIcmsCat42ApuracaoList)
				{
					// Once the inventory is used up, later rows are not visited and keep their
					// stored values.
					if (quantidadeSaldos <= 0m)
					{
						break;
					}
					
					// The total is rebuilt from the row's stored ICMS, ST and anticipated ST
					// rather than from a movement.
					docfiscais.ValorIcmsTotal = docfiscais.ValorIcms + docfiscais.ValorIcmsSt + docfiscais.ValorIcmsStAntecipado;

					// This uses the same allocation rule and rounding as the fresh walk: full
					// quantity while the inventory covers it, then the remaining quantity priced
					// at the full line's unit value.
					if (quantidadeSaldos >= docfiscais.Quantidade) {
						quantidadeSaldos -= docfiscais.Quantidade;
						docfiscais.QuantidadeEntrada = docfiscais.Quantidade;
						docfiscais.ValorUnitarioSuportadoEntrada = docfiscais.Quantidade > 0 ? docfiscais.ValorIcmsTotal / docfiscais.Quantidade : 0;
						
						docfiscais.ValorSuportadoEntrada = Math.Round((docfiscais.QuantidadeEntrada * docfiscais.ValorUnitarioSuportadoEntrada), 2);
					} else {
						docfiscais.QuantidadeEntrada = quantidadeSaldos;
						docfiscais.ValorUnitarioSuportadoEntrada = docfiscais.Quantidade > 0 ? docfiscais.ValorIcmsTotal / docfiscais.Quantidade : 0;
						
						docfiscais.ValorSuportadoEntrada = Math.Round((docfiscais.QuantidadeEntrada * docfiscais.ValorUnitarioSuportadoEntrada), 2);
						quantidadeSaldos = 0;
					}
					
					// CALCULAR SALDO DO ESTOQUE_FISCAL
					quantidadeSaldoEstoqueFiscal = quantidadeSaldoEstoqueFiscal + docfiscais.QuantidadeEntrada - docfiscais.QuantidadeSaida;
					// The running balance starts at zero for each item and is stamped on every
					// allocated row.
					valorSuportadoTotal = valorSuportadoTotal + docfiscais.ValorSuportadoEntrada - docfiscais.ValorSuportadoSaida;

					docfiscais.QuantidadeSaldo = quantidadeSaldoEstoqueFiscal;
					docfiscais.ValorSuportadoSaldo = valorSuportadoTotal;
					docfiscais.ValorUnitarioSaldo = quantidadeSaldoEstoqueFiscal > 0 ? valorSuportadoTotal / quantidadeSaldoEstoqueFiscal : 0;
				}

				// REGISTRO SALDOS
				PreecherRegistroSaldosIngressoRecalc(ressarcimentoCat42, aliqIcmsEmissaoDoItemDaEntrada, quantidadeSaldosInicial, quantidadeInventario, valorSuportadoInicial, valorSuportadoTotal, ressarcimentoIcmsCat42ApuracaoList.Key, companyDB);
			}
		}

		/// <summary>
		/// Same as the period recalculation's record, but the final quantity is the inventory
		/// quantity and the initial values are zero.
		/// </summary>
		private static void PreecherRegistroSaldosIngressoRecalc(RessarcimentoIcmsCat42 ressarcimentoCat42, decimal aliquotaIcms, decimal quantidadeSaldosInicial, decimal quantidadeSaldoInventario, decimal valorSuportadoInicial, decimal valorSuportadoTotal, string itemCode, string companyDB)
		{
			var registro = new RessarcimentoIcmsCat42RegistroSaldos();
			var item = new Obberel.DI.B1.Itens.Item(companyDB);
			item.GetByKey(itemCode);
			registro.CodigoItem = item.ItemCode;
			registro.DescricaoItem = item.ItemName;
			registro.CodigoBarras = item.CodeBars;
			registro.Unidade = item.InvntryUom;
			var itemIncmsCest = ObterItemNCMCest(companyDB, itemCode);
			registro.CodigoCest = itemIncmsCest.First().Key;
			registro.CodigoNcm = itemIncmsCest.First().Value;
			registro.AliquotaInterna = aliquotaIcms;
			registro.QtdInicial = quantidadeSaldosInicial;
			registro.IcmsTotalInicial = valorSuportadoInicial;
			registro.QtdFinal = quantidadeSaldoInventario;
			registro.IcmsTotalFinal = valorSuportadoTotal;

			ressarcimentoCat42.RessarcimentoIcmsCat42RegistroSaldosList.Add(registro);
		}

		/// <summary>
		/// Reads the item's CEST user field and the NCM code from the company database. It returns
		/// a one-entry dictionary with CEST as key and NCM as value, or an empty pair when no row
		/// comes back or the query throws.
		/// </summary>
		public static Dictionary<string, string> ObterItemNCMCest(string companyDb, string itemCode)
		{
			var dic = new Dictionary<string, string>();
			// companyDb is placed as the database name and itemCode as a quoted literal with its
			// quotes doubled. The inner join returns no row for an item without a matching NCM.
			var cmd = @"

				select

					[OITM].[U_TX_CodigoCest]
					,[ONCM].[NcmCode]

				from [" + companyDb + @"]..[OITM]
				inner join [" + companyDb + @"]..[ONCM] on [ONCM].[AbsEntry] = [OITM].[NCMCode]

				where [OITM].[ItemCode] = '" + EscaparValorSql(itemCode) + @"'

			";
			try
			{
				var ds = Connection.Instance.SqlServerQuery(cmd.ConvertSql());
				
				// Only the first row is used.
				if (ds != null && ds.Rows.Count > 0) {
					dic.Add(ds.Rows[0][0].ToString(), ds.Rows[0][1].ToString());
				}
				else {
					dic.Add(string.Empty, string.Empty);
				}
				
				return dic;
			}
			catch
			{
				// Any exception is swallowed and also yields the empty pair, so callers' First()
				// always finds an element.
				dic.Add(string.Empty, string.Empty);
				return dic;
			}
		}

		/// <summary>
		/// Returns the item's ICMS rate field from the company database, or zero when no row is
		/// found or the query throws.
		/// </summary>
		public decimal ObterIcmsItem(string companyDb, string itemCode) {
			try
			{
				var cmd = @"

					select
						[OITM].[U_B1SYS_SPEDICMSRate]
					from [" + companyDb + @"]..[OITM]
					where [OITM].[ItemCode] = '" + EscaparValorSql(itemCode) + @"' ";

				var ds = Connection.Instance.SqlServerQuery(cmd.ConvertSql());

				// Only the first column of the first row is converted.
				return ds != null && ds.Rows.Count > 0 ? ds.Rows[0][0].To<decimal>() : decimal.Zero;
			}
			catch
			{
				return decimal.Zero;
			}
		}

		/// <summary>
		/// Doubles each single quote so the value stays inside a quoted SQL literal, for example
		/// A'B becomes A''B. Null is returned as null.
		/// </summary>
		private static string EscaparValorSql(string valor)
		{
			return valor == null ? null : valor.Replace("'", "''");
		}

		/// <summary>
		/// Fiscal model codes kept by SomenteModelos in both walks. Lines of other models are
		/// ignored.
		/// </summary>
		public static readonly string[] ModelosFiscaisRessarcimento = new string[] { "01", "1B", "55", "65" };

		/// <summary>
		/// Document situation codes kept by SomenteSituacoes. Lines in any other situation take no
		/// part.
		/// </summary>
		public static readonly string[] SituacaoDocumentoRegular = new string[] { "00", "01" };

		/// <summary>
		/// Object type codes treated as returns. They are also passed to GetByDocumentosAnteriores
		/// when earlier entries are loaded.
		/// </summary>
		public static readonly int[] ObjectosDevolucao = new int[] { 19, 21, 14, 16 };
	}
}
