/*
 * Holds the state and data access for one EFD-Contribuições (PIS/COFINS) generation run. The
 * constructor takes a data connection factory, the connected SAP user and a few services, builds
 * default repositories for most optional ones, and resolves the remaining collaborators itself.
 * Public properties carry the entity, period, layout and indicator choices. Many record lists are
 * shared with other parts of the class and start empty so they can be filled without null checks.
 * The participant properties each take the current thread's data connection and return a deferred
 * LINQ to DB query over the "Parceiros" table.
 */
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.Expressions;
using LinqToDB.Linq;
using LinqToDB.Mapping;
using Obberel.DI.B1.Itens;
using Obberel.DI.B1.Parceiros;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.CSTDeducaoAjuste;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.PisCofins.Repositories;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.AuxiliarTelaApuracao.ApuracaoPisCofins.RegistroM200M600;
using GaldeZa.DI.Sped.CreditoPorReceitaBruta;
using GaldeZa.DI.Sped.DocumentosFiscaisEntradaECF;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.Sped.Repository;
using GaldeZa.DI.Sped.Settings.DocumentoAbertura;
using GaldeZa.DI.Sped.Settings.DocumentoFiscal;
using GaldeZa.DI.Sped.Settings.DocumentoFiscalII;
using GaldeZa.DI.Sped.Settings.NumerosSequenciaisDoGR;
using GaldeZa.DI.Sped.Settings.PENDENTES;
using GaldeZa.DI.Sped.Settings.Resolucoes;
using GaldeZa.DI.Sped.Settings.Resolucoes_2022;
using GaldeZa.DI.Sped.Settings.TabelaDeRelacionamentos;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.DI.SpedPisCofins.NaturezaDaReceita;
using GaldeZa.DI.Utils;
using GaldeZa.DI.Utils.UtilxD100;
using GaldeZa.DI.Utils.UtilxF100;
using GaldeZa.DI.Utils.UtilxF120;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Servicos.BlocoF;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using GaldeZa.Dominio.Sbo.ServicesLayer.Producao.SituacaoDaNotaFiscal;
using GaldeZa.DI.Sped.Criacao_e_Consolidacao_de_Entidades;
using TaxOne.Ecf.UI;
using TaxOne.Infra.ControleVersoes;
using TaxOne.Tipos;
using GaldeZa.DI.PisCofins.PendenciaNaConfiguracaoDasEntidades;
using GaldeZa.DI.Criacao_e_Consolidacao_de_Entidades.PendentesConfiguracao;
using GaldeZa.Dominio.Sbo.CamposDeUsuarios;
using GaldeZa.DI.Sped.MovimentosIssue;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.Dominio.ConfiguracoesGerais.Entidades;
using GaldeZa.DI.Sped.ArrumarMovimento.IPI;
using GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF120Contribuicoes;
using GaldeZa.Dominio.FonteDeDadosFiscais.LinhasCabecalhoDocumentosSAP.SPEDContribuicoes;
using TaxOne.Infra.BancoDeDados;
using GaldeZa.Dominio.SpedEcf.PlanoDeContas;
using GaldeZa.Dominio.Sbo.Configuracoes;
using GaldeZa.DI.PisCofins.BlocoM;
using GaldeZa.DI.PisCofins.Settings.Repository.Bloco0;
using GaldeZa.DI.PisCofins.Settings.ConfiguracoesAjustesContribuicaoPISCOFINS;
using GaldeZa.DI.PisCofins.Settings.RateioProporcional;
using GaldeZa.DI.PisCofins.Settings.RegimeCompetenciaCaixa;
using GaldeZa.DI.PisCofins.Settings.Repository.NaturezaTipoCredito;
using Entidade = GaldeZa.DI.Entidades.Entidade;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class ContribStore : IContribStore
    {
        #region Properties
        private readonly TaxOne.Tipos.Log.ILog _log = TaxOne.Tipos.Log.LogFactory.GetLog<ContribStore>();
        /// <summary>
        /// Keeps the factory rather than an open connection. It is stored exactly as passed, with
        /// no fallback, so a null factory is only noticed when something uses it.
        /// </summary>
        private readonly IDataConnectionFactory _dataConnection;
        private readonly IVigenciaDoPlanoDeContasRepository _vigenciaDoPlanoDeContasRepository;
        private readonly IVinculoDoPlanoReceitaComPlanoEntidadeRepository _vinculoDoPlanoReceitaComPlanoEntidadeRepository;
        private readonly IReducaoZRepository _reducaoZRepository;
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;
        private readonly IMovimentoRepository _movimentoRepository;
        private readonly IItemRepository _itemRepository;
        private readonly IParticipanteRepository _participanteRepository;
        private readonly INaturezaRepository _naturezaRepository;
        private readonly IPlanoContaRepository _planoContaRepository;
        private readonly IEquipamentoRepository _equipamentoRepository;
        private readonly IControleCreditosPisServico _controleCreditosPisServico;
        private readonly IControleCreditosCofinsServico _controleCreditosCofinsService;
        private readonly ICentroCustoRepository _centroCustoRepositorio;
        private readonly IRelacaoCstCodNaturezaRepositorio _codNaturezaRepositorio;
        private readonly IApuracaoResumoRepository _apuracaoResumoRepository;
        private readonly ILancamentosContabeisReceitaBruta _lancamentosContabeisReceitaBruta;
        private readonly ITodasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS _todasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS;
        private readonly ITodosOsLcmsF550 _todosOsLcmsF550;
        private readonly ITodasAsLinhasDoLCMDoSAP _todosLCMs;
        private readonly IF130Servico _f130Servico;
        private readonly ITodasAsEntidades _todasAsEntidades;
        private readonly ITodosOsCamposDeUsuariosDoSap _todosOsCamposDeUsuariosDoSap;
        /// <summary>
        /// A public, writable field, unlike the readonly dependencies around it. The constructor
        /// never sets it, so it stays null until some other code assigns the entity.
        /// </summary>
        public Entidade _entidade;
        /// <summary>
        /// Copied once from usuarioDoSap.UserId during construction. If the connected user changes
        /// later, this value does not follow it.
        /// </summary>
        private readonly int _usuarioDoSapConectado;
        /// <summary>
        /// Not assigned in the constructor, so it is null until something assigns the
        /// segmented-account mapping.
        /// </summary>
        private Dictionary<string, string> _deParaContaSegmentada;
        /// <summary>
        /// A concurrent dictionary keyed by an int, so several threads can add or read connections
        /// at the same time without an outer lock.
        /// </summary>
        private readonly ConcurrentDictionary<int, TaxOne.Infra.BancoDeDados.DataConnection> _connections = new ConcurrentDictionary<int, TaxOne.Infra.BancoDeDados.DataConnection>();
        /// <summary>
        /// These services are always created here with new and cannot be passed in through the
        /// constructor. Each ContribStore instance therefore gets its own copies.
        /// </summary>
        private readonly ControleRetencaoPISServico _controleRetencaoPisServico = new ControleRetencaoPISServico();
        private readonly ControleRetencaoCOFINSServico _controleRetencaoCofinsServico = new ControleRetencaoCOFINSServico();
        private readonly ConfiguracaoAjusteContribuicaoPISCOFINSServico _configuracaoAjusteContribuicaoPISCOFINSServico = new ConfiguracaoAjusteContribuicaoPISCOFINSServico();
        private readonly BlocoMService _blocoMService = new BlocoMService();
        private readonly Registro0120Repositorio _registro0120Repositorio = new Registro0120Repositorio();
        private readonly ConfiguracaoRateioProporcionalServico _configuracaoRateioProporcionalServico = new ConfiguracaoRateioProporcionalServico();
        private readonly ConfiguracaoLCMRegimeCompetenciaCaixaServico _configuracaoLcmRegimeCompetenciaCaixaServico = new ConfiguracaoLCMRegimeCompetenciaCaixaServico();

        /// <summary>
        /// Starts as an empty list, so code that reads it before it is loaded sees no
        /// configurations rather than null.
        /// </summary>
        private List<ConfiguracaoRateioProporcional> _configuracoesRateioProporcional = new List<ConfiguracaoRateioProporcional>();
        /// <summary>
        /// Os itens que não foram encontrados nos lançamentos
        /// de efd-Contribuições
        /// </summary>
        public List<ItemContrib> ItemsNaoListadosRegistro0200 { get; set; } = new List<ItemContrib>();

        /// <summary>
        /// Settable, with a ready instance by default, so callers can swap in another repository
        /// after construction.
        /// </summary>
        public NaturezaTipoCreditoConfigRepositorio NaturezaTipoCreditoConfigRepositorio { get; set; } = new NaturezaTipoCreditoConfigRepositorio();

        public List<PisCofins1800> Registros1800 { get; set; } = new List<PisCofins1800>();

        public List<PisCofinsF525> F525Records { get; set; } = new List<PisCofinsF525>();

        public List<PisCofinsF600> F600Records { get; set; } = new List<PisCofinsF600>();
        private readonly PisCofinsF600Service _pisCofinsF600Servico = new PisCofinsF600Service();

        public List<ApuracaoPeriodoResumo> ResumoApuracaoIcms { get; set; } = new List<ApuracaoPeriodoResumo>();

        public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; } = new List<ApuracaoPeriodoDetalhe>();

        /// <summary>
        /// The PIS, COFINS and input bases are ConcurrentDictionary instances keyed by string,
        /// which lets parallel work add or update entries safely. Replacing a whole dictionary
        /// through its setter is not synchronized with that work.
        /// </summary>
        public ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoPIS { get; set; } = new ConcurrentDictionary<string, ApuracaoPisCofinsContrib>();

        public ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoCOFINS { get; set; } = new ConcurrentDictionary<string, ApuracaoPisCofinsContrib>();

        public ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoEntradas { get; set; } = new ConcurrentDictionary<string, ApuracaoPisCofinsContrib>();

        public ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoEntradasPorEntidade { get; set; } = new ConcurrentDictionary<string, ApuracaoPisCofinsContrib>();
        public List<PisCofinsM215> M215Records { get; set; } = new List<PisCofinsM215>();

        public List<PisCofinsM615> M615Records { get; set; } = new List<PisCofinsM615>();

        private PisCofinsF100Service _pisCofinsF100Servico = new PisCofinsF100Service();
        private PisCofinsF120Service _pisCofinsF120Service = new PisCofinsF120Service();
        /// <summary>
        /// Model codes are compared as two-character strings, so the leading zero matters: "1"
        /// would not match "01".
        /// </summary>
        private readonly string[] _modelosRegistrosC170 = { "01", "1B", "04", "55", "65" };
        /// <summary>
        /// Cancellation situations are matched as exact strings. _situacaoDocumentosCancelados
        /// below holds the same four codes.
        /// </summary>
        private readonly string[] _situacoesCancelamento = { "02", "03", "04", "05" };

        public List<MovimentoContrib> MovimentosF550PorLCM { get; set; } = new List<MovimentoContrib>();

        public List<PisCofinsF550> RegistrosF550 { get; set; } = new List<PisCofinsF550>();

        public PisCofinsServico PisCofinsServico { get; set; } = new PisCofinsServico();

        private readonly string[] _situacaoDocumentosCancelados = { "02", "03", "04", "05" };

        public List<MovimentoReceitaCaixa> ConsolidacaoContabil { get; set; } = new List<MovimentoReceitaCaixa>();

        public List<PisCofinsM220> AjustesRegistroM220CriadosManualmente { get; set; } = new List<PisCofinsM220>();

        public List<PisCofinsM620> AjustesRegistroM620CriadosManualmente { get; set; } = new List<PisCofinsM620>();

        public List<MovimentoDevolucaoRegistroAjusteContribuicoes> MovimentosDevolucaoRegistrosM220_M620 { get; set; } = new List<MovimentoDevolucaoRegistroAjusteContribuicoes>();

        public List<MovimentoDevolucaoRegistroAjusteContribuicoes> MovimentosRegistrosM215_M615 { get; set; } = new List<MovimentoDevolucaoRegistroAjusteContribuicoes>();

        public List<PisCofinsM215> AjustesRegistroM215CriadosManualmente { get; set; } = new List<PisCofinsM215>();

        public List<PisCofinsM211> AjustesRegistroM211CriadosManualmente { get; set; } = new List<PisCofinsM211>();

        public List<PisCofinsM611> AjustesRegistroM611CriadosManualmente { get; set; } = new List<PisCofinsM611>();

        public List<PisCofinsM615> AjustesRegistroM615CriadosManualmente { get; set; } = new List<PisCofinsM615>();
        public List<PisCofinsM230> AjustesRegistroM230CriadosManualmente { get; set; } = new List<PisCofinsM230>();

        public List<PisCofinsM630> AjustesRegistroM630CriadosManualmente { get; set; } = new List<PisCofinsM630>();

        public List<GaldeZa.DI.PisCofins.Settings.PisCofins1050> Registros1050 { get; set; } = new List<GaldeZa.DI.PisCofins.Settings.PisCofins1050>();

        public List<GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao.NaturezaTipoCreditoConfig> ConfiguracoesNaturezaTipoCredito { get; set; } = new List<GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao.NaturezaTipoCreditoConfig>();

        #endregion

        /// <summary>
        /// Only the first four parameters are required. Every optional repository or service left
        /// null is replaced by a default instance, except the chart-of-accounts validity and link
        /// repositories, which are kept as given.
        /// </summary>
        public ContribStore(
            IDataConnectionFactory dataConnectionFactory,
            GaldeZa.Dominio.Sbo.Configuracoes.IUsuarioDoSapConectado usuarioDoSap,
            ILancamentosContabeisReceitaBruta lancamentosContabeisReceitaBruta,
            IF130Servico f130Service,
            IEstabelecimentoRepository estabelecimentoRepositorio = null,
            IMovimentoRepository movimentoRepository = null,
            IItemRepository itemRepository = null,
            IParticipanteRepository participanteRepository = null,
            INaturezaRepository natruezaRepository = null,
            IPlanoContaRepository planoContaRepository = null,
            IReducaoZRepository reducaoZRepository = null,
            IEquipamentoRepository equipamentoRepository = null,
            IControleCreditosPisServico controleCreditosPisRepository = null,
            IControleCreditosCofinsServico controleCreditosCofinsRepository = null,
            ICentroCustoRepository centroCustoRepository = null,
            IVigenciaDoPlanoDeContasRepository vigenciaDoPlanoDeContasRepository = null,
            IVinculoDoPlanoReceitaComPlanoEntidadeRepository vinculoDoPlanoReceitaComPlanoEntidadeRepository = null,
            IApuracaoResumoRepository apuracaoResumoRepository = null,
            
            ITodosOsLcmsF550 lancamentoContabilManualM400M800Repository = null)
        {
            _dataConnection = dataConnectionFactory;
            // usuarioDoSap is dereferenced right away, so passing null throws a
            // NullReferenceException before any field after this line is set.
            _usuarioDoSapConectado = usuarioDoSap.UserId;
            // These two have no default, so they stay null when the caller omits them. Code that
            // uses them must be given real instances.
            _vigenciaDoPlanoDeContasRepository = vigenciaDoPlanoDeContasRepository;
            _vinculoDoPlanoReceitaComPlanoEntidadeRepository = vinculoDoPlanoReceitaComPlanoEntidadeRepository;
            _lancamentosContabeisReceitaBruta = lancamentosContabeisReceitaBruta;
            // The ?? fallback means that passing null and leaving the argument out behave the
            // same: both give the default repository.
            _estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
            _movimentoRepository = movimentoRepository ?? new MovimentoRepositorio();
            _itemRepository = itemRepository ?? new ItemRepository();
            _participanteRepository = participanteRepository ?? new ParticipanteRepository();
            _naturezaRepository = natruezaRepository ?? new NaturezaRepository();
            _planoContaRepository = planoContaRepository ?? new PlanoContaRepository();
            _reducaoZRepository = reducaoZRepository ?? new ReducaoZRepositorio();
            _equipamentoRepository = equipamentoRepository ?? new EquipamentoRepository();
            _controleCreditosPisServico = controleCreditosPisRepository ?? new ControleCreditosPisServico();
            _controleCreditosCofinsService = controleCreditosCofinsRepository ?? new ControleCreditosCofinsServico();
            _centroCustoRepositorio = centroCustoRepository ?? new CentroCustoRepository();
            // Always created here, with no constructor parameter, so it cannot be replaced by
            // injection.
            _codNaturezaRepositorio = new RelacaoCstCodNaturezaRepositorio();
            _apuracaoResumoRepository = apuracaoResumoRepository ?? new ApuracaoResumoRepository();
            // Stored as given, with no fallback, so a null f130Service stays null.
            _f130Servico = f130Service;

            // Each record list is reset to a new empty list so later steps can call Add without
            // checking for null. F600Records already has an initializer; replacing it here still
            // leaves it empty.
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
            // These collaborators are fetched through this.Resolve instead of constructor
            // parameters. They are fixed at construction, and callers cannot substitute them
            // through the constructor.
            _todasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS = this.Resolve<ITodasLinhasCabecalhosDocumentosSAPConsideradosNoAjustePISCOFINS>();
            _todosOsLcmsF550 = this.Resolve<ITodosOsLcmsF550>();
            _todosLCMs = this.Resolve<ITodasAsLinhasDoLCMDoSAP>();
            _todasAsEntidades = this.Resolve<ITodasAsEntidades>();
            _todosOsCamposDeUsuariosDoSap = this.Resolve<ITodosOsCamposDeUsuariosDoSap>();
        }

        /// <summary>
        /// EntidadeId, DataInicio, DataFinal and the indicator enums are plain auto-properties.
        /// They are stored exactly as set, with no validation and no check that DataInicio comes
        /// before DataFinal.
        /// </summary>
        public int EntidadeId { get; set; }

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

        /// <summary>
        /// No initializer and not set in the constructor, so it is null until assigned. The same
        /// holds for RelcaoCstCodNaturezas, Estabelecimentos and CodigoProdutoTabelaAnps.
        /// </summary>
        public List<Movimento> MovimentoCumulativoEhNaoCumulativoF100 { get; set; }

        public IList<RelcaoCstCodNatureza> RelcaoCstCodNaturezas { get; set; }

        /// <summary>
        /// Unlike the properties around it, this one is given an empty list by the constructor.
        /// </summary>
        public List<ProcessoReferenciado> ProcessoReferenciados { get; set; }

        public List<Estabelecimento> Estabelecimentos { get; set; }

        public List<BrazilFuelIndexer> CodigoProdutoTabelaAnps { get; set; }

        /// <summary>
        /// Codes are matched as exact strings. _modelosQueNaoPossuiemItem further down holds the
        /// same five values.
        /// </summary>
        private readonly string[] _modelosQueNaoPossuiemUnidades = new string[] { "57", "67", "06", "29", "28" };

        /// <summary>
        /// The backing field for CodigoDosEstabelecimentos. It is null until the setter first runs.
        /// </summary>
        private int[] _codigoDosEstabelecimentos;

        //Properties para ctrl multithread
        private string[] _computadores = new string[] { };

        /// <summary>
        /// Assigning through this property keeps _codigoDosEstabelecimentos and _computadores in
        /// step. Writing the backing field directly would leave _computadores holding prefixes for
        /// the old codes.
        /// </summary>
        private int[] CodigoDosEstabelecimentos
        {
            get => _codigoDosEstabelecimentos;
            set
            {
                _codigoDosEstabelecimentos = value;
                // Maps each code, in order, through PrefixoComUsuarioEMaquina. For example,
                // assigning { 1, 4, 7 } yields three prefixes in that same order. Assigning null
                // makes Select throw ArgumentNullException after the backing field has already
                // been set to null.
                _computadores = value
                .Select(x => x.PrefixoComUsuarioEMaquina())
                .ToArray();
            }
        }

        /// <summary>
        /// Contabilistas, Unidades, Items, NaturezasOperacoes, InformacoesComplementares,
        /// PlanoContas and CentroCustos have no initializer. They are null until some code assigns
        /// them.
        /// </summary>
        public IList<Contabilista> Contabilistas { get; set; }

        public List<Unidade> Unidades { get; set; }

        public List<ItemContrib> Items { get; set; }

        public List<Natureza> NaturezasOperacoes { get; set; }

        public List<InformacaoComplementar> InformacoesComplementares { get; set; }

        public List<PlanoConta> PlanoContas { get; set; }

        public List<CentroCusto> CentroCustos { get; set; }

        private readonly string[] _modelosQueNaoPossuiemItem = new[] { "57", "67", "06", "29", "28" };

        /// <summary>
        /// Movimentos com os Parceiros do SPED. Usado nos arquivos do SPED
        /// onde tem o bloco 1 com as informações referente aos parceiros
        /// </summary>
        public IQueryable<Participante> Participantes
        {
            // Nothing is cached: each read calls ParticipantesOrigemMovimento again and gets a
            // fresh query.
            get { return ParticipantesOrigemMovimento(); }
        }

        public IQueryable<Participante> ParticipantesF100
        {
            get
            {
                // Each read takes the current thread's connection and builds a new query over
                // "Parceiros" in the database named by DBTaxOne.DBName(). The result is an
                // IQueryable, so it runs only when enumerated, on that same connection.
                var dc = ObterDataConnectionFromThread();
                var tbParticipantes = ObterTabela<Participante>(dc, DBTaxOne.DBName(), "Parceiros");
                return ParticipantesComOrigemNoF100(dc, tbParticipantes);
            }
        }

        public IQueryable<Participante> PartipantesF100NoMovimento
        {
            get
            {
                // Builds the same kind of table handle as ParticipantesF100, but filters it
                // through ObterQueryParticipanteF100NoMovimento instead.
                var dc = ObterDataConnectionFromThread();
                var tbParticipantes = ObterTabela<Participante>(dc, DBTaxOne.DBName(), "Parceiros");
                return ObterQueryParticipanteF100NoMovimento(dc, tbParticipantes);
            }
        }

        public IQueryable<Participante> Participantes1011
        {
            get
            {
                // Follows the same steps as the other participant properties: a fresh connection
                // lookup and table handle on every read, filtered by ObterQueryParticipante1011,
                // with the query deferred until enumerated.
                var dc = ObterDataConnectionFromThread();
                var tbParticipantes = ObterTabela<Participante>(dc, DBTaxOne.DBName(), "Parceiros");
                return ObterQueryParticipante1011(dc, tbParticipantes);
            }
        }
    }
}
