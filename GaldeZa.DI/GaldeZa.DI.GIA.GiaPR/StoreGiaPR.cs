/*
 * Gathers the data for one GIA PR return: the entity, its accountant, the period's movements and a
 * tax apuração summary. Callers set EntidadeId, DataInicial, DataFinal and the type properties,
 * then call LoadMovimento, which runs the loaders in a fixed order. RegistroGiaPR reads the filled
 * store through IStoreGiaPR as ParametroGiaPR, using Entidade.IE, DataInicial and TipoGiaId for
 * the record header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.GiaPR.TabelasExternasGiaPR;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaPR
{
    public class StoreGiaPR : IStoreGiaPR
    {

        private readonly IMovimentoRepository _movimentoRepository;
        private readonly IEstabelecimentoRepository _estabelecimentoRepository;
        private readonly IApuracaoResumoRepository _apuracaoResumoRepository;

        /// <summary>
        /// Both repository parameters are optional, and a null argument falls back to the default
        /// implementation. The apuração repository is always created here and cannot be passed in.
        /// </summary>
        public StoreGiaPR(IMovimentoRepository movimentoRepository = null, IEstabelecimentoRepository estabelecimentoRepository = null)
        {

            if (estabelecimentoRepository == null)
            {
                estabelecimentoRepository = new EstabelecimentoRepositorio();
            }


            if (movimentoRepository == null)
            {
                movimentoRepository = new MovimentoRepositorio();
            }

            _movimentoRepository = movimentoRepository;
            _estabelecimentoRepository = estabelecimentoRepository;
            _apuracaoResumoRepository = new ApuracaoResumoRepository();
        }

        public void LoadMovimento()
        {
            // Order matters here. Entidade must be loaded before LoadContabilista, whose error
            // message reads its ID and NomeFantasia. The entity and period are also handed to
            // ValidaDatas before any movement is fetched.
            this.LoadEntities();
            ValidaDatasMagneticos.ValidaDatas(this.EntidadeId, this.DataInicial, this.DataFinal, false);
            LoadContabilista();
            LoadMovimentos();
            LoadApuracaoResumo();
        }

        public void LoadApuracaoResumo()
        {

            if (this.ResumoApuracaoIcms == null)
            {
                this.ResumoApuracaoIcms = new ApuracaoPeriodoResumo();
            }

            // ResumoApuracaoIcms ends up holding the repository result for tax type 1 over
            // DataInicial to DataFinal.
            this.ResumoApuracaoIcms = GetResumoApuracaoByTax(1);
        }

        private ApuracaoPeriodoResumo GetResumoApuracaoByTax(int tipoImposto)
        {
            // The establishment is read through a newly created EstabelecimentoRepositorio, not
            // the one given to the constructor.
            var _entidadeRepo = new EstabelecimentoRepositorio();
            var estabelecimento = _entidadeRepo.GetByKey(this.EntidadeId);
            return _apuracaoResumoRepository.GetResumoApuracaoByTax(estabelecimento, tipoImposto, this.DataInicial, this.DataFinal);
        }

        /// <summary>
        /// True only when TipoRegimeTributarioId is Outros.
        /// </summary>
        public bool IsOutros()
        {
            return this.TipoRegimeTributarioId == TipoRegimeTributarioEnumPR.Outros;
        }

        #region properties

        public int EntidadeId { get; set; }
        public Entidade Entidade { get; set; }

        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }

        public Contabilista Contabilista { get; set; }

        public TipoGiaEnumPR TipoGiaId { get; set; }
        public TipoRegimeTributarioEnumPR TipoRegimeTributarioId { get; set; }
        public List<Movimento> Movimentos { get; set; }

        public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }

        public int QuantidadeFuncionarios { get; set; }

        public decimal ValorFolhaPagamento { get; set; }

        public int QuantidadeRegistros2 { get; set; }
        #endregion
        private void LoadContabilista()
        {
            // Only the first accountant returned for the entity is kept. Finding none aborts the
            // whole load with an exception.
            var contabilista = _estabelecimentoRepository.GetContadoresByEstabelecimento(new int[] { this.EntidadeId }).FirstOrDefault();

            if (contabilista == null)
            {
                throw new Exception($"Não há nenhum responsável cadastrado na Entidade : {Entidade.ID}-{Entidade.NomeFantasia}");
            }

            this.Contabilista = contabilista;
        }

        private void LoadMovimentos()
        {
            // A list that IsEmpty reports as empty is replaced. A list with items keeps them and
            // receives the new ones, so repeated loads on the same store add the repository
            // results again.
            if (Movimentos.IsEmpty())
            {
                Movimentos = new List<Movimento>();
            }

            // Entries are appended before exits, and both then pass through the removal filter.
            AddMovimentoIfNotNull(IndicadorOperacaoEnum.Entrada);
            AddMovimentoIfNotNull(IndicadorOperacaoEnum.Saida);
            RemoverMovimentos();
        }

        private void RemoverMovimentos()
        {
            // Movements whose Situacao is one of these codes are removed together with model "99"
            // documents, including any that were already in the list.
            string[] situacoesNaoInclusasNaGia =
            {
                "02",
                "03",
                "04",
                "05"
            };

            // Não registra modelo 99-documento adcional
            Movimentos.RemoveAll(c => situacoesNaoInclusasNaGia.Contains(c.Situacao) || c.Model == "99");
        }

        private void AddMovimentoIfNotNull(IndicadorOperacaoEnum operacao)
        {
            // Fetches the entity's movements for the given direction within DataInicial to
            // DataFinal. A result that IsEmpty reports as empty adds nothing.
            var movimentos = _movimentoRepository.GetAll(this.EntidadeId, operacao, this.DataInicial, this.DataFinal);

            if (!movimentos.IsEmpty())
            {
                Movimentos.AddRange(movimentos);
            }
        }

        private void LoadEntities()
        {
            // Loads the Entidade with EntidadeId as its key through DBTaxOne.GetByKey, passing
            // "Entidade" as the second argument.
            this.Entidade = DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(this.EntidadeId, "Entidade");
        }
    }
}
