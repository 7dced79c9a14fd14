/*
 * Store holding the parameters and loaded data for the Porto Alegre file. A caller sets
 * EntidadeId, the date range and TipoRegistro, then calls LoadMovimento. LoadMovimento validates
 * the dates and then fills the establishment, movement, accountant, responsible and service-item
 * properties from the injected repositories. Other records and blocks read these properties and
 * share NumeroDaLinha as a line counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.DES.DESPendencias.Settings;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.DesPortoAlegreRs.Settings
{
	public class RepositoryDesPortoAlegreRs : IDesPortoAlegreRsStore
	{
		private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;
		private readonly IMovimentoRepository _movimentoRepository;
		private readonly IApuracaoResumoRepository _apuracaoResumoRepository;
		private readonly IItemRepository _itemRepository;

		/// <summary>
		/// Each omitted or null repository falls back to its concrete default, so callers can pass
		/// only the ones they replace.
		/// </summary>
		public RepositoryDesPortoAlegreRs(IEstabelecimentoRepository estabelecimentoRepositorio = null, IMovimentoRepository movimentoRepository = null,
			IItemRepository itemRepository = null, IApuracaoResumoRepository apuracaoResumoRepository = null)
		{
			_estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
			_movimentoRepository = movimentoRepository ?? new MovimentoRepositorio();
			_itemRepository = itemRepository ?? new ItemRepository();
			_apuracaoResumoRepository = apuracaoResumoRepository ?? new ApuracaoResumoRepository();
		}

		public int EntidadeId { get; set; }

		public List<Estabelecimento> Estabelecimentos { get; set; }

		public Entidade Entidade { get; set; }

		public DateTime DataInicio { get; set; }

		public DateTime DataFinal { get; set; }

		public int TipoEscrituraracao { get; set; }

		public List<Movimento> Movimentos { get; set; }

		public Contabilista Contabilistas { get; set; }

		public Responsavel Responsavel { get; set; }

		public ApuracaoPeriodoResumo ResumoApuracaoIcmsSt { get; set; }

		public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }

		public List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }

		public List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }

		public List<ApuracaoGiaRj> ApuracaoGiaRio { get; set; }

		public List<Item> ItensServico { get; set; }
		/// <summary>
		/// Line counter shared through the store; BlocoDes resets it to 1 when it builds its
		/// records.
		/// </summary>
		public int NumeroDaLinha { get; set; }

		public TipoRegistroEnum TipoRegistro { get; set; }

		/// <summary>
		/// Dates are checked before anything is loaded, and every load reads EntidadeId and the
		/// range, so these must be set first. A second call appends the establishment and the
		/// range's movements to the lists already held.
		/// </summary>
		public void LoadMovimento()
		{
			ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicio, DataFinal, false);
			LoadEstabelecimentos();

			LoadMovimentos();
			LoadContadores();
			LoadItems();

		}

		private void LoadItems()
		{
			var itens = _itemRepository.GetAll(EntidadeId);
			// ItemClass 1 marks a service item here; LocalPrestacaoDesPortoAlegreRs tests the same
			// value.
			var itemDeServico = 1;
			ItensServico = itens.Where(c => c.ItemClass == itemDeServico).ToList();
		}

		private void LoadContadores()
		{
			var contadores = _estabelecimentoRepositorio.GetContadoresByEstabelecimento(EntidadeId).ToList();
			var responsavel = _estabelecimentoRepositorio.GetResponsaveisByEstabeleciomento(EntidadeId).ToList();

			// An entity with no accountant stops the load with an exception, while a missing
			// responsible falls back to an empty Responsavel. Only the first of each is kept.
			if (!contadores.Any())
			{
				throw new Exception("Não encontrado contadores configurados na(s) entidades(s)");
			}

			Contabilistas = contadores.FirstOrDefault() ?? new Contabilista();
			Responsavel = responsavel.FirstOrDefault() ?? new Responsavel();
		}

		private void LoadMovimentos()
		{
			if (Movimentos.IsEmpty())
			{
				Movimentos = new List<Movimento>();
			}

			// Tomador loads incoming (Entrada) movements; Prestador loads outgoing (Saida) ones.
			if (TipoRegistro == TipoRegistroEnum.Tomador)
			{
				AddMovimenteIfNotNull(IndicadorOperacaoEnum.Entrada);
			}
			else
			{
				AddMovimenteIfNotNull(IndicadorOperacaoEnum.Saida);
			}

			RemoverMovimentos();
		}

		private void RemoverMovimentos()
		{
			// Only movements whose Situacao is "00" or "02" are kept, including ones already held;
			// for example, "05" or a null Situacao is removed.
			var situacoesInclusasNaDes = new[] { "02", "00" };
			Movimentos.RemoveAll(c => !situacoesInclusasNaDes.Contains(c.Situacao));
		}

		private void AddMovimenteIfNotNull(IndicadorOperacaoEnum operacao)
		{
			var movimentos = _movimentoRepository.GetAll(EntidadeId, operacao, DataInicio, DataFinal);
			if (!movimentos.IsEmpty())
			{
				Movimentos.AddRange(movimentos);
			}
		}

		private void LoadEstabelecimentos()
		{
			// The list is created on first use, and each call adds the establishment fetched by
			// EntidadeId even if it is already present.
			if (Estabelecimentos == null)
			{
				Estabelecimentos = new List<Estabelecimento>();
			}
			var estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);
			Estabelecimentos.Add(estabelecimento);
		}

		/// <summary>
		/// Tomador is 0, so an unset TipoRegistro defaults to Tomador and loads incoming movements.
		/// </summary>
		public enum TipoRegistroEnum
		{

			Prestador = 1,
			Tomador = 0
		}
	}
}
