/*
 * Gathers the declaration's input data from repositories into public properties for one entity and
 * period. The caller sets EntidadeId, DataInicio and DataFinal, then calls LoadMovimento, which
 * validates the dates and fills establishments, movements, accountant and responsible person,
 * service items and the entity, in that order. Other properties, such as SequencialArquivo and the
 * adjustment lists, are only held here for callers to set and read.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.Sped.Extentions;
using System;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Apuracao;
using TaxOne.Tipos;

namespace GaldeZa.DI.DES.DesNovaLimaMg.Settings
{
    public class DesNovaLimaMgStore : IDesNovaLimaMgStore
    {
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;
        private readonly IMovimentoRepository _movimentoRepository;
        private readonly IApuracaoResumoRepository _apuracaoResumoRepository;
        private readonly IItemRepository _itemRepository;

        /// <summary>
        /// Every repository is optional; any left null is replaced by its default implementation,
        /// so tests can inject substitutes.
        /// </summary>
        public DesNovaLimaMgStore(
            IEstabelecimentoRepository estabelecimentoRepositorio = null,
            IMovimentoRepository movimentoRepository = null,
            IItemRepository itemRepository = null,
            IApuracaoResumoRepository apuracaoResumoRepository = null)
        {
            _estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
            _movimentoRepository = movimentoRepository ?? new MovimentoRepositorio();
            _itemRepository = itemRepository ?? new ItemRepository();
            _apuracaoResumoRepository = apuracaoResumoRepository ?? new ApuracaoResumoRepository();
        }

        #region Base

        public int EntidadeId { get; set; }

        public List<Estabelecimento> Estabelecimentos { get; set; }

        public Entidade Entidade { get; set; }

        public DateTime DataInicio { get; set; }

        public DateTime DataFinal { get; set; }

        public int TipoDeclaracao { get; set; }

        #endregion Base

        #region Per metros DES

        public int SequencialArquivo { get; set; }

        #endregion Per metros DES

        #region Propriedade lidas em outros store

        public List<Movimento> Movimentos { get; set; }

        public Contabilista Contabilistas { get; set; }

        public Responsavel Responsavel { get; set; }

        public ApuracaoPeriodoResumo ResumoApuracaoIcmsSt { get; set; }

        public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }

        public List<ApuracaoAjustes.AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }

        public List<ApuracaoAjustes.AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }

        public List<ApuracaoAjustes.ApuracaoGiaRj> ApuracaoGiaRio { get; set; }

        public List<Item> ItensServico { get; set; }

        public int NumeroDaLinha { get; set; }

        #endregion Propriedade lidas em outros store

        public void LoadMovimento()
        {
            // Runs before any repository call, so an invalid period stops the load before data is
            // read.
            ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicio, DataFinal, false);

            LoadEstabelecimentos();
            LoadMovimentos();
            LoadContadores();
            LoadItems();
            LoadEntidade();
        }

        private void LoadItems()
        {
            var items = _itemRepository.GetAll(EntidadeId);

            // Only items whose ItemClass equals 1 are kept, and activity-code lookups search only
            // this list.
            var itemDeServico = 1; // Item de Servico
            ItensServico = items.Where(c => c.ItemClass == itemDeServico).ToList();
        }

        private void LoadContadores()
        {
            var contadores = _estabelecimentoRepositorio.GetContadoresByEstabelecimento(EntidadeId).ToList();
            var responsaveis = _estabelecimentoRepositorio.GetResponsaveisByEstabeleciomento(EntidadeId).ToList();

            // At least one accountant is required and an empty list throws, while an empty list of
            // responsible people falls back to a new Responsavel.
            if (!contadores.Any())
                throw new Exception("Não encontrado contadores configurados na(s) entidades(s)");

            // Only the first entry of each list is used; ?? also covers a null first element.
            Contabilistas = contadores.FirstOrDefault() ?? new Contabilista();
            Responsavel = responsaveis.FirstOrDefault() ?? new Responsavel();
        }

        private void LoadMovimentos()
        {
            // Movements already in the list are kept; a new list is created only when IsEmpty
            // reports it empty.
            if (Movimentos.IsEmpty())
                Movimentos = new List<Movimento>();

            // Only entry (Entrada) movements for the period are fetched and appended.
            AddMovimenteIfNotNull(IndicadorOperacaoEnum.Entrada);

            RemoverMovimentos();
        }

        private void RemoverMovimentos()
        {
            // A movement stays only if its Situacao is in the first array and its Model is in the
            // second; for example, Situacao "00" with Model "99" stays, and Situacao "01" is
            // removed whatever its model. The filter runs over the whole list, including movements
            // set before the load.
            string[] situacoesInclusasNaDes = { "02", "00" };
            string[] modelosNaoEscrituraveisDes = { "03", "3A", "3B", "99", "RP", "67" };

            Movimentos.RemoveAll(c =>
                !situacoesInclusasNaDes.Contains(c.Situacao) ||
                !modelosNaoEscrituraveisDes.Contains(c.Model));
        }

        private void AddMovimenteIfNotNull(IndicadorOperacaoEnum operacao)
        {
            var list = _movimentoRepository.GetAll(EntidadeId, operacao, DataInicio, DataFinal);

            // An empty result adds nothing.
            if (!list.IsEmpty())
                Movimentos.AddRange(list);
        }

        private void LoadEstabelecimentos()
        {
            if (Estabelecimentos == null)
                Estabelecimentos = new List<Estabelecimento>();

            // The establishment is appended on every call, so calling LoadMovimento twice adds it
            // twice.
            var estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);
            Estabelecimentos.Add(estabelecimento);
        }

        private void LoadEntidade()
        {
            if (Entidade == null)
                Entidade = new Entidade();

            // The entity read through DBTaxOne replaces any earlier value.
            var entidadeSped = DBTaxOne.GetByKey<Entidade>(EntidadeId);

            Entidade = entidadeSped;
        }
    }
}
