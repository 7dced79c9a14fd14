/*
 * Holds the parameters and loaded data for one GIA MS run. The caller sets EntidadeId,
 * DataInicial, DataFinal and the return options, then calls LoadMovimento. LoadMovimento loads the
 * entity, checks the dates, gathers entry and exit movements, loads municipalities and the period
 * summary. Record classes read these properties through their ParametroGiaMs. When no repository
 * is passed, the concrete repositories are created here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GaldeZa.DI.GIA.GiaMS.TabelasExternasGiaMs;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaMS
{
    
    public class StoreGiaMs : IStoreGiaMs
    {
        private readonly IMovimentoRepository _movimentoRepository;
        private readonly IMunicipioRepository _municipioRepository;
        
        private readonly IApuracaoResumoRepository _apuracaoResumoRepository;

        public FormaEntregaGiaMSEnum FormaEntrega { get; set; }

        public int EntidadeId { get; set; }

        public Entidades.Entidade Entidade { get; set; }

        public DateTime DataInicial { get; set; }

        public DateTime DataFinal { get; set; }

        public TipoRegimeTributarioGiaEnum TipoRegimeTributarioId { get; set; }

        public TipoGiaEnum TipoGia { get; set; }

        public int QuantidadeFuncionarios { get; set; }

        public decimal FolhaPagamento { get; set; }

        public decimal EncargosTrabalhistas { get; set; }

        public Entidades.Entidade InscEstContrib { get; set; }

        public TipoRegimeTributarioGiaEnum TipoRegimeTributarioGia { get; set; }

        public GaldeZa.DI.Sped.Campos.Numerico NumeroTipoGia { get; set; }

        public TipoGiaSubstitutaEnum TipoGiaSubstituta { get; set; }

        public DateTime DataInicialSubstituida { get; set; }

        public DateTime DataFinalSubstituida { get; set; }

        public TipoGiaSubstituidaEnum TipoGiaSubstituida { get; set; }

        public FormaEntregaGiaMSEnum TipoFormaEntradaGiaSubstituida { get; set; }

        public DateTime AnoMudanca { get; set; }

        public string MesMudanca { get; set; }

        public TipoCodigoJustificativaGiaEnum TipoCodigoJustificativa { get; set; }

        public List<Movimento> Movimentos { get; set; }

        public List<Municipio> Municipios { get; set; }
        public int ApuracaoPeriodoResumoId { get; set; }
        public Apuracao.ApuracaoPeriodoResumo ApuracaoIcms { get; set; }

        public StoreGiaMs(IMovimentoRepository movimentoRepository = null, IMunicipioRepository municipioRepository = null)
        {
            movimentoRepository = movimentoRepository ?? new MovimentoRepositorio();
            municipioRepository = municipioRepository ?? new MunicipioRepository();
            
            _movimentoRepository = movimentoRepository;
            _municipioRepository = municipioRepository;
            _apuracaoResumoRepository = _apuracaoResumoRepository ?? new ApuracaoResumoRepository();
        }

        /// <summary>
        /// EntidadeId and the two dates must be set first, because every step below uses them. The
        /// date check runs before any movement, municipality or summary is read.
        /// </summary>
        public void LoadMovimento()
        {
            LoadEntities();
            Entidades.ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicial, DataFinal, false);
            LoadMovimentos();
            LoadMunicipios();
            LoadApuracaoPeriodoResumo();
        }

        private void LoadApuracaoPeriodoResumo()
        {
            this.ApuracaoIcms = GetResumoApuracaoByTax(1);
        }

        /// <summary>
        /// Loads the establishment with the same id as the entity, then requests the summary for
        /// the given tax type over DataInicial to DataFinal.
        /// </summary>
        private GaldeZa.DI.Apuracao.ApuracaoPeriodoResumo GetResumoApuracaoByTax(int tipoImposto)
        {
            var estabelecimentoRepositorio = new EstabelecimentoRepositorio();
            var estabelecimento = estabelecimentoRepositorio.GetByKey(this.EntidadeId);
            

            return this._apuracaoResumoRepository.GetResumoApuracaoByTax(estabelecimento, tipoImposto, this.DataInicial, this.DataFinal);
        }

        private void LoadMunicipios()
        {
            Municipios = _municipioRepository.GetAll(EntidadeId);
        }

        private void LoadEntities()
        {
            Entidade = DBGaldeZa.GetByKey<Entidades.Entidade>(EntidadeId, "Entidade");
        }

        private void LoadMovimentos()
        {
            // A new list is created only when IsEmpty reports the list empty. Otherwise, movements
            // are appended to those already present, so loading twice adds the period again.
            if (Movimentos.IsEmpty())
                Movimentos = new List<Movimento>();

            // Entries are added before exits. This sets the first-appearance order that
            // OperacoesEntradaSaida keeps within equal CFOPs.
            AddMovimentIfNotNull(IndicadorOperacaoEnum.Entrada);
            AddMovimentIfNotNull(IndicadorOperacaoEnum.Saida);

            RemoverMovimentos();
        }

        private void RemoverMovimentos()
        {
            // Movements whose Situacao matches one of these codes are removed after both
            // directions load. This includes movements that were already in the list.
            var situacoesNaoInclusasNaGia = new[] { "02", "03", "04", "05"};
            Movimentos.RemoveAll(c => situacoesNaoInclusasNaGia.Contains(c.Situacao));
        }

        private void AddMovimentIfNotNull(IndicadorOperacaoEnum operacao)
        {
            var registrosMovimento = _movimentoRepository.GetAll(EntidadeId, operacao, DataInicial, DataFinal);

            // An empty result adds nothing, and Movimentos keeps its current contents.
            if (!registrosMovimento.IsEmpty())
                Movimentos.AddRange(registrosMovimento);            
        }
    }
}
