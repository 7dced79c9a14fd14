/*
 * Gathers everything a PIS/COFINS contribution file needs for one entity and period and exposes it
 * as public lists that register writers read. The caller sets EntidadeId, DataInicio, DataFinal,
 * the indicator properties and PisCofinsSetting, then calls LoadMoviment once. That method
 * validates the dates, picks the layout version, loads the establishments and their movements
 * under the cash or competence regime, then loads reference data such as items, participants,
 * units, natures, accounts and cost centers, each pruned to what Movimentos or the F records use.
 * Many loaders mutate shared Movimento objects and read lists filled by earlier steps, so the call
 * order in LoadMoviment is required.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using GaldeZa.Dominio.SpedEcf.PlanoDeContas;
using TaxOne.Tipos;
using TaxOne.Tipos.ComunsExtentions;
using TaxOne.Tipos.Log;
using GaldeZa.DI.Apuracao;
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.BusinessPartners;
using Obberel.DI.B1.Counties;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.PisCofins.BlocoM;
using GaldeZa.DI.PisCofins.BlocoM.Repositories;
using GaldeZa.DI.PisCofins.BlocoA;
using GaldeZa.DI.PisCofins.BlocoC;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.Repository.Bloco0;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.PisCofins.Repositories;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.DI.SpedPisCofins.NaturezaDaReceita;
using Consts = GaldeZa.DI.Sped.Consts;
using EstabelecimentoRepositorio = GaldeZa.DI.Sped.Repositories.EstabelecimentoRepositorio;
using IEstabelecimentoRepository = GaldeZa.DI.Sped.IEstabelecimentoRepository;
using IMovimentoRepository = GaldeZa.DI.Sped.IMovimentoRepository;
using IParticipanteRepository = GaldeZa.DI.Sped.IParticipanteRepository;
using IReducaoZRepository = GaldeZa.DI.Sped.IReducaoZRepository;
using ReducaoZRepositorio = GaldeZa.DI.Sped.Repositories.ReducaoZRepositorio;

namespace GaldeZa.DI.PisCofins
{
    public class ContribStore : IContribStore
    {
        #region Constructor

        private readonly IVigenciaDoPlanoDeContasRepository _vigenciaDoPlanoDeContasRepository;
        private readonly IVinculoDoPlanoReceitaComPlanoEntidadeRepository
            _vinculoDoPlanoReceitaComPlanoEntidadeRepository;
        private readonly IReducaoZRepository _reducaoZRepository;
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;
        private readonly IMovimentoRepository _movimentoRepository;
        private readonly IItemRepository _itemRepository;
        private readonly IParticipanteRepository _participanteRepository;
        private readonly INaturezaRepository _naturezaRepository;
        private readonly IPlanoContaRepository _planoContaRepository;
        private readonly IEquipamentoRepository _equipamentoRepository;
        private readonly IControleCreditosPisServico _controleCreditosPisRepository;
        private readonly IControleCreditosCofinsServico _controleCreditosCofinsRepository;
        private readonly ICentroCustoRepository _centroCustoRepositorio;
        private readonly IRelacaoCstCodNaturezaRepositorio _codNaturezaRepositorio;
        private readonly IApuracaoResumoRepository _apuracaoResumoRepository;
        /// <summary>
        /// Created here rather than injected; LoadM350Records reads its rows through this service.
        /// </summary>
        private BlocoMService _blocoMService = new BlocoMService();
        private Registro0120Repositorio _registro0120Repositorio = new Registro0120Repositorio();
        private ILog _log = LogFactory.GetLog<ContribStore>();

        /// <summary>
        /// Each repository parameter left null is replaced by a concrete default, except the two
        /// chart-of-accounts ones, which are stored as given; LoadVigenciaPlanoDeContas calls them,
        /// so they must be supplied before LoadMoviment. The record lists start empty so loaders
        /// can append; Participantes, Items, Estabelecimentos and Movimentos start null and are
        /// created by their loaders.
        /// </summary>
        public ContribStore(IEstabelecimentoRepository estabelecimentoRepositorio = null,
            IMovimentoRepository movimentoRepository = null,
            IItemRepository itemRepository = null, IParticipanteRepository participanteRepository = null,
            INaturezaRepository natruezaRepository = null,
            IPlanoContaRepository planoContaRepository = null, IReducaoZRepository reducaoZRepository = null,
            IEquipamentoRepository equipamentoRepository = null,
            IControleCreditosPisServico controleCreditosPisRepository = null,
            IControleCreditosCofinsServico controleCreditosCofinsRepository = null,
            ICentroCustoRepository centroCustoRepository = null,
            IVigenciaDoPlanoDeContasRepository vigenciaDoPlanoDeContasRepository = null,
            IVinculoDoPlanoReceitaComPlanoEntidadeRepository vinculoDoPlanoReceitaComPlanoEntidadeRepository = null,
            IApuracaoResumoRepository apuracaoResumoRepository = null)
        {
            _vigenciaDoPlanoDeContasRepository = vigenciaDoPlanoDeContasRepository;
            _vinculoDoPlanoReceitaComPlanoEntidadeRepository = vinculoDoPlanoReceitaComPlanoEntidadeRepository;
            _estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
            _movimentoRepository = movimentoRepository ?? new MovimentoRepositorio();
            _itemRepository = itemRepository ?? new ItemRepository();
            _participanteRepository = participanteRepository ?? new ParticipanteRepository();
            _naturezaRepository = natruezaRepository ?? new NaturezaRepository();
            _planoContaRepository = planoContaRepository ?? new PlanoContaRepository();
            _reducaoZRepository = reducaoZRepository ?? new ReducaoZRepositorio();
            _equipamentoRepository = equipamentoRepository ?? new EquipamentoRepository();
            _controleCreditosPisRepository = controleCreditosPisRepository ?? new ControleCreditosPisServico();
            _controleCreditosCofinsRepository = controleCreditosCofinsRepository ?? new ControleCreditosCofinsServico();
            _centroCustoRepositorio = centroCustoRepository ?? new CentroCustoRepository();
            _codNaturezaRepositorio = new RelacaoCstCodNaturezaRepositorio();
            _apuracaoResumoRepository = apuracaoResumoRepository ?? new ApuracaoResumoRepository();
            F100Records = new List<PisCofinsF100>();
            F120Records = new List<PisCofinsF120>();
            F130Records = new List<PisCofinsF130>();
            F150Records = new List<PisCofinsF150>();
            F200Records = new List<PisCofinsF200>();
            F600Records = new List<PisCofinsF600>();
            F700Records = new List<PisCofinsF700>();
            F800Records = new List<PisCofinsF800>();
            M100Records = new List<PisCofinsM100>();
            M200Records = new List<PisCofinsM200>();
            M350Records = new List<PisCofinsM350>();
            M500Records = new List<PisCofinsM500>();
            M600Records = new List<PisCofinsM600>();
            I100Records = new List<PisCofinsI100>();
            AlteracaoItemPeriodoList = new List<AlteracaoItemPeriodo>();
            ProcessoReferenciados = new List<ProcessoReferenciado>();
            ControleCreditosCofins1500 = new List<PisCofins1500>();
            ControleCreditosPis1100 = new List<PisCofins1100>();
            PisCofins1300Records = new List<PisCofins1300>();
            PisCofins1700Records = new List<PisCofins1700>();
            PisCofins0120List = new List<PisCofins0120>();
            DefinicoesNcmRegistroC600List = new List<DefinicoesNcmRegistroC600>();
        }

        #endregion

        #region PublicProperties

        public int EntidadeId { get; set; }
        /// <summary>
        /// DataInicio and DataFinal bound every period query and also drive the layout version and
        /// several date checks.
        /// </summary>
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public string NumeroReciboAnterior { get; set; }
        public VersaoLayoutEnum VersaoLayout { get; set; }
        public FinalidadeSpedFiscalEnum Finalidade { get; set; }
        public IndicadorSituacaoEspecialEnum IndicadorSituacao { get; set; }
        public NaturezaPisCofinsEnum IndicadorNatureza { get; set; }
        public AtividadePisCofinsEnum IndicadorAtividade { get; set; }
        public IncidenciaTributariaEnum IndicadorIncidenciaTributaria { get; set; }
        public ApropriacaoCreditoEnum IndicadorApropriacaoCredito { get; set; }
        public TipoContribuicaoEnum IndicadorTipoContribuicao { get; set; }
        public RegimeCumulativoEnum IndicadorRegimeCumulativo { get; set; }
        public IList<RelcaoCstCodNatureza> RelcaoCstCodNaturezas { get; set; }
        public List<ProcessoReferenciado> ProcessoReferenciados { get; set; }
        public List<Participante> Participantes { get; set; }
        public List<Item> Items { get; set; }
        public List<Estabelecimento> Estabelecimentos { get; set; }
        public IList<Contabilista> Contabilistas { get; set; }
        public IEnumerable<Responsavel> Responsaveis { get; set; }
        public List<Unidade> Unidades { get; set; }
        public IEnumerable<Natureza> NaturezasOperacoes { get; set; }
        public List<InformacaoComplementar> InformacoesComplementares { get; set; }
        public IEnumerable<PlanoConta> PlanoContas { get; set; }
        public List<CentroCusto> CentroCustos { get; set; }
        /// <summary>
        /// Central list: loaders append to it, remove rows from it, add synthetic rows for F100 and
        /// overwrite CardCode and participant codes on its elements, and most reference loaders
        /// keep only what it uses.
        /// </summary>
        public List<Movimento> Movimentos { get; set; }
        public List<EquipamentoEcf> EquipamentosEcfs { get; set; }
        public List<ReducaoZ> ReducoesZ { get; set; }
        public List<PisCofins1011> PisCofins1011Records { get; set; }
        public List<PisCofins1100> ControleCreditosPis1100 { get; set; }
        public List<PisCofins1500> ControleCreditosCofins1500 { get; set; }
        public List<PisCofins1300> PisCofins1300Records { get; set; }
        public List<PisCofins1700> PisCofins1700Records { get; set; }
        public List<PisCofinsF100> F100Records { get; set; }
        public List<PisCofinsF120> F120Records { get; set; }
        public List<PisCofinsF130> F130Records { get; set; }
        public List<PisCofinsF150> F150Records { get; set; }
        public List<PisCofinsF200> F200Records { get; set; }
        public List<PisCofinsF600> F600Records { get; set; }
        public List<PisCofinsF700> F700Records { get; set; }
        public List<PisCofinsF800> F800Records { get; set; }
        public List<PisCofinsM100> M100Records { get; set; }
        public List<PisCofinsM200> M200Records { get; set; }
        public List<PisCofinsM350> M350Records { get; set; }
        public List<PisCofinsM500> M500Records { get; set; }
        public List<PisCofinsM600> M600Records { get; set; }
        public List<PisCofinsI100> I100Records { get; set; }
        /// <summary>
        /// Filled only when ContribuicaoPrevidenciariaReceitaBruta is set; otherwise it stays
        /// empty.
        /// </summary>
        public List<Item> ItemsNaoListadosRegistro0200 { get; set; } = new List<Item>();
        public List<AlteracaoItemPeriodo> AlteracaoItemPeriodoList { get; set; }
        public List<BlocPCfops> CfopsBlocoP { get; set; }
        public List<BlocPCfopsExclusos> CfopsBlocoPDevolucao { get; set; }
        public List<string> NcmAtividadeSujeitas { get; set; }
        public List<string> NcmAtividadeSujeitasExcecoes { get; set; }
        public bool ContribuicaoPrevidenciariaReceitaBruta { get; set; }
        public IndicadorIncidenciaPeriodoReceitaBrutaEnum IndicadorIncidenciaPeriodoReceitaBruta { get; set; }
        public List<ApuracaoPeriodoResumo> ResumoApuracaoIcms { get; set; } = new List<ApuracaoPeriodoResumo>();
        public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; } = new List<ApuracaoPeriodoDetalhe>();
        public CodigoReceitaContribuicaoApuradaEnum ContribuicaoPrevidenciariaCodigoReceita { get; set; }
        public IndicadorGeracaoRegistroC100Enum IndicadorGeracaoRegistroC100 { get; set; }
        public IndicadorGeracaoRegistroC100Enum IndicadorApuracaoRegistroC100 { get; set; }
        public IndicadorComposicaoReceitaEnum IndicadorComposicaoReceita { get; set; }
        public string CodigoReceitaM205 { get; set; }
        public string CodigoReceitaM605 { get; set; }
        public List<MovimentoReceitaCaixa> MovimentoReceitaCaixa { get; set; }
        public List<VinculoDoPlanoReceitaComPlanoEntidade> VigenciaDoVinculoDoPlanoDeContas { get; set; }
        public List<PisCofins0120> PisCofins0120List { get; set; }
        public List<DefinicoesNcmRegistroC600> DefinicoesNcmRegistroC600List { get; set; }
        public bool IncluirRegistro0120 { get; set; }
        /// <summary>
        /// Read without a null check by several loaders (C600 definitions, participants, Cosit), so
        /// it must be set before LoadMoviment.
        /// </summary>
        public PisCofinsSetting PisCofinsSetting { get; set; }

        #endregion

        #region PublicMethods

        /// <summary>
        /// Non-cancelled contribution movements with a positive ValorContabil and a CST from the
        /// 1900 list, ordered by entity; meaningful only after LoadMoviment has filled Movimentos.
        /// </summary>
        public IEnumerable<Movimento> MovimentoRegistro1900()
        {
            return Movimentos
                .SomenteNaoCancelados()
                .SomenteContribuicaoSocial()
                .Where(v => v.ValorContabil > 0)
                .SomenteComCst(ConstsPisCofins.CstRegisto1900)
                .OrderBy(c => c.Entidade);
        }

        public void CheckIndicadorApropriacaoCreditoComum()
        {
        }

        /// <summary>
        /// Runs the whole load; the flag passed to ValidaDatas is true only for the Normal and
        /// Cisao situations. Establishments come before movements because each movement loader runs
        /// per establishment, and establishments without movement are dropped only after movements,
        /// F records and cash receipts exist. LoadItems precedes LoadUnidades, which reads Items,
        /// and RemoveEstabelecimentosComEscrituracaoMatriz follows the item, participant and nature
        /// loaders, which first move those establishments' data to the consolidating head office.
        /// Several loaders append instead of replacing, so one instance is loaded once.
        /// </summary>
        public void LoadMoviment()
        {
            ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicio, DataFinal,
                IndicadorSituacao == IndicadorSituacaoEspecialEnum.Normal ||
                IndicadorSituacao == IndicadorSituacaoEspecialEnum.Cisao);
            CheckIncidenciaTribuariaReceitaBruta();
            SetLayoutVersion();
            LoadEstabelecimentos();
            LoadMovimentos();
            LoadReduzoesZ();
            RemoveEstabelecimentosSemMovimento();
            LoadContadores();
            LoadItems();
            LoadParticipantes();
            LoadUnidades();
            LoadNatruezas();
            LoadPlanoContas();
            LoadVigenciaPlanoDeContas();
            LoadCentroCusto();
            LoadInformacoesComplementares();
            RemoveEstabelecimentosComEscrituracaoMatriz();
            LoadCfopsBlocoPIfNeeded();
            LoadTabelaAtividades();
            LoadRelcaoCstCodNaturezas();
            CarregarRegistro0120();
            CarregarCosit13();
            LoadDefinicoesC600PorNcm();
        }

        /// <summary>
        /// Runs only when ConsiderarNotasC600PorNcm is on, otherwise the list stays empty from the
        /// constructor; rows are selected by PisCofinsSetting.EntidadeId rather than EntidadeId.
        /// RegistroC100 uses these NCM codes to leave matching model 55 notes out of C100.
        /// </summary>
        private void LoadDefinicoesC600PorNcm()
        {
            if (!PisCofinsSetting.ConsiderarNotasC600PorNcm)
                return;

            DefinicoesNcmRegistroC600List = DBTaxOne.GetAll<DefinicoesNcmRegistroC600>(
                new KeyValuePair<string, object>(DefinicoesNcmRegistroC600.FieldsName.EntidadeId,
                    PisCofinsSetting.EntidadeId));
        }

        /// <summary>
        /// The entity's ConsiderarNaturezaPorCst flag decides: all CST-to-nature relations when
        /// set, an empty list otherwise.
        /// </summary>
        private void LoadRelcaoCstCodNaturezas()
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(EntidadeId);
            this.RelcaoCstCodNaturezas = entidade.ConsiderarNaturezaPorCst ? this._codNaturezaRepositorio.ObterTodos() : new List<RelcaoCstCodNatureza>();
        }

        /// <summary>
        /// Reads this establishment's item-change records and keeps only the last one whose start
        /// and end equal DataInicio and DataFinal exactly; its lines are filled and it is appended.
        /// The closing log line is reached only when no record matches.
        /// </summary>
        private void LoadAlteracaoItem0205(Estabelecimento estabelecimento)
        {
            _log.Info("Inicio do Carregamento das Alterações 0205");

            if (AlteracaoItemPeriodoList == null)
                AlteracaoItemPeriodoList = new List<AlteracaoItemPeriodo>();

            var alteracaoItemPeriodo = DBTaxOne.GetAll<AlteracaoItemPeriodo>(
                    new KeyValuePair<string, object>(AlteracaoItemPeriodo.FieldsName.EntidadeId,
                        estabelecimento.Codigo))
                .LastOrDefault(v => (v.DataInicial == DataInicio) && (v.DataFinal == DataFinal));

            if (alteracaoItemPeriodo != null)
            {
                alteracaoItemPeriodo.FillLines();
                AlteracaoItemPeriodoList.Add(alteracaoItemPeriodo);
                return;
            }

            _log.InfoFormat("Fim do Carregamento das Alterações do Items 0205 : Linhas {0}", AlteracaoItemPeriodoList.Count);
        }

        #endregion

        #region MyRegion

        /// <summary>
        /// Both lists are reset on each call; only NcmAtividadeSujeitas is filled, and only when
        /// the revenue-based contribution flag is set. A code is kept when its range contains
        /// DataInicio, start inclusive and end exclusive: a row whose DataFim equals DataInicio is
        /// left out.
        /// </summary>
        private void LoadTabelaAtividades()
        {
            _log.Info("Inicio do Carregamento das Tabelas de Atividades");

            NcmAtividadeSujeitas = new List<string>();
            NcmAtividadeSujeitasExcecoes = new List<string>();

            if (ContribuicaoPrevidenciariaReceitaBruta == true)
            {
                NcmAtividadeSujeitas =
                DBTaxOne.GetAll<CodigoAtividadeContribuicaoReceitaBruta>()
                    .Where(c => c.DataInicio <= DataInicio.Date && c.DataFim > DataInicio)
                    .Select(c => c.Ncm)
                    .ToList();
            }

            _log.InfoFormat("Fim do Carregamento das Tabelas de Atividades : Linhas {0}", NcmAtividadeSujeitas.Count);
        }

        #endregion

        #region Private

        /// <summary>
        /// Runs before any loading, so the load stops early when the revenue-based contribution
        /// flag is set but the incidence period is still Nenhum.
        /// </summary>
        private void CheckIncidenciaTribuariaReceitaBruta()
        {
            if (ContribuicaoPrevidenciariaReceitaBruta == true && IndicadorIncidenciaPeriodoReceitaBruta == IndicadorIncidenciaPeriodoReceitaBrutaEnum.Nenhum)
            {
                throw new Exception("A incidência tributária no período deve ser definido.");
            }
        }

        /// <summary>
        /// Both lists are rebuilt on each call from the Bloco P CFOP rows and the excluded CFOP
        /// rows of every establishment still in Estabelecimentos.
        /// </summary>
        private void LoadCfopsBlocoPIfNeeded()
        {
            CfopsBlocoP = new List<BlocPCfops>();
            CfopsBlocoPDevolucao = new List<BlocPCfopsExclusos>();

            foreach (var estabelecimentoItem in Estabelecimentos)
            {
                var blocPCfops = DBTaxOne.GetAll<BlocPCfops>(
                    new KeyValuePair<string, object>(BlocPCfops.FieldsName.EntityId,
                        estabelecimentoItem.Codigo));

                if (!blocPCfops.IsEmpty())
                {
                    CfopsBlocoP.AddRange(blocPCfops);
                }

                var blocPCfopsDevolucao = DBTaxOne.GetAll<BlocPCfopsExclusos>(
                    new KeyValuePair<string, object>(BlocPCfopsExclusos.FieldsName.EntityId,
                        estabelecimentoItem.Codigo));

                if (!blocPCfopsDevolucao.IsEmpty())
                {
                    CfopsBlocoPDevolucao.AddRange(blocPCfopsDevolucao);
                }
            }
        }

        /// <summary>
        /// Starts at the newest layout; the following checks use ever earlier thresholds and each
        /// one overrides the previous result, so the last check the start date satisfies decides.
        /// Example: a start date after the third threshold but not after the second passes the
        /// first two checks and ends with the second check's layout.
        /// </summary>
        private void SetLayoutVersion()
        {
            VersaoLayout = VersaoLayoutEnum.PeriodoApuracao_01_01_2020;

            if (DataInicio.FirstHour() <= new DateTime(2019, 12, 31))
            {
                VersaoLayout = VersaoLayoutEnum.PeriodoApuracao_01_01_2019;
            }

            if (DataInicio.FirstHour() <= new DateTime(2018, 12, 31))
            {
                VersaoLayout = VersaoLayoutEnum.PeriodoApuracao_01_06_2018;
            }

            if (DataInicio.FirstHour() <= new DateTime(2018, 5, 31))
            {
                VersaoLayout = VersaoLayoutEnum.PeriodoApuracao_01_07_2012;
            }

            if (DataInicio.FirstHour() <= new DateTime(2011, 12, 31))
            {
                VersaoLayout = VersaoLayoutEnum.PeriodoApuracao_01_04_2011;
            }
        }

        /// <summary>
        /// Drops establishments whose contributions are booked by the head office. If that empties
        /// the list, the main entity is read again so later steps still have it.
        /// </summary>
        private void RemoveEstabelecimentosComEscrituracaoMatriz()
        {
            Estabelecimentos.RemoveAll(c => c.EscrituracaoMatrizContribuicoes);

            if (Estabelecimentos.IsEmpty())
                Estabelecimentos = new List<Estabelecimento> { _estabelecimentoRepositorio.GetByKey(EntidadeId) };
        }

        /// <summary>
        /// True for either consolidated regime, cash or competence.
        /// </summary>
        public bool IsEscrituracaoConsolidada()
        {
            return IsRegimeCaixa() || IsRegimeCompetencia();
        }

        public bool IsRegimeCompetencia()
        {
            return IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaConsolidada;
        }

        public bool IsRegimeCaixa()
        {
            return IndicadorRegimeCumulativo == RegimeCumulativoEnum.CaixaConsolidada;
        }

        /// <summary>
        /// Decided by the establishments' own activity, not by IndicadorAtividade; true if any one
        /// of them is industrial.
        /// </summary>
        public bool IsIndustria()
        {
            return Estabelecimentos.Any(c => c.IndicadorAtividade == AtividadeEnum.IndustrialOrTreatedIndustrial);
        }

        public bool IsFinanceira()
        {
            return
                IndicadorAtividade == AtividadePisCofinsEnum.Financeira ||
                IndicadorAtividade == AtividadePisCofinsEnum.Imobiliaria;
        }

        public bool IsGenerateC100_C170_C400()
        {
            // None means no choice was made and enables both this and IsGenerateC180_C190_C490.
            return IndicadorGeracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.None ||
                IndicadorGeracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.C100_C170_C400;
        }

        public bool IsGenerateC180_C190_C490()
        {
            return IndicadorGeracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.None ||
                IndicadorGeracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.C180_C190_C490;
        }

        /// <summary>
        /// Every loaded cost center gets DataAlteracao set to DataInicio, then only those whose
        /// code appears as an F100 or F120 CentroCusto or as a movement's DimensaoFiscal are kept,
        /// so this must run after LoadMovimentos has filled those lists.
        /// </summary>
        private void LoadCentroCusto()
        {
            if (CentroCustos == null)
                CentroCustos = new List<CentroCusto>();

            CentroCustos = _centroCustoRepositorio.GetAll(EntidadeId).ToList();

            CentroCustos.ForEach(c => c.DataAlteracao = DataInicio);

            if (F100Records == null)
                F100Records = new List<PisCofinsF100>();

            if (F120Records == null)
                F120Records = new List<PisCofinsF120>();

            var centroCustosUtilizados = F100Records.Select(v => v.CentroCusto).Distinct().ToList();
            centroCustosUtilizados.AddRange(
                F120Records.Select(v => v.CentroCusto).Distinct().ToList()
                );
            centroCustosUtilizados.AddRange(Movimentos.Select(v => v.DimensaoFiscal).Distinct().ToList());

            CentroCustos.RemoveAll(c => centroCustosUtilizados.All(v => v != c.Codigo));
        }

        /// <summary>
        /// Distinct observation texts of non-cancelled movements, excluding energy supply CFOPs and
        /// ECF movements, are sorted and numbered as six-digit zero-padded codes from 000001; every
        /// movement of a group receives that code in CodObservacaoComplementar. Example: texts B
        /// and A give A the code 000001 and B 000002. Every entry uses EntidadeId as its
        /// establishment.
        /// </summary>
        private void LoadInformacoesComplementares()
        {
            if (InformacoesComplementares == null)
                InformacoesComplementares = new List<InformacaoComplementar>();

            var observecoesAgrupadas = Movimentos
                .SomenteNaoCancelados()
                .SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia)
                .SomenteComObservacoesComplementar()
                .SomenteSemMovimentoEcf()
                .GroupBy(m => m.ObservacaoComplementar)
                .OrderBy(m => m.Key);

            var codigoCount = 1;
            foreach (var agrupadoItem in observecoesAgrupadas)
            {
                var informacaoComplementar = new InformacaoComplementar
                {
                    Codigo = codigoCount.ToString(CultureInfo.InvariantCulture).PadLeft(6, '0'),
                    EstabelecimentoId = EntidadeId,
                    Texto = agrupadoItem.Key.Trim()
                };

                InformacoesComplementares.Add(informacaoComplementar);

                foreach (var movimentoItem in agrupadoItem)
                {
                    movimentoItem.CodObservacaoComplementar = informacaoComplementar.Codigo;
                }

                codigoCount++;
            }
        }

        /// <summary>
        /// Keeps only accounts referenced by a movement's AccountCode, an F100, F120 or F130
        /// ContaContabil, or a cash receipt's AcctCode; a match in any establishment is enough
        /// because only the account code is compared.
        /// </summary>
        private void LoadPlanoContas()
        {
            _log.Info("Inicio do Carregamento do Plano de Contas");

            if (PlanoContas == null)
                PlanoContas = new List<PlanoConta>();

            if (MovimentoReceitaCaixa == null)
                MovimentoReceitaCaixa = new List<MovimentoReceitaCaixa>();

            PlanoContas = _planoContaRepository.GetAll(EntidadeId);

            var movimentoAgrupad = Movimentos
             .AsParallel()
             .GroupBy(c => new { c.Entidade, c.AccountCode })
             .ToArray();

            Func<PlanoConta, bool> planoQueEstaNoMovimento = (plano) => movimentoAgrupad.Any(m => m.Key.AccountCode == plano.CodigoConta);
            Func<PlanoConta, bool> planoQueEstaNoRegistrsoF100 = (plano) => F100Records.Any(f => f.ContaContabil == plano.CodigoConta);
            Func<PlanoConta, bool> planoQueEstaNoRegistrsoF120 = (conta) => F120Records.Any(f => f.ContaContabil == conta.CodigoConta);
            Func<PlanoConta, bool> planoQueEstaNoRegistrsoF130 = (conta) => F130Records.Any(f => f.ContaContabil == conta.CodigoConta);
            Func<PlanoConta, bool> planoQueEstaNoMovimentoCaixa = (conta) => MovimentoReceitaCaixa.Any(f => f.AcctCode == conta.CodigoConta);

            // Filtered with PLINQ without AsOrdered, so the kept list need not follow the
            // repository order.
            var listaPlanoInvolveRegistros = PlanoContas
                .AsParallel()
                .Where(conta =>
                    planoQueEstaNoMovimento(conta) ||
                    planoQueEstaNoRegistrsoF100(conta) ||
                    planoQueEstaNoRegistrsoF120(conta) ||
                    planoQueEstaNoRegistrsoF130(conta) ||
                    planoQueEstaNoMovimentoCaixa(conta)
                    )
                .ToList();

            // DataAlteracao is capped at DataFinal: an account changed after the period end
            // reports DataFinal, earlier dates are left as they are.
            listaPlanoInvolveRegistros.ForEach(c => c.DataAlteracao = c.DataAlteracao > DataFinal ? DataFinal : c.DataAlteracao);
            PlanoContas = listaPlanoInvolveRegistros.ToList();

            _log.InfoFormat("Fim do Carregamento do Plano de Contas : Linhas {0}", PlanoContas.Count());
        }

        /// <summary>
        /// Chooses the newest validity whose date is on or before DataInicio, comparing dates only;
        /// later ones are ignored. Without any such validity the load stops with an exception. The
        /// chosen code then selects the linked accounts.
        /// </summary>
        private void LoadVigenciaPlanoDeContas()
        {
            var vigencia = _vigenciaDoPlanoDeContasRepository.GetVigencias(EntidadeId)
                .OrderByDescending(x => x.DataDaVigencia.Date)
                .Where(c => c.DataDaVigencia.Date <= DataInicio.Date)
                .FirstOrDefault();

            if (vigencia == null)
            {
                throw new Exception(" Não foi Definido Plano Referencial com vigência menor ou igual a Data Inicial Sped Contábil");
            }

            VigenciaDoVinculoDoPlanoDeContas = ObterContasVinculas(vigencia.Codigo);
        }

        private List<VinculoDoPlanoReceitaComPlanoEntidade> ObterContasVinculas(int codigo)
        {
            return
               _vinculoDoPlanoReceitaComPlanoEntidadeRepository.GetContasVinculadas(codigo).ToList();
        }

        /// <summary>
        /// Natures are read per establishment; those of establishments booked by the head office
        /// are moved to MatrizConsolidadora.
        /// </summary>
        private void LoadNatruezas()
        {
            if (NaturezasOperacoes == null)
                NaturezasOperacoes = new List<Natureza>();

            var modeloSaida = new[] { "01", "1B", "04", "55", "65" };
            var utilizacaoCfopApenasServico = new[] { "02", "03", "04", "05" };
            var naturezas = new List<Natureza>();

            foreach (var estabelecimento in Estabelecimentos)
            {
                var manutencoesEstab = _naturezaRepository.GetAll(estabelecimento.Codigo);

                if (estabelecimento.EscrituracaoMatrizContribuicoes)
                {
                    manutencoesEstab.ForEach(c => c.EstabecimentoId = estabelecimento.MatrizConsolidadora);
                }

                if (manutencoesEstab != null) naturezas.AddRange(manutencoesEstab);
            }

            // Movements that can carry a nature: the same five models as RegistroC100, situations
            // outside the list, no energy supply CFOP.
            var movimentoComNatureza = Movimentos
                .SomenteModelos(modeloSaida)
                .SomenteSituacoesDiferentes(utilizacaoCfopApenasServico)
                .SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia);

            //remove todas as naturezas sem movimento
            naturezas.RemoveAll(c => !movimentoComNatureza.Any(m => m.Utilizacao == c.Codigo && m.Entidade == c.EstabecimentoId));

            // Duplicates by establishment, code and description collapse into one. The query is
            // not materialized, so each enumeration of NaturezasOperacoes regroups and creates new
            // Natureza objects, and changes made to them are not kept.
            NaturezasOperacoes = naturezas
                .GroupBy(c => new { c.EstabecimentoId, c.Codigo, c.Descricao })
                .Select(c => new Natureza
                {
                    Codigo = c.Key.Codigo,
                    Descricao = c.Key.Descricao,
                    EstabecimentoId = c.Key.EstabecimentoId
                });
        }

        /// <summary>
        /// Units come from filtered movements and from Items, already pruned by LoadItems, each
        /// first described as UNIDADE followed by the code.
        /// </summary>
        private void LoadUnidades()
        {
            _log.Info("Inicio do Carregamento das Unidades");

            var apenasServicoSaida = new[] { "02", "03", "04", "05" };
            var utilizacaoCfopApenasServico = new[] { "57", "67", "06", "29", "28" };

            if (Unidades == null)
                Unidades = new List<Unidade>();

            var manutencoesMov = new List<Unidade>();
            manutencoesMov.AddRange(
                Movimentos.SomenteSemModelos(utilizacaoCfopApenasServico)
                .SomenteSituacoesDiferentes(apenasServicoSaida)
                .SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia)
                .Select(c => new Unidade
                {
                    EstabelecimentoId = c.Entidade,
                    Codigo = c.UnitMsr,
                    Descricao = $"UNIDADE {c.UnitMsr}"
                })
                .ToList());

            manutencoesMov.AddRange(
                Items.Select(c => new Unidade
                {
                    EstabelecimentoId = c.EstabelecimentoId,
                    Codigo = c.Unidade,
                    Descricao = $"UNIDADE {c.Unidade}"
                })
                .ToList());

            var unidadeRepo = new UnidadeRepositorio();
            var unidadesTodas = new List<Unidade>();
            foreach (var estab in Estabelecimentos)
            {
                unidadesTodas.AddRange(unidadeRepo.GetAll(estab.Codigo));
            }

            // The first repository description found for a code, across all establishments,
            // replaces the default description on every matching unit.
            foreach (var unidadeSap in unidadesTodas.GroupBy(u => u.Codigo))
            {
                manutencoesMov
                    .Where(u => u.Codigo == unidadeSap.Key)
                    .ToList().ForEach(u =>
                    {
                        u.Descricao = unidadeSap.First().Descricao;
                    });
            }

            // Duplicates by establishment, code and description are reduced to one; the result is
            // appended to Unidades rather than replacing it.
            Unidades.AddRange(manutencoesMov.GroupBy(c => new { c.EstabelecimentoId, c.Codigo, c.Descricao })
                .Select(c => c.First())
                .ToList());

            _log.InfoFormat("Fim do Carregamento das Unidades : Linhas {0}", Unidades.Count);
        }

        /// <summary>
        /// Collects participants per establishment; for establishments booked by the head office
        /// they move to MatrizConsolidadora and are skipped when that code and establishment pair
        /// is already present. In the cash regime none are added here.
        /// </summary>
        private void LoadParticipantes()
        {
            _log.Info("Inicio do Carregamento dos Participantes");

            if (Participantes == null)
                Participantes = new List<Participante>();

            ParallelQuery<Participante> participantesEscriturar;

            foreach (var estabelecimento in Estabelecimentos)
            {
                var participantesEstabelicimento = GetParticipantesFromMovimento(estabelecimento);

                if (estabelecimento.EscrituracaoMatrizContribuicoes)
                {
                    participantesEstabelicimento.ForEach(c =>
                    {
                        c.EstabelecimentoId = estabelecimento.MatrizConsolidadora;
                    });

                    participantesEstabelicimento.RemoveAll(c => Participantes.Any(p => p.Codigo == c.Codigo && p.EstabelecimentoId == c.EstabelecimentoId));
                }

                if (participantesEstabelicimento != null && IsRegimeCaixa() == false)
                {
                    Participantes.AddRange(participantesEstabelicimento);
                }
            }

            // Runs after Participantes is filled, because F100 CardCode values are translated
            // through it.
            UpdateCodigoParticipanteF100Records();

            _log.InfoFormat("Tratamento de Parceiros sem movimento");

            // Keeps a participant only if a non-cancelled movement has the same Entidade and
            // CardCode, or any F100 CardCode equals its code. GetParticipantesFromMovimento set
            // CardCode to the participant code, which is what lets the movement match succeed.
            var movimentoAgrupado = Movimentos
                .SomenteNaoCancelados()
                .AsParallel()
                .GroupBy(c => new { c.Entidade, c.CardCode }).ToArray();

            Func<Participante, bool> parceiroQueEstaNoMovimento = (particpante) => movimentoAgrupado
                .AsParallel()
                .Any(m => m.Key.Entidade == particpante.EstabelecimentoId && m.Key.CardCode == particpante.Codigo);

            Func<Participante, bool> participanteQueEstaNoRegistrsoF100 = (item) => F100Records
                .AsParallel()
                .Any(f => f.CardCode == item.Codigo);

            participantesEscriturar = Participantes
                .AsParallel()
                .Where(partcipante =>
                    parceiroQueEstaNoMovimento(partcipante) ||
                    participanteQueEstaNoRegistrsoF100(partcipante));

            Participantes = participantesEscriturar.ToList();

            _log.InfoFormat("Fim do Carregamento dos Participantes : Linhas {0}", Participantes.Count);
        }

        /// <summary>
        /// For each F100 with a CardCode, the first participant whose CardCode equals it supplies
        /// its Codigo; codes without such a participant stay unchanged.
        /// </summary>
        private void UpdateCodigoParticipanteF100Records()
        {
            if (F100Records == null)
                return;

            foreach (var f100 in F100Records)
            {
                if (!string.IsNullOrEmpty(f100.CardCode))
                {
                    var particpante = Participantes.FirstOrDefault(p => p.CardCode == f100.CardCode);

                    if (particpante != null)
                        f100.CardCode = particpante.Codigo;
                }
            }
        }

        private List<Participante> GetParticipantesFromMovimento(Estabelecimento estabelecimento)
        {
            // Movements of this establishment with a participant code and no energy supply CFOP.
            var movimentos = Movimentos
                .Where(c => c.Participante != null && !string.IsNullOrWhiteSpace(c.Participante.Codigo))
                .SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia)
                .SomenteEstabelecimento(estabelecimento)
                .ToList();

            // When the setting is on, every movement sharing a DocEntry with an outgoing
            // final-consumer note of the BlocoA models is dropped.
            if (PisCofinsSetting.NaoEscriturarConsumidorFinalNFCe)
            {
                var docEntrysDosMovimentosDoServico = movimentos
                        .SomenteSaidas()
                        .SomenteModelos(BlocoA.BlocoA.modelos)
                        .SomenteNotasConsumidorFinal()
                        .Select(c => c.DocEntry).ToList();

                movimentos = movimentos.Where(c => !docEntrysDosMovimentosDoServico.Contains(c.DocEntry)).ToList();
            }

            // The list is new but its elements are the shared Movimento objects, so writing the
            // participant code into CardCode also changes Movimentos.
            movimentos.ForEach(c => c.CardCode = c.Participante.Codigo);

            // One participant per code from non-cancelled movements; the first occurrence wins.
            var listOut = movimentos
                .SomenteNaoCancelados()
                .GroupBy(c => c.Participante.Codigo)
                .Select(c => c.First().Participante).ToList();

            // Participants that appear only in this establishment's F100 records are read from the
            // business partner database and added.
            if (F100Records.Any())
            {
                var codParticipantes = F100Records
                    .Where(f => !string.IsNullOrEmpty(f.CardCode) && f.EntidadeId == estabelecimento.Codigo)
                    .Where(c => !movimentos.Any(d => d.CardCode == c.CardCode))
                    .Select(c => c.CardCode)
                    .Distinct()
                    .ToList();

                var participatrsF100 = GetParticipantesByCardCodes(codParticipantes,
                    estabelecimento.Codigo);

                if (participatrsF100.Any())
                    listOut.AddRange(participatrsF100);

            }

            // Checks F100 rows of every establishment, not just this one: an empty result is
            // returned only when this establishment has no movements left and no F100 row anywhere
            // has a CardCode.
            var f100NaoAssociadoAinda =
                F100Records.Any(f => !string.IsNullOrEmpty(f.CardCode));

            if (movimentos.IsEmpty() && !f100NaoAssociadoAinda)
                return new List<Participante>();

            return listOut;
        }

        /// <summary>
        /// Builds participants from the business partner data in the entity's company database; an
        /// unknown entity gives an empty list and an unknown code is skipped. After a failed
        /// address, fiscal id or county lookup the object is recreated empty so values of the
        /// previous code are not copied. A country not found gets a fixed default code.
        /// </summary>
        private List<Participante> GetParticipantesByCardCodes(List<string> codParticipantes, int entidadeId)
        {
            var participantes = new List<Participante>();

            var entidade = DBTaxOne.GetByKey<Entidade>(entidadeId);

            if (entidade == null)
                return participantes;

            var partner = new BusinessPartner(entidade.CompanyDb);
            var partnerAddress = new BusinessPartnerAddress(entidade.CompanyDb);
            var partnerFiscalId = new BusinessPartnerFiscalID(entidade.CompanyDb);
            var county = new County(entidade.CompanyDb);

            foreach (var item in codParticipantes)
            {
                if (!partner.GetByKey(item))
                {
                    partner = new BusinessPartner(entidade.CompanyDb);
                    continue;
                }

                if (!partnerAddress.GetByKey(partner.CardCode, partner.ShipToDef, eAdresType.Shipping))
                {
                    partnerAddress = new BusinessPartnerAddress(entidade.CompanyDb);
                }

                if (!partnerFiscalId.GetByKey(partner.CardCode, string.Empty, eAdresType.Shipping))
                {
                    partnerFiscalId = new BusinessPartnerFiscalID(entidade.CompanyDb);
                }

                if (!county.GetByKey(partnerAddress.County.To<int>()))
                {
                    county = new County(entidade.CompanyDb);
                }

                var country = DBTaxOne.GetByKey<BacenCountry>(partnerAddress.Country);

                var participante = new Participante
                {
                    EstabelecimentoId = entidadeId,
                    Codigo = partner.CardCode,
                    Nome = partner.CardName,
                    CodigoPais = country?.BacenCode ?? "9999999",
                    Cnpj = partnerFiscalId.TaxId0,
                    Cpf = partnerFiscalId.TaxId4,
                    Ie = partnerFiscalId.TaxId1,
                    CodigoMunicipio = county.IbgeCode,
                    Suframa = partnerFiscalId.TaxId8,
                    Endereco = $"{partnerAddress.AddrType.Trim()} {partnerAddress.Street}".ToUpper(),
                    Numero = partnerAddress.StreetNo,
                    Complemento = partnerAddress.Building,
                    Cep = partnerAddress.ZipCode,
                    Bairro = partnerAddress.Block.ToUpper()
                };

                participantes.Add(participante);
            }

            return participantes;
        }

        /// <summary>
        /// Items per establishment, moved to MatrizConsolidadora where the head office books them,
        /// plus the period's item changes. Kept are items used by a movement of the same
        /// establishment with no energy supply CFOP, a situation outside the first list and a model
        /// outside the second, or named in any F100.
        /// </summary>
        private void LoadItems()
        {
            _log.Info("Inicio do Carregamento dos Items");

            if (Items == null)
                Items = new List<Item>();

            if (F100Records == null)
                F100Records = new List<PisCofinsF100>();

            foreach (var estabelecimento in Estabelecimentos)
            {
                var itemsEstabelecimento = _itemRepository.GetAll(estabelecimento.Codigo);

                if (estabelecimento.EscrituracaoMatrizContribuicoes)
                {
                    itemsEstabelecimento.ForEach(c => c.EstabelecimentoId = estabelecimento.MatrizConsolidadora);
                }

                if (itemsEstabelecimento != null)
                    Items.AddRange(itemsEstabelecimento);

                LoadAlteracaoItem0205(estabelecimento);
            }

            var utilizacaoNotaSaida = new[] { "02", "03", "04", "05" };
            var utilizacaoNotaEntrada = new[] { "57", "67", "06", "29", "28" };
            var movimentoAgrupad = Movimentos
             .AsParallel()
             .SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia)
             .SomenteSituacoesDiferentes(utilizacaoNotaSaida)
             .SomenteSemModelos(utilizacaoNotaEntrada)
             .GroupBy(c => new { c.Entidade, c.Item })
             .ToArray();

            Func<Item, bool> itemQueEstaNoMovimento = (item) => movimentoAgrupad
               .Any(m => m.Key.Entidade == item.EstabelecimentoId && m.Key.Item == item.Codigo);
            Func<Item, bool> itemQueEstaNoRegistrsoF100 = (item) => F100Records.Any(f => f.ItemCode == item.Codigo);

            // With the revenue-based contribution flag, items used in movements of the excluded
            // models are recorded separately; this runs before Items is pruned, so it sees the
            // full list.
            if (ContribuicaoPrevidenciariaReceitaBruta)
            {
                var movimentosIgnoradosRegistro0200 = Movimentos
                .AsParallel()
                .SomenteSemCfops(ConstsPisCofins.CfopFornecimentoEnergia)
                .SomenteSituacoesDiferentes(utilizacaoNotaSaida)
                .SomenteModelos(utilizacaoNotaEntrada)
                .GroupBy(c => new { c.Entidade, c.Item })
                .ToArray();

                Func<Item, bool> itemsQueNaoEstaoNoRegistro0200 = (item) => movimentosIgnoradosRegistro0200
                  .Any(m => m.Key.Entidade == item.EstabelecimentoId && m.Key.Item == item.Codigo);

                ItemsNaoListadosRegistro0200 = Items
                .AsParallel()
                   .Where(item => itemsQueNaoEstaoNoRegistro0200(item))
               .ToList();
            }

            var itensIncluidoNoC100 = Items
            .AsParallel()
            .Where(item =>
                itemQueEstaNoMovimento(item) ||
                itemQueEstaNoRegistrsoF100(item));

            Items = itensIncluidoNoC100.ToList();

            _log.InfoFormat("Fim do Carregamento das Itens : Linhas {0}", Items.Count);
        }

        /// <summary>
        /// Accountants of all establishments, one per Crc with the first kept; the load stops when
        /// none is configured. Rows are appended to an existing list.
        /// </summary>
        private void LoadContadores()
        {
            var estabContadores = new List<Contabilista>();

            foreach (var estabelecimento in Estabelecimentos)
            {
                var cont = _estabelecimentoRepositorio.GetContadoresByEstabelecimento(estabelecimento.Codigo);

                if (cont != null)
                    estabContadores.AddRange(cont);
            }

            if (Contabilistas == null)
                Contabilistas = new List<Contabilista>();

            foreach (var estabContador in estabContadores.GroupBy(c => c.Crc))
            {
                Contabilistas.Add(estabContador.First());
            }

            if (!Contabilistas.Any())
                throw new Exception("Não encontrado contadores configurados na(s) entidades(s)");
        }

        /// <summary>
        /// An establishment is dropped when it has no movement, is not the main entity, has
        /// EscrituracaoMatriz false, and has no F100, F120 or cash receipt row. Example: a branch
        /// with no movement but one F120 row stays.
        /// </summary>
        private void RemoveEstabelecimentosSemMovimento()
        {
            if (F100Records == null)
                F100Records = new List<PisCofinsF100>();

            if (F120Records == null)
                F120Records = new List<PisCofinsF120>();

            if (MovimentoReceitaCaixa == null)
                MovimentoReceitaCaixa = new List<MovimentoReceitaCaixa>();

            var estabelecimentosSemMovimento = Estabelecimentos
                .Where(c => Movimentos.All(m => m.Entidade != c.Codigo) && c.Codigo != EntidadeId && c.EscrituracaoMatriz == false)
                .ToList();

            //Remove estabelecimento com registro F100
            estabelecimentosSemMovimento.RemoveAll(i => F100Records.Any(f => f.EntidadeId == i.Codigo));

            //Remove estabelecimento com registro F120
            estabelecimentosSemMovimento.RemoveAll(i => F120Records.Any(f => f.EntidadeId == i.Codigo));

            // A cash receipt row for the establishment also keeps it.
            estabelecimentosSemMovimento.RemoveAll(i => MovimentoReceitaCaixa.Any(f => f.EntidadeId == i.Codigo));

            Estabelecimentos.RemoveAll(r => estabelecimentosSemMovimento.Any(i => i.Codigo == r.Codigo));
        }

        /// <summary>
        /// A list that already has rows is kept and appended to. The regime selects the loader.
        /// </summary>
        private void LoadMovimentos()
        {
            _log.Info("Inicio do Carregamento dos Movimentos");

            if (Movimentos.IsEmpty())
                Movimentos = new List<Movimento>();

            if (IsRegimeCaixa())
            {
                LoadMovimentoCaixa();
            }
            else
            {
                LoadMovimentoCompetencia();
            }

            _log.InfoFormat("Fim do Carregamento dos Movimentos : Total de Linhas [{0}]", Movimentos.Count);
        }

        /// <summary>
        /// Per establishment: cash receipts, F200, F600, F700 and outgoing movements only; no
        /// incoming movements, F100 or M records are loaded in this regime.
        /// </summary>
        private void LoadMovimentoCaixa()
        {
            foreach (var estabelecimento in Estabelecimentos)
            {
                LoadMovimentoReceitaCaixa(estabelecimento);
                LoadF200Records(estabelecimento);
                LoadF600Records(estabelecimento);
                LoadF700Records(estabelecimento);
                AddMovimenteIfNotNull(estabelecimento, IndicadorOperacaoEnum.Saida);
            }
        }

        /// <summary>
        /// Order per establishment matters: imported-F100 documents are removed before synthetic
        /// F100 movements are added; processes are loaded before the 1011 rows, which are reloaded
        /// for all processes collected so far; the CFOP and credit filters run after all of the
        /// establishment's movements exist.
        /// </summary>
        private void LoadMovimentoCompetencia()
        {
            foreach (var estabelecimento in Estabelecimentos)
            {
                AddMovimenteIfNotNull(estabelecimento, IndicadorOperacaoEnum.Entrada);
                AddMovimenteIfNotNull(estabelecimento, IndicadorOperacaoEnum.Saida);
                LoadF100Records(estabelecimento);
                RemoveMovimentIfExistsF100(estabelecimento);
                LaodF100ReferenteM400eM800(estabelecimento);
                LoadF120Records(estabelecimento);
                LoadF130Records(estabelecimento);
                LoadF150Records(estabelecimento);
                LoadF200Records(estabelecimento);
                LoadF600Records(estabelecimento);
                LoadControleDeCreditos(estabelecimento);
                Load1300Records(estabelecimento);
                Load1700Records(estabelecimento);
                LoadF700Records(estabelecimento);
                LoadF800Records(estabelecimento);
                LoadI100Records(estabelecimento);
                LoadM100Records(estabelecimento);
                LoadM200Records(estabelecimento);
                LoadM350Records(estabelecimento);
                LoadM500Records(estabelecimento);
                LoadM600Records(estabelecimento);
                RemoveByCfops(estabelecimento);
                RemoveEntradasSemOperacaoCredito(estabelecimento);
                RemoverParticipanteNotaFiscalConsumidorEletronico(estabelecimento);
                LoadProcessoReferenciado(estabelecimento);
                Load1011Records(estabelecimento);
            }
        }

        /// <summary>
        /// Clears the participant code and CardCode on this establishment's model 65 movements and
        /// on outgoing model 03 movements with a CPF or without a CNPJ whose municipality is not
        /// the foreign code. Runs inside LoadMovimentos, so LoadParticipantes later skips these
        /// movements because their code is blank.
        /// </summary>
        private void RemoverParticipanteNotaFiscalConsumidorEletronico(Estabelecimento estabelecimento)
        {
            //65 Saída
            var movimentoModeloNfce = Movimentos.SomenteEstabelecimento(estabelecimento).SomenteModelos(new[] { "65" })
                .AsParallel();

            foreach (var movimentoItem in movimentoModeloNfce)
            {
                movimentoItem.Participante.Codigo = string.Empty;
                movimentoItem.CardCode = string.Empty;
            }

            var modelo = new[] { "03" };

            var movimentoModelo01 = Movimentos
                .SomenteEstabelecimento(estabelecimento)
                .SomenteSaidas()
                .SomenteModelos(modelo)
                .Where(c => (c.Cpf != string.Empty || c.Cnpj == string.Empty) && (c.CodIBGE != Consts.CodigoMunicipioExterior))
                .AsParallel();

            foreach (var movimentoItem in movimentoModelo01)
            {
                movimentoItem.Participante.Codigo = string.Empty;
                movimentoItem.CardCode = string.Empty;
            }
        }

        /// <summary>
        /// Appends this establishment's rows queried with DataInicio and DataFinal on Periodo and
        /// with a null PisCofinsSettingId.
        /// </summary>
        private void Load1700Records(Estabelecimento estabelecimento)
        {
            if (PisCofins1700Records == null)
                PisCofins1700Records = new List<PisCofins1700>();

            var registro1700 = DBTaxOne.CreateObject<PisCofins1700>();

            var query = new TableQuery(registro1700);
            query.Where.Add(new QueryParam(registro1700.Collumns[PisCofins1700.Name.EntidadeId], estabelecimento.Codigo));
            query.Where.Add(new QueryParam(registro1700.Collumns[PisCofins1700.Name.Periodo], DataInicio, DataFinal));
            query.Where.Add(new QueryParam(registro1700.Collumns[PisCofins1700.Name.PisCofinsSettingId], eCondition.IsNull));
            PisCofins1700Records.AddRange(registro1700.FillCollection<PisCofins1700>(query));
        }

        /// <summary>
        /// Same query pattern as Load1700Records, on the 1300 table.
        /// </summary>
        private void Load1300Records(Estabelecimento estabelecimento)
        {
            if (PisCofins1300Records == null)
                PisCofins1300Records = new List<PisCofins1300>();

            var model = DBTaxOne.CreateObject<PisCofins1300>();

            var query = new TableQuery(model);
            query.Where.Add(new QueryParam(model.Collumns[PisCofins1300.Name.EntidadeId], estabelecimento.Codigo));
            query.Where.Add(new QueryParam(model.Collumns[PisCofins1300.Name.Periodo], DataInicio, DataFinal));
            query.Where.Add(new QueryParam(model.Collumns[PisCofins1300.Name.PisCofinsSettingId], eCondition.IsNull));
            PisCofins1300Records.AddRange(model.FillCollection<PisCofins1300>(query));
        }

        /// <summary>
        /// Turns each F100 record of this establishment into an outgoing Movimento with situation
        /// 00, copying item, CSTs, rates, value, account and nature of revenue, so later filters
        /// and the item and account loaders also see F100 data. DocEntry and CardCode are not set
        /// on these rows. Nothing is added when F100Records is empty, as after LoadF100Records
        /// skipped.
        /// </summary>
        private void LaodF100ReferenteM400eM800(Estabelecimento estabelecimento)
        {
            if (F100Records == null)
                F100Records = new List<PisCofinsF100>();

            if (Movimentos == null)
                Movimentos = new List<Movimento>();

            if (F100Records.IsEmpty())
                return;

            var f100 = F100Records.Where(c => c.EntidadeId == estabelecimento.Codigo).ToList();

            Movimentos.AddRange(f100.Select(m => new Movimento
            {
                Entidade = m.EntidadeId,
                Item = m.ItemCode,
                CstPis = m.CstPis,
                CstCofins = m.CstCofins,
                AliqPis = m.AliquotaPis,
                AliqCofins = m.AliquotaCofins,
                ValorMercadoria = m.ValorItem,
                IndicadorOperacao = IndicadorOperacaoEnum.Saida,
                ObjType = m.ObjType,
                DocLanc = m.DocDate,
                Situacao = "00",
                AccountCode = m.ContaContabil,
                Cnpj = m.Cnpj,
                NatReceita = m.NaturezaReceita
            }));
        }

        /// <summary>
        /// Appends this establishment's F130 rows for the period that have no PisCofinsSettingId.
        /// </summary>
        private void LoadF130Records(Estabelecimento estabelecimento)
        {
            if (F130Records == null)
                F130Records = new List<PisCofinsF130>();

            var f130 = DBTaxOne.CreateObject<PisCofinsF130>();

            var query = new TableQuery(f130);
            query.Where.Add(new QueryParam(f130.Collumns[PisCofinsF130.FieldsName.EntidadeId], estabelecimento.Codigo));
            query.Where.Add(new QueryParam(f130.Collumns[PisCofinsF130.FieldsName.DataMovimento], DataInicio, DataFinal));
            query.Where.Add(new QueryParam(f130.Collumns[PisCofinsF130.FieldsName.PisCofinsSettingId], eCondition.IsNull));
            F130Records.AddRange(f130.FillCollection<PisCofinsF130>(query));
        }

        /// <summary>
        /// Appends this establishment's F150 rows for the period that have no PisCofinsSettingId.
        /// </summary>
        private void LoadF150Records(Estabelecimento estabelecimento)
        {
            if (F150Records == null)
                F150Records = new List<PisCofinsF150>();

            var f150 = DBTaxOne.CreateObject<PisCofinsF150>();

            var query = new TableQuery(f150);
            query.Where.Add(new QueryParam(f150.Collumns[PisCofinsF150.FieldsName.EntidadeId], estabelecimento.Codigo));
            query.Where.Add(new QueryParam(f150.Collumns[PisCofinsF150.FieldsName.DataMov], DataInicio, DataFinal));
            query.Where.Add(new QueryParam(f150.Collumns[PisCofinsF150.FieldsName.PisCofinsSettingId], eCondition.IsNull));
            F150Records.AddRange(f150.FillCollection<PisCofinsF150>(query));
        }

        /// <summary>
        /// No PisCofinsSettingId filter here, unlike the F loaders.
        /// </summary>
        private void LoadM600Records(Estabelecimento estabelecimento)
        {
            if (M600Records == null)
                M600Records = new List<PisCofinsM600>();

            var m600 = DBTaxOne.CreateObject<PisCofinsM600>();

            var query = new TableQuery(m600);
            query.Where.Add(new QueryParam(m600.Collumns[PisCofinsM600.FieldsName.EntidadeId],
                estabelecimento.Codigo));
            query.Where.Add(new QueryParam(m600.Collumns[PisCofinsM600.FieldsName.DocDate], DataInicio, DataFinal));

            M600Records.AddRange(m600.FillCollection<PisCofinsM600>(query));

            // LoadListM610 runs over the whole accumulated list, including records added for
            // earlier establishments.
            M600Records.ForEach(c1 => c1.LoadListM610());
        }

        private void LoadM200Records(Estabelecimento estabelecimento)
        {
            if (M200Records == null)
                M200Records = new List<PisCofinsM200>();

            var m200 = DBTaxOne.CreateObject<PisCofinsM200>();

            var query = new TableQuery(m200);
            query.Where.Add(new QueryParam(m200.Collumns[PisCofinsM200.FieldsName.EntidadeId],
                estabelecimento.Codigo));
            query.Where.Add(new QueryParam(m200.Collumns[PisCofinsM200.FieldsName.DocDate], DataInicio,
                DataFinal));
            M200Records.AddRange(m200.FillCollection<PisCofinsM200>(query));
            // LoadListM210 runs over the whole accumulated list, including records added for
            // earlier establishments.
            M200Records.ForEach(i1 => i1.LoadListM210());
        }

        /// <summary>
        /// M350 rows come from the BlocoM service rather than a table query.
        /// </summary>
        private void LoadM350Records(Estabelecimento estabelecimento)
        {
            if (M350Records == null)
                M350Records = new List<PisCofinsM350>();

            M350Records.AddRange(_blocoMService.ObterRegistrosM350Por(estabelecimento.Codigo, DataInicio, DataFinal));
        }

        /// <summary>
        /// Cash receipts by document date; after each append, rows with SumAppliedLine zero or
        /// negative are removed from the whole list.
        /// </summary>
        private void LoadMovimentoReceitaCaixa(Estabelecimento estabelecimento)
        {
            if (MovimentoReceitaCaixa == null)
                MovimentoReceitaCaixa = new List<MovimentoReceitaCaixa>();

            if (Movimentos == null)
                Movimentos = new List<Movimento>();

            var repo = new MovimentoReceitaCaixaRepositorio();
            var response = repo.GetAll(estabelecimento.Codigo, TipoDataReceitaCaixaEnum.DataDocumento, DataInicio, DataFinal);

            if (response.IsEmpty())
                return;

            MovimentoReceitaCaixa.AddRange(response);
            MovimentoReceitaCaixa.RemoveAll(c => c.SumAppliedLine <= 0);
        }

        /// <summary>
        /// Loads I100 rows, then for each its I200 list and for each I200 its I300 list; the child
        /// loads run over the whole accumulated list.
        /// </summary>
        private void LoadI100Records(Estabelecimento estabelecimento)
        {
            if (I100Records == null)
                I100Records = new List<PisCofinsI100>();

            var i100 = DBTaxOne.CreateObject<PisCofinsI100>();

            var query = new TableQuery(i100);
            query.Where.Add(new QueryParam(i100.Collumns[PisCofinsI100.FieldsName.EntidadeId], estabelecimento.Codigo));
            query.Where.Add(new QueryParam(i100.Collumns[PisCofinsI100.FieldsName.DataMovimento], DataInicio, DataFinal));
            query.Where.Add(new QueryParam(i100.Collumns[PisCofinsI100.FieldsName.PisCofinsSettingId], eCondition.IsNull));
            I100Records.AddRange(i100.FillCollection<PisCofinsI100>(query));
            I100Records.ForEach(i1 => i1.LoadI200List());
            I100Records.ForEach(i1 => i1.I200List.ForEach(i2 => i2.LoadI300List()));
        }

        /// <summary>
        /// Only processes whose DataInicial is on or after DataInicio and whose DataFinal is on or
        /// before DataFinal, so a process that started before the period is not loaded.
        /// </summary>
        private void LoadProcessoReferenciado(Estabelecimento estabelecimento)
        {
            if (ProcessoReferenciados == null)
                ProcessoReferenciados = new List<ProcessoReferenciado>();

            var process1010 = DBTaxOne.CreateObject<ProcessoReferenciado>();

            var query = new TableQuery(process1010);
            query.Where.Add(new QueryParam(process1010.Collumns[ProcessoReferenciado.FieldsName.EntidadeId],
                estabelecimento.Codigo));
            query.Where.Add(new QueryParam(process1010.Collumns[ProcessoReferenciado.FieldsName.DataInicial],
                eCondition.MajorEqual, DataInicio));
            query.Where.Add(new QueryParam(process1010.Collumns[ProcessoReferenciado.FieldsName.DataFinal], eCondition.MinorEqual,
                DataFinal));

            ProcessoReferenciados.AddRange(process1010.FillCollection<ProcessoReferenciado>(query));

        }

        /// <summary>
        /// Removes every movement that matches, by entity, ObjType and DocEntry, a document in the
        /// F100 imported-documents table for this establishment and period.
        /// </summary>
        private void RemoveMovimentIfExistsF100(Estabelecimento estabelecimento)
        {
            var documentsImportedList = new List<PisCofinsF100DocumentsImported>();
            var documentsImportedTable = DBTaxOne.CreateObject<PisCofinsF100DocumentsImported>();

            var query = new TableQuery(documentsImportedTable);
            query.Where.Add(new QueryParam(documentsImportedTable.Collumns[PisCofinsF100DocumentsImported.FieldsName.EntityId],
                estabelecimento.Codigo));
            query.Where.Add(new QueryParam(documentsImportedTable.Collumns[PisCofinsF100DocumentsImported.FieldsName.DocDate],
                    DataInicio, DataFinal));

            documentsImportedList.AddRange(documentsImportedTable.FillCollection<PisCofinsF100DocumentsImported>(query));

            Movimentos.RemoveAll(m =>
                documentsImportedList.Any(d =>
                    m.Entidade == d.EntityId && m.ObjType == d.ObjType && m.DocEntry == d.DocEntry));
        }

        private void LoadF120Records(Estabelecimento estabelecimento)
        {
            if (F120Records == null)
                F120Records = new List<PisCofinsF120>();

            var f120 = DBTaxOne.CreateObject<PisCofinsF120>();

            var query = new TableQuery(f120);
            query.Where.Add(new QueryParam(f120.Collumns[PisCofinsF120.FieldsName.EntidadeId], estabelecimento.Codigo));
            query.Where.Add(new QueryParam(f120.Collumns[PisCofinsF120.FieldsName.DataMovimento], DataInicio, DataFinal));
            query.Where.Add(new QueryParam(f120.Collumns[PisCofinsF120.FieldsName.PisCofinsSettingId], eCondition.IsNull));
            F120Records.AddRange(f120.FillCollection<PisCofinsF120>(query));
        }

        /// <summary>
        /// Skipped for cumulative incidence in the consolidated competence regime; F100Records then
        /// stays empty and the F100-based steps add nothing.
        /// </summary>
        private void LoadF100Records(Estabelecimento estabelecimento)
        {
            if (IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo
                && IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaConsolidada)
                return;

            if (F100Records == null)
                F100Records = new List<PisCofinsF100>();

            var f100 = DBTaxOne.CreateObject<PisCofinsF100>();

            var query = new TableQuery(f100);
            query.Where.Add(new QueryParam(f100.Collumns[PisCofinsF100.FieldsName.EntidadeId], estabelecimento.Codigo));
            query.Where.Add(new QueryParam(f100.Collumns[PisCofinsF100.FieldsName.DocDate], DataInicio, DataFinal));
            query.Where.Add(new QueryParam(f100.Collumns[PisCofinsF100.FieldsName.PisCofinsSettingId], eCondition.IsNull));
            F100Records.AddRange(f100.FillCollection<PisCofinsF100>(query));
        }

        private void LoadF600Records(Estabelecimento estabelecimento)
        {
            if (F600Records == null)
                F600Records = new List<PisCofinsF600>();

            var f600 = DBTaxOne.CreateObject<PisCofinsF600>();

            var query = new TableQuery(f600);
            query.Where.Add(new QueryParam(f600.Collumns[PisCofinsF600.FieldsName.EntidadeId],
                estabelecimento.Codigo));
            query.Where.Add(new QueryParam(f600.Collumns[PisCofinsF600.FieldsName.DataRetencao], DataInicio,
                DataFinal));
            query.Where.Add(new QueryParam(f600.Collumns[PisCofinsF600.FieldsName.PisCofinsSettingId],
                eCondition.IsNull));
            F600Records.AddRange(f600.FillCollection<PisCofinsF600>(query));
        }

        private void LoadF700Records(Estabelecimento estabelecimento)
        {
            if (F700Records == null)
                F700Records = new List<PisCofinsF700>();

            var f700 = DBTaxOne.CreateObject<PisCofinsF700>();

            var query = new TableQuery(f700);
            query.Where.Add(new QueryParam(f700.Collumns[PisCofinsF700.FieldsName.EntidadeId], estabelecimento.Codigo));
            query.Where.Add(new QueryParam(f700.Collumns[PisCofinsF700.FieldsName.DataMovimento], DataInicio, DataFinal));
            query.Where.Add(new QueryParam(f700.Collumns[PisCofinsF700.FieldsName.PisCofinsSettingId], eCondition.IsNull));
            F700Records.AddRange(f700.FillCollection<PisCofinsF700>(query));
        }

        private void LoadF800Records(Estabelecimento estabelecimento)
        {
            if (F800Records == null)
                F800Records = new List<PisCofinsF800>();

            var f800 = DBTaxOne.CreateObject<PisCofinsF800>();

            var query = new TableQuery(f800);
            query.Where.Add(new QueryParam(f800.Collumns[PisCofinsF800.FieldsName.EntidadeId],
                estabelecimento.Codigo));
            query.Where.Add(new QueryParam(f800.Collumns[PisCofinsF800.FieldsName.DataPeriodoApuracao],
                DataInicio, DataFinal));
            query.Where.Add(new QueryParam(f800.Collumns[PisCofinsF800.FieldsName.PisCofinsSettingId],
                eCondition.IsNull));
            F800Records.AddRange(f800.FillCollection<PisCofinsF800>(query));
        }

        /// <summary>
        /// Cleared and reloaded each time for all process ids collected so far; after the last
        /// establishment it holds the 1011 rows of every loaded process.
        /// </summary>
        private void Load1011Records(Estabelecimento estabelecimento)
        {
            if (PisCofins1011Records == null)
                PisCofins1011Records = new List<PisCofins1011>();

            var pic1011 = DBTaxOne.CreateObject<PisCofins1011>();

            var query = new TableQuery(pic1011);
            var listProcessId = ProcessoReferenciados.Select(x => x.Id).ToList();
            query.Where.Add(new QueryParam(pic1011.Collumns[PisCofins1011.FieldsName.ProcessoReferenciado1010Id],
                    eCondition.In, listProcessId));

            PisCofins1011Records.Clear();
            PisCofins1011Records.AddRange(pic1011.FillCollection<PisCofins1011>(query));
        }

        /// <summary>
        /// Credit control rows dated after DataFinal are dropped; there is no lower bound, so rows
        /// of earlier periods stay.
        /// </summary>
        private void LoadControleDeCreditos(Estabelecimento estabelecimento)
        {
            if (ControleCreditosPis1100 == null)
                ControleCreditosPis1100 = new List<PisCofins1100>();

            var cPis1100 = _controleCreditosPisRepository.ObterTodos(estabelecimento.Codigo);
            cPis1100.RemoveAll(v => v.DocDate > DataFinal);

            ControleCreditosPis1100.AddRange(cPis1100);

            if (ControleCreditosCofins1500 == null)
                ControleCreditosCofins1500 = new List<PisCofins1500>();

            var cCofins1500 = _controleCreditosCofinsRepository.GetAll(estabelecimento.Codigo);
            cCofins1500.RemoveAll(v => v.DocDate > DataFinal);

            ControleCreditosCofins1500.AddRange(cCofins1500);
        }

        private void LoadF200Records(Estabelecimento estabelecimento)
        {
            if (F200Records == null)
                F200Records = new List<PisCofinsF200>();

            var f200 = DBTaxOne.CreateObject<PisCofinsF200>();

            var query = new TableQuery(f200);
            query.Where.Add(new QueryParam(f200.Collumns[PisCofinsF200.FieldsName.EntidadeId],
                estabelecimento.Codigo));
            query.Where.Add(new QueryParam(f200.Collumns[PisCofinsF200.FieldsName.DataOperacaoVenda], DataInicio,
                DataFinal));
            query.Where.Add(new QueryParam(f200.Collumns[PisCofinsF200.FieldsName.PisCofinsSettingId],
                eCondition.IsNull));
            F200Records.AddRange(f200.FillCollection<PisCofinsF200>(query));
        }

        private void LoadM100Records(Estabelecimento estabelecimento)
        {
            if (M100Records == null)
                M100Records = new List<PisCofinsM100>();

            var m100 = DBTaxOne.CreateObject<PisCofinsM100>();

            var query = new TableQuery(m100);
            query.Where.Add(new QueryParam(m100.Collumns[PisCofinsM100.FieldsName.EntidadeId],
                estabelecimento.Codigo));
            query.Where.Add(new QueryParam(m100.Collumns[PisCofinsM100.FieldsName.DocDate], DataInicio, DataFinal));

            M100Records.AddRange(m100.FillCollection<PisCofinsM100>(query));
        }

        private void LoadM500Records(Estabelecimento estabelecimento)
        {
            if (M500Records == null)
                M500Records = new List<PisCofinsM500>();

            var m500 = DBTaxOne.CreateObject<PisCofinsM500>();

            var query = new TableQuery(m500);
            query.Where.Add(new QueryParam(m500.Collumns[PisCofinsM500.FieldsName.EntidadeId], estabelecimento.Codigo));
            query.Where.Add(new QueryParam(m500.Collumns[PisCofinsM500.FieldsName.DocDate], DataInicio, DataFinal));

            M500Records.AddRange(m500.FillCollection<PisCofinsM500>(query));
        }

        /// <summary>
        /// For foreign movements: without a CPF the CNPJ becomes a fixed 14-digit filler and CPF is
        /// cleared; with a CPF, CPF becomes an 11-digit filler and CNPJ is cleared.
        /// </summary>
        private void AtualizaCnpjEstrangeiro()
        {
            foreach (var movimento in Movimentos.SomenteExtrangeiros())
            {
                if (string.IsNullOrWhiteSpace(movimento.Cpf))
                {
                    movimento.Cnpj = "99999999999999";
                    movimento.Cpf = string.Empty;
                }
                else
                {
                    movimento.Cnpj = string.Empty;
                    movimento.Cpf = "99999999999";
                }
            }
        }

        /// <summary>
        /// Removes incoming movements of this establishment unless both CstPis and CstCofins are
        /// configured as credit CSTs. Example: CstPis listed and CstCofins not, the movement is
        /// removed; with no configured CST every incoming movement of the establishment goes.
        /// </summary>
        private void RemoveEntradasSemOperacaoCredito(Estabelecimento estabelecimento)
        {
            var cstComCredito = DBTaxOne.GetAll<CstComCreditContrib>(
                new KeyValuePair<string, object>(
                    CstComCreditContrib.FieldsName.EntidadeId, estabelecimento.Codigo))
                .Select(c => c.CstId).ToArray();

            Movimentos.RemoveAll(c => c.Entidade == estabelecimento.Codigo && c.IndicadorOperacao == IndicadorOperacaoEnum.Entrada
                                      && (!cstComCredito.Contains(c.CstCofins) || !cstComCredito.Contains(c.CstPis)));
        }

        /// <summary>
        /// Removes this establishment's movements whose CFOP is flagged NotBook; all CFOP rows are
        /// read and filtered in memory.
        /// </summary>
        private void RemoveByCfops(Estabelecimento estabelecimento)
        {
            var cfops = DBTaxOne.GetAll<CfopPisCofins>()
                .Where(c => c.EntidadeId == estabelecimento.Codigo && c.NotBook).ToList();

            if (cfops.IsEmpty())
                return;

            Movimentos.RemoveAll(m => m.Entidade == estabelecimento.Codigo && cfops.Any(c => c.CfopId == m.Cfop));
        }

        /// <summary>
        /// Reads the contribution movements for one direction and the period and appends them.
        /// </summary>
        private void AddMovimenteIfNotNull(Estabelecimento estabelecimento, IndicadorOperacaoEnum operacao)
        {
            var movimentos = _movimentoRepository.GetAllContribuicoes(estabelecimento.Codigo, operacao, DataInicio,
                DataFinal);

            if (!movimentos.IsEmpty())
                Movimentos.AddRange(movimentos);
        }

        #endregion

        #region Teste

        /// <summary>
        /// Runs the full LoadMoviment, so the instance should not be loaded again, and returns the
        /// movements whose CST is null.
        /// </summary>
        public List<Movimento> MovComCstNull()
        {
            //Apenas teste
            LoadMoviment();
            return Movimentos.SomenteCstNull().ToList();
        }

        #endregion

        #region Carregamento de Estabelecimentos

        /// <summary>
        /// Main entity first, failing when it does not exist, then the establishments under it not
        /// booked by the head office.
        /// </summary>
        private void LoadEstabelecimentos()
        {
            if (Estabelecimentos == null)
                Estabelecimentos = new List<Estabelecimento>();

            var estabelecimentoTomador = _estabelecimentoRepositorio.GetByKey(EntidadeId);

            if (estabelecimentoTomador == null)
                throw new Exception("Não foi encontrado nenhum establecimento");

            Estabelecimentos.Add(estabelecimentoTomador);

            var estabelecimentoIncluirEscMatrizNaLista = _estabelecimentoRepositorio.GetByMatriz(EntidadeId)
                .Where(c => c.EscrituracaoMatrizContribuicoes == false);

            foreach (var estabelIncluir in estabelecimentoIncluirEscMatrizNaLista)
            {
                Estabelecimentos.Add(estabelIncluir);
            }

            // For a participation account company every establishment takes the ostensive entity's
            // CNPJ.
            if (IndicadorNatureza == NaturezaPisCofinsEnum.SociedadeEmContaDeParticipacao)
            {
                SetSociedadeOstensivaCnpj();
            }
        }

        /// <summary>
        /// Reads the company record for EntidadeId, then the ostensive entity it names; only when
        /// that entity is found is its CNPJ written to every establishment loaded so far.
        /// </summary>
        private void SetSociedadeOstensivaCnpj()
        {
            var entSociedade = DBTaxOne.CreateObject<SociedadeEmContaDeParticipacao>();

            entSociedade.Entidade = this.EntidadeId;
            entSociedade.GetByKey();

            var entidade = DBTaxOne.CreateObject<Entidade>();
            entidade.ID = entSociedade.EntidadeOstensiva;

            if (entidade.GetByKey())
            {
                Estabelecimentos.ForEach(c =>
                    {
                        c.Cnpj = entidade.CNPJ;
                    }
                    );
            }
        }

        #endregion Carregamento de Estabelecimentos

        #region Carregamento de Reduções Z

        /// <summary>
        /// Equipment selected by the code 2D for the current establishments, then their reductions
        /// in the period, then only equipment with at least one reduction. Runs before
        /// establishments without movement are removed.
        /// </summary>
        private void LoadReduzoesZ()
        {
            _log.Info("Inicio do Carregamento das Reduções Z");

            var estabelecimentosIdArray = Estabelecimentos.Select(c => c.Codigo).ToArray();

            EquipamentosEcfs = _equipamentoRepository.GetBy("2D", estabelecimentosIdArray);
            var equipamentosEcfsIdsArray = EquipamentosEcfs.Select(c => c.Codigo).ToArray();
            ReducoesZ = _reducaoZRepository.GetByPeriodo(DataInicio, DataFinal, equipamentosEcfsIdsArray).ToList();

            EquipamentosEcfs = EquipamentosEcfs
                .Where(equi => ReducoesZ.Any(reducao => reducao.EquipamentoId == equi.Codigo))
                .ToList();

            _log.InfoFormat("Fim do Carregamento das Reduções Z : Linhas {0}", ReducoesZ.Count);
        }

        #endregion Carregamento de Reduções Z

        /// <summary>
        /// Only when IncluirRegistro0120 is set, replacing the list from the constructor.
        /// </summary>
        private void CarregarRegistro0120()
        {
            if (IncluirRegistro0120)
            {
                PisCofins0120List = _registro0120Repositorio.ObterTodosRegistros0120Por(DataInicio, DataFinal,
                    EntidadeId);
            }
        }

        #region Processo de Cosit

        /// <summary>
        /// Only with the Cosit13 setting. The ICMS summary is loaded first because the M215 and
        /// M615 adjustments sum it; the process is added after Load1011Records ran, so it has no
        /// 1011 rows.
        /// </summary>
        private void CarregarCosit13()
        {
            if (PisCofinsSetting.Cosit13)
            {
                ObterApuracaoICMS();
                ObterProcessoCosit13();
                ObterRegistrosM200Cosit();
                ObterRegistrosM600Cosit();
            }
        }

        /// <summary>
        /// Details are read only for the highest PeriodoApuracao among the summaries; with no
        /// summaries the detail list keeps its previous content.
        /// </summary>
        private void ObterApuracaoICMS()
        {
            ResumoApuracaoIcms = GetResumoByTaxList(1);

            if (ResumoApuracaoIcms.Count == 0)
                return;

            var periodoResumoMaximo = ResumoApuracaoIcms.Max(c => c.PeriodoApuracao);

            ResumoApuracaoIcmsDetalhe =
                DBTaxOne.GetAll<ApuracaoPeriodoDetalhe>(
                    new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId,
                        periodoResumoMaximo));

            if (ResumoApuracaoIcmsDetalhe == null)
                ResumoApuracaoIcmsDetalhe = new List<ApuracaoPeriodoDetalhe>();
        }

        /// <summary>
        /// Loads the main entity and asks for its summaries of the given tax type in the period.
        /// </summary>
        private List<ApuracaoPeriodoResumo> GetResumoByTaxList(int tipoImposto)
        {
            var estabelecimentoRepositorio = new Sped.Repositories.EstabelecimentoRepositorio();
            var estabelecimentoTomador = estabelecimentoRepositorio.GetByKey(EntidadeId);

            return _apuracaoResumoRepository.GetApuracaoPeriodoResumosByTaxList(estabelecimentoTomador,
                tipoImposto, DataInicio, DataFinal);
        }

        /// <summary>
        /// An in-memory process built from the settings, not read from the database.
        /// </summary>
        private void ObterProcessoCosit13()
        {
            var processoReferenciado = new ProcessoReferenciado
            {
                NumeroProcesso = PisCofinsSetting.NumeroProcesso,
                SecaoJudiciaria = PisCofinsSetting.SecaoJudiciaria,
                Vara = PisCofinsSetting.Vara,
                AcaojudicialId = 1,
                Descricao = PisCofinsSetting.DescricaoResumidaJuridica,
                DataProcesso = PisCofinsSetting.DataDaSentenca
            };

            ProcessoReferenciados.Add(processoReferenciado);
        }

        /// <summary>
        /// Builds one extra M200 holding an empty M205 and one M210 with the fixed PIS rate and one
        /// M215 per establishment with a nonzero adjustment, and appends it after any M200 loaded
        /// from the database.
        /// </summary>
        private void ObterRegistrosM200Cosit()
        {
            // M200
            var m200 = DBTaxOne.CreateObject<PisCofinsM200>();
            CodigoReceitaM205 = "691201";

            // M205
            var m205 = DBTaxOne.CreateObject<PisCofinsM205>();

            // M210
            var m210 = DBTaxOne.CreateObject<PisCofinsM210>();
            m210.CodigoContribSocial = 1;

            // M215
            foreach (var estabelecimento in Estabelecimentos)
            {
                var m215 = ObterRegistrosM215Cosit(estabelecimento);

                if (m215.ValorAjuste != 0)
                    m210.M215List.Add(m215);
            }

            m210.AliqPis = (decimal)1.65;
            m200.M205List.Add(m205);
            m200.M210List.Add(m210);

            if (M200Records == null)
                M200Records = new List<PisCofinsM200>();

            M200Records.Add(m200);
        }

        /// <summary>
        /// ValorAjuste is the sum of ValorImpostoRecolher over this establishment's ICMS summaries:
        /// two summaries of 300 and 200 give 500; no summary gives 0, and the caller then leaves it
        /// out.
        /// </summary>
        private PisCofinsM215 ObterRegistrosM215Cosit(Estabelecimento estabelecimento)
        {
            var resumoApuracoesList = ResumoApuracaoIcms.Where(c => c.Entidade == estabelecimento.Codigo).ToList();
            var m215 = DBTaxOne.CreateObject<PisCofinsM215>();
            m215.IndTipoAjusteId = 0;
            m215.ValorAjuste = resumoApuracoesList.Sum(c => c.ValorImpostoRecolher);
            m215.CodAjuste = 21;
            m215.NumProcesso = PisCofinsSetting.NumeroProcesso;
            m215.DescricaoAjuste = "Exclusão do ICMS da Base de Cálculo da Contribuição";
            m215.DataReferencia = DataFinal;
            m215.CodigoDaContaAnalitica = PisCofinsSetting.ContaAnalitica;
            m215.CnpjDoEstabelecimento = estabelecimento.Cnpj.NoSimbols();
            m215.InformacaoComplementar = $"Processo nº {PisCofinsSetting.NumeroProcesso}";

            return m215;
        }

        /// <summary>
        /// Mirror of ObterRegistrosM200Cosit for COFINS, with the fixed COFINS rate on the M610.
        /// </summary>
        private void ObterRegistrosM600Cosit()
        {
            // M600
            var m600 = DBTaxOne.CreateObject<PisCofinsM600>();
            CodigoReceitaM605 = "585601";

            // M605
            var m605 = DBTaxOne.CreateObject<PisCofinsM605>();

            // M610
            var m610 = DBTaxOne.CreateObject<PisCofinsM610>();
            m610.CodigoContribSocial = 1;

            // M615
            foreach (var estabelecimento in Estabelecimentos)
            {
                var m615 = ObterRegistrosM615Cosit(estabelecimento);

                if (m615.ValorAjuste != 0)
                    m610.M615List.Add(m615);
            }

            m610.AliqCofins = (decimal)7.6;
            m600.M605List.Add(m605);
            m600.M610List.Add(m610);

            if (M600Records == null)
                M600Records = new List<PisCofinsM600>();

            M600Records.Add(m600);
        }

        /// <summary>
        /// Same as ObterRegistrosM215Cosit except that the process number and complementary
        /// information are left empty.
        /// </summary>
        private PisCofinsM615 ObterRegistrosM615Cosit(Estabelecimento estabelecimento)
        {
            var resumoApuracoesList = ResumoApuracaoIcms.Where(c => c.Entidade == estabelecimento.Codigo).ToList();
            var m615 = DBTaxOne.CreateObject<PisCofinsM615>();
            m615.IndTipoAjusteId = 0;
            m615.ValorAjuste = resumoApuracoesList.Sum(c => c.ValorImpostoRecolher);
            m615.CodAjuste = 21;
            m615.NumProcesso = string.Empty;
            m615.DescricaoAjuste = "Exclusão do ICMS da Base de Cálculo da Contribuição";
            m615.DataReferencia = DataFinal;
            m615.CodigoDaContaAnalitica = PisCofinsSetting.ContaAnalitica;
            m615.CnpjDoEstabelecimento = estabelecimento.Cnpj.NoSimbols();
            m615.InformacaoComplementar = string.Empty;

            return m615;
        }

        #endregion
    }
}
