/*
 * Gathers the data needed for one entity and period. The caller sets EntidadeId, DataInicio,
 * DataFinal and the inventory ids, then calls LoadMovimento, which fills the public properties
 * from the repositories and DBTaxOne in a fixed order. Repositories can be injected through
 * optional constructor parameters and otherwise default to concrete implementations. Later loaders
 * depend on earlier ones; for example, LoadContadores needs Entidade for its error text.
 * Movimentos and AjusteApuracaoUfs are appended to rather than replaced, so loading twice with one
 * instance accumulates rows in them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.DIF.DIF_TO;
using Obberel.DI;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.DI.TabelasTemporarias;
using TaxOne.Tipos;
using Obberel.DI.Storeable;
using TipoImpostoEnum = GaldeZa.DI.Impostos.ImpostoTipoEnum;

namespace GaldeZa.DI.DIF.DIF_TO
{
    public class DifToStore : IDifToStore
    {
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;
        private readonly IMovimentoRepository _movimentoRepository;
        private readonly IApuracaoResumoRepository _apuracaoResumoRepository;
        private readonly IInventarioFiscalItemRepository _inventarioFiscalItemRepository;
        private readonly IReducaoZRepository _reducaoZRepository;
        private readonly IEquipamentoRepository _equipamentoRepository;


        /// <summary>
        /// Each null argument is replaced by a new default repository, so any subset can be
        /// substituted and a call with no arguments uses all defaults.
        /// </summary>
        public DifToStore(
            IEstabelecimentoRepository estabelecimentoRepositorio = null, 
            IMovimentoRepository movimentoRepository = null,
            IApuracaoResumoRepository apuracaoResumoRepository = null,
            IInventarioFiscalItemRepository inventarioFiscalItemRepository = null,
            IReducaoZRepository reducaoZRepository = null,
            IEquipamentoRepository equipamentoRepository=null)
        {
            _estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
            _movimentoRepository = movimentoRepository ?? new MovimentoRepositorio();
            _apuracaoResumoRepository = apuracaoResumoRepository ?? new ApuracaoResumoRepository();
            _inventarioFiscalItemRepository = inventarioFiscalItemRepository ?? new InventarioFiscalItemRepository();
            _reducaoZRepository = reducaoZRepository ?? new ReducaoZRepositorio();
            _equipamentoRepository = equipamentoRepository ?? new EquipamentoRepository();
        }

        /// <summary>
        /// EntidadeId is the key for the entity, the establishment, the movements and the
        /// accountant lookup. It must be set before LoadMovimento.
        /// </summary>
        public int EntidadeId { get; set; }

        public Estabelecimento Estabelecimento { get; set; }

        public Entidade Entidade { get; set; }

        /// <summary>
        /// DataInicio and DataFinal bound the movement and apuracao queries and are passed to the
        /// date validation at the start of a load.
        /// </summary>
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public DateTime DataReferencia { get; set; }


        public List<Movimento> Movimentos { get; set; }

        public List<Municipio> Municipios { get; set; }

        public Contabilista Contabilista { get; set; }

        public Responsavel Responsavel { get; set; }

        public List<AjusteApuracao> AjusteApuracao { get; set; }
        public List<AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }
        public List<AjusteApuracaoMovimento> AjusteApuracaoMov { get; set; }

        public List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }

        public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; }

        public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }

        public List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; }
        /// <summary>
        /// The stock and inventory lists are set at the end of LoadMovimento, each to the GetById
        /// result for one of the three inventory ids.
        /// </summary>
        public List<InventarioFiscalItem> EstoqueIncialAnterior { get; set; }
        public List<InventarioFiscalItem> EstoqueFinalAnterior { get; set; }
        public List<InventarioFiscalItem> EstoqueIncialAtual { get; set; }
        public List<InventarioFiscalItem> EstoqueFinalAtual { get; set; }
        public List<ApuracaoDifTo> ApuracaoDifTocantins { get; set; }

        public List<InventarioFiscalItem> InventarioItensInicial { get; set; }
        public List<InventarioFiscalItem> InventarioFiscalItemsFinal { get; set; }

        public TipoEscrituracaoDifToEnum TipoEscrituracaoDifToEnum { get; set; }
        public TipoEstabelecimentoDifToEnum TipoEstabelecimentoDifToEnum { get; set; }
        public TipoDifToEnum TipoDifToEnum { get; set; }
        public FinalidadeDifToEnum FinalidadeArquivoDifToEnum { get; set; }
        public RetificacaoDifToEnum RetificacaoArquivoDifToEnum { get; set; }

        /// <summary>
        /// The inventory ids are not loaded by this class. The caller supplies them, and the stock
        /// loaders pass them to GetById.
        /// </summary>
        public int InventarioId { get; set; }
        public int InventarioIniId { get; set; }
        public int InventarioFinId { get; set; }

        public decimal SaldoCaixaInicial { get; set; }
        public decimal SaldoCaixaFinal { get; set; }
        public decimal ValorPatrimonioLiquido { get; set; }

        public bool PossuiMovimento { get; set; }
        public bool MudancaDomicilio { get; set; }

        public string CodIBGEMunicipioAnterior { get; set; }

        public DateTime DataInicialMunicipioAnterior { get; set; }

        public DateTime DataFinalMunicpioAnterior { get; set; }

        public int Retificacao { get; set; }

        /// <summary>
        /// Runs the loaders in dependency order: the entity, the date check, the establishment
        /// (which throws if missing), movements, the accountant (whose error message reads
        /// Entidade), the apuracao summaries, and finally the six inventory lists. An exception
        /// stops the sequence and leaves later properties at their previous values.
        /// </summary>
        public void LoadMovimento()
        {
            LoadEntidade();
            ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicio, DataFinal);
            LoadEstabelecimentos();
            LoadMovimentos();
            LoadContadores();
            LoadApuracaoPeriodoResumo();
            LoadEstoqueIncialAnterior();
            LoadEstoqueFinalAnterior();
            LoadEstoqueIncialAtual();
            LoadEstoqueFinalAtual();
            LoadInventarioFiscalInicial();
            LoadInventarioFiscalFinal();
        }

        private void LoadInventarioFiscalInicial()
        {
            InventarioItensInicial = _inventarioFiscalItemRepository.GetById(InventarioIniId);
        }

        private void LoadInventarioFiscalFinal()
        {
            InventarioFiscalItemsFinal = _inventarioFiscalItemRepository.GetById(InventarioFinId);
        }

        private void LoadEntidade()
        {
            Entidade = DBTaxOne.GetByKey<Entidade>(EntidadeId);
        }


        /// <summary>
        /// Loads the ICMS summary for the period, then its details and adjustments keyed by its
        /// PeriodoApuracao. If GetResumoApuracaoByTax returns null, reading PeriodoApuracao throws
        /// NullReferenceException before the ST list or any adjustments are loaded.
        /// </summary>
        private void LoadApuracaoPeriodoResumo()
        {
            ResumoApuracaoIcms = GetResumoApuracaoByTax((int)TipoImpostoEnum.ICMSProprio);
            ResumoApuracaoIcmsDetalhe = DBTaxOne.GetAll<ApuracaoPeriodoDetalhe>(new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId, ResumoApuracaoIcms.PeriodoApuracao));
            ResumoApuracaoIcmsSt = GetResumoApuracaoByTaxList((int)TipoImpostoEnum.ICMSSubstituicaoTributaria);
            AjusteApuracaoIcms = DBTaxOne.GetAll<AjusteApuracaoMovimento>(new KeyValuePair<string, object>(AjusteApuracaoMovimento.FieldsName.PeriodoApuracao, ResumoApuracaoIcms.PeriodoApuracao));
            // Loads every AjusteApuracao row without a filter, unlike the period-filtered
            // AjusteApuracaoIcms above.
            AjusteApuracao = DBTaxOne.GetAll<AjusteApuracao>();
            // The list is created only when null, so on a repeated load the per-state items from
            // the loop below are appended to those from the previous load.
            if (AjusteApuracaoUfs == null)
            {
                AjusteApuracaoUfs = new List<AjusteApuracaoUF>();
            }

            if (ApuracaoDifTocantins == null)
            {
                ApuracaoDifTocantins = new List<ApuracaoDifTo>();
            }

            ApuracaoDifTocantins = DBTaxOne.GetAll<ApuracaoDifTo>();

            // For each period adjustment, runs one query for the AjusteApuracaoUF rows whose
            // AjusteApuracaoID equals its AjusteApuracao and appends them. Example: three
            // adjustments yielding 2, 0 and 1 rows add 3 items.
            foreach (var ajusteItem in AjusteApuracaoIcms)
            {
                var listAjusteApuracaoUfItems = DBTaxOne.GetAll<AjusteApuracaoUF>(new KeyValuePair<string, object>(AjusteApuracaoUF.FieldsName.AjusteApuracaoID, ajusteItem.AjusteApuracao));
                if (!listAjusteApuracaoUfItems.IsEmpty())
                {
                    AjusteApuracaoUfs.AddRange(listAjusteApuracaoUfItems);
                }
            }
        }


        /// <summary>
        /// Resolves the establishment through a newly created EstabelecimentoRepositorio instead of
        /// the injected _estabelecimentoRepositorio, so a substituted repository does not affect
        /// this lookup. The establishment and period then go to the apuracao repository.
        /// </summary>
        private ApuracaoPeriodoResumo GetResumoApuracaoByTax(int tipoImposto)
        {

            var _estabeleRepositorio = new EstabelecimentoRepositorio();
            var estabelecimento = _estabeleRepositorio.GetByKey(EntidadeId);
            return _apuracaoResumoRepository.GetResumoApuracaoByTax(estabelecimento, tipoImposto, DataInicio, DataFinal);
        }

        /// <summary>
        /// Same establishment lookup as GetResumoApuracaoByTax, but it asks for every matching
        /// summary as a list.
        /// </summary>
        private List<ApuracaoPeriodoResumo> GetResumoApuracaoByTaxList(int tipoImposto)
        {
            var _estabeleRepositorio = new EstabelecimentoRepositorio();
            var estabelecimento = _estabeleRepositorio.GetByKey(EntidadeId);
            return _apuracaoResumoRepository.GetApuracaoPeriodoResumosByTaxList(estabelecimento, tipoImposto, DataInicio, DataFinal);
        }

        /// <summary>
        /// Throws when no establishment exists for EntidadeId, which stops LoadMovimento before any
        /// movements are read.
        /// </summary>
        private void LoadEstabelecimentos()
        {
            Estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);

            if (Estabelecimento == null)
                throw new Exception("Não foi encontrado nenhum establecimento");
        }

        /// <summary>
        /// When IsEmpty reports Movimentos empty, a new list is assigned. Otherwise entries and
        /// exits are appended to the existing contents, and the removal filter then runs over the
        /// whole list.
        /// </summary>
        private void LoadMovimentos()
        {
            if (Movimentos.IsEmpty())
                Movimentos = new List<Movimento>();

            AddMovimenteIfNotNull(IndicadorOperacaoEnum.Entrada);
            AddMovimenteIfNotNull(IndicadorOperacaoEnum.Saida);
            RemoverMovimentos();
        }

        private void RemoverMovimentos()
        {
            // Together with model 99, these situation codes cause a movement to be removed.
            // Example: a movement with Situacao "03" is dropped, while one with "00" and model
            // "55" is kept.
            string[] situacoesNaoInclusasNaDif = { "02","03","04","05"};

            Movimentos.RemoveAll(c => situacoesNaoInclusasNaDif.Contains(c.Situacao) || c.Model=="99");
        }

        /// <summary>
        /// Queries one operation direction for the entity and period and appends only a non-empty
        /// result. Because LoadMovimentos calls Entrada first, Entrada rows come before Saida rows
        /// in Movimentos.
        /// </summary>
        private void AddMovimenteIfNotNull(IndicadorOperacaoEnum operacao)
        {
            var movimentos = _movimentoRepository.GetAll(EntidadeId, operacao, DataInicio, DataFinal);
            if (!movimentos.IsEmpty())
                Movimentos.AddRange(movimentos);
        }

        /// <summary>
        /// Takes the first accountant returned for the entity. When there is none, it throws with
        /// the entity's ID and NomeFantasia, which requires LoadEntidade to have run first.
        /// </summary>
        private void LoadContadores()
        {
            var responsavel = _estabelecimentoRepositorio.GetContadoresByEstabelecimento(EntidadeId).FirstOrDefault();
            if (responsavel == null)
                throw new Exception($@"Não há nenhum responsável cadastrado na Entidade : {Entidade.ID}-{Entidade.NomeFantasia}");
            Contabilista = responsavel;
        }

        private void LoadEstoqueFinalAtual()
        {
            EstoqueFinalAtual = _inventarioFiscalItemRepository.GetById(InventarioFinId);
        }

        private void LoadEstoqueIncialAtual()
        {
            EstoqueIncialAtual = _inventarioFiscalItemRepository.GetById(InventarioIniId);
        }

        /// <summary>
        /// This loader and LoadEstoqueIncialAnterior both query InventarioId, so the two
        /// previous-period lists hold results of the same lookup. The current-period loaders use
        /// InventarioFinId and InventarioIniId, the same ids LoadInventarioFiscalFinal and
        /// LoadInventarioFiscalInicial query.
        /// </summary>
        private void LoadEstoqueFinalAnterior()
        {
            EstoqueFinalAnterior = _inventarioFiscalItemRepository.GetById(InventarioId);
        }

        private void LoadEstoqueIncialAnterior()
        {
            EstoqueIncialAnterior = _inventarioFiscalItemRepository.GetById(InventarioId);
        }
    }
}
