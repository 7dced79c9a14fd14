/*
 * Collects everything the Rio de Janeiro DES output needs for one entity and period. The
 * constructor uses each repository passed in and builds a default one for any left null. Callers
 * set EntidadeId, DataInicio and DataFinal, then call LoadMovimento, which checks the dates and
 * fills the public properties in a fixed order. The records read those properties when writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TaxOne.Tipos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.PisCofins;

namespace GaldeZa.DI.DES.DesRioJaneiroRj.Settings
{
    public class DesRioJaneiroRjStore : IDesRioJaneiroRjRepository
    {
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;
        private readonly IMovimentoRepository _movimentoRepository;
        private readonly IApuracaoResumoRepository _apuracaoResumoRepository;
        private readonly IItemRepository _itemRepository;
        private const string _codigoIBGERJ = "3304557";


        public DesRioJaneiroRjStore(IEstabelecimentoRepository estabelecimentoRepositorio = null, IMovimentoRepository movimentoRepository = null, IItemRepository itemRepository = null, IApuracaoResumoRepository apuracaoResumoRepository = null)
        {
            _estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
            _movimentoRepository = movimentoRepository ?? new MovimentoRepositorio();
            _itemRepository = itemRepository ?? new ItemRepository();
            _apuracaoResumoRepository = apuracaoResumoRepository ?? new ApuracaoResumoRepository();
        }

        //PARAMETROS GERAIS DA NOTA
        public int EntidadeId { get; set; }
        public Estabelecimento Estabelecimentos { get; set; }
        public Entidade Entidade { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public int VersaoArquvo { get; set; }
        public List<Movimento> Movimentos { get; set; }
        public Contabilista Contabilistas { get; set; }
        public Responsavel Responsavel { get; set; }
        public ApuracaoPeriodoResumo ResumoApuracaoIcmsSt { get; set; }
        public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        public List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        public List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }
        public List<ApuracaoGiaRj> ApuracaoGiaRio { get; set; }

        public List<Item> ItensServico { get; set; }

        public int NumeroDaLinha { get; set; }

        public void LoadMovimento()
        {
            // Date validation runs first, so a bad period stops the load before any data is
            // fetched.
            ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicio, DataFinal, false);
            LoadEstabelecimentos();
            LoadEntidade();
            LoadMovimentos();
            LoadContadores();
            LoadItems();
        }

        private void LoadItems()
        {
            var itensDiRepositorio = _itemRepository.GetAll(this.EntidadeId);
            var itemDeServico = 1;
            // Only items whose ItemClass is 1 are kept as service items.
            this.ItensServico = itensDiRepositorio.Where(c => c.ItemClass == itemDeServico).ToList();
        }

        private void LoadContadores()
        {
            var contadores = _estabelecimentoRepositorio.GetContadoresByEstabelecimento(EntidadeId).ToList();
            var responsaveis = _estabelecimentoRepositorio.GetResponsaveisByEstabeleciomento(EntidadeId).ToList();

            // A missing accountant aborts the load, while a missing responsible person only falls
            // back to an empty Responsavel.
            if (!contadores.Any())
                throw new Exception("Não encontrado contadores configurados na(s) entidades(s)");

            Contabilistas = contadores.FirstOrDefault() ?? new Contabilista();
            Responsavel = responsaveis.FirstOrDefault() ?? new Responsavel();
        }

        private void LoadMovimentos()
        {
            if (Movimentos.IsEmpty())
                Movimentos = new List<Movimento>();

            // Only entry operations are fetched.
            AddMovimenteIfNotNull(IndicadorOperacaoEnum.Entrada);
        }

        private void AddMovimenteIfNotNull(IndicadorOperacaoEnum operacao)
        {
            // Fetched movements are added to whatever the list already holds, and the two filters
            // below then run over the whole list.
            var movimentos = _movimentoRepository.GetAll(EntidadeId, operacao, DataInicio, DataFinal);
            if (!movimentos.IsEmpty())
                Movimentos.AddRange(movimentos);

            RemoverMovimentos();

            RemoverMovimentosDentroEstado();
        }

        private void RemoverMovimentos()
        {
            string[] situacoesInclusasNaDes = { "02", "00" };
            string[] modelosNaoEscrituraveisDes = { "03", "3A", "3B", "99", "RP", "67" };

            // A movement stays only when its Situacao is "00" or "02" and its Model is one of the
            // listed codes; for example Situacao "00" with Model "3A" stays, while Model "55" or
            // Situacao "01" is removed.
            Movimentos.RemoveAll(c => !situacoesInclusasNaDes.Contains(c.Situacao) || !modelosNaoEscrituraveisDes.Contains(c.Model));
        }

        private void RemoverMovimentosDentroEstado()
        {
            // Drops movements whose CodIBGE equals _codigoIBGERJ, so only movements with another
            // code remain; the list is replaced by a new instance.
            Movimentos = (Movimentos.Where(c => c.CodIBGE != _codigoIBGERJ)).ToList();
        }
        private void LoadEntidade()
        {
            if (Entidade == null)
                Entidade = new Entidade();

            var entidade = DBTaxOne.GetByKey<Entidade>(EntidadeId);

            // The lookup result replaces the Entidade set above.
            Entidade = entidade;
        }

        private void LoadEstabelecimentos()
        {
            if (Estabelecimentos == null)
                Estabelecimentos = new Estabelecimento();

            var estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);

            // The lookup result replaces the Estabelecimento set above.
            Estabelecimentos = estabelecimento;
        }
    }
}
