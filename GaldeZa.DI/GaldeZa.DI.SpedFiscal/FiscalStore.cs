/*
 * Gathers everything needed to generate a SPED Fiscal magnetic file for one entity and date range,
 * and keeps it in public properties that act as shared state for later steps. The constructor sets
 * up the data sources. Repositories passed in are used as given, omitted ones get a default
 * concrete type, and a further group of services is always obtained through AppExtentions.Resolve.
 * LoadMoviment is the single entry point. It validates the period, then calls a fixed sequence of
 * loaders that fill the properties, so EntidadeId, DataInicio and DataFinal must be set before it
 * runs.
 */
using Obberel.DI.B1.Companies.Dtos;
using Obberel.DI.B1.Entidades.Models;
using Obberel.DI.B1.Entities;
using Obberel.DI.B1.Itens.Models;
using Obberel.DI.B1.Itens.Repositories;
using Obberel.DI.B1.Itens.Services;
using Obberel.DI.B1.Partners.Repositories;
using Obberel.DI.B1.PaymentMethods;
using Obberel.DI.B1.PaymentMethods.Dtos;
using Obberel.DI.B1.PaymentMethods.Models;
using Obberel.DI.B1.PaymentMethods.Repositories;
using Obberel.DI.B1.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Comum.Abstractions.SituacaoCreditoPresumido;
using GaldeZa.Comum.Abstractions.TipoEscriturado;
using GaldeZa.Dominio.Abstracoes.Produtos;
using GaldeZa.Dominio.AjusteApuracaoMov;
using AjusteApuracaoMovimento = GaldeZa.DI.ApuracaoAjustes.AjusteApuracaoMovimento;
using GaldeZa.Dominio.Apuracao.IAlteracaoParticipantePeriodoServico;
using GaldeZa.Dominio.Ciap;
using GaldeZa.Dominio.ConfiguracoesGerais.Importers;
using GaldeZa.Dominio.Entidades;
using GaldeZa.Dominio.ExtensoesCore;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDFiscal.Ciap;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Dominio.Sbo.Itens;
using GaldeZa.Dominio.Sbo.Parceiros;
using GaldeZa.Dominio.Sbo.Ressarcimento;
using GaldeZa.Dominio.SPEDFiscal.Ciap;
using TaxOne.Infra.DataProviders.FromSap.EntradasStRessarcimento;
using TaxOne.Infra.DataProviders.FromSap.SaidasStRessarcimento;
using GaldeZa.DI.Entidades.Cep.Services;
using GaldeZa.DI.Script;
using GaldeZa.DI.Script.SpedFiscal;
using GaldeZa.DI.Script.Util;
using GaldeZa.DI.Script.Util.Conexao;
using GaldeZa.DI.ExtensoesCore;
using GaldeZa.DI.Validacoes;
using static GaldeZa.Dominio.Sbo.Documentos.IDocumentDoSap;
using GaldeZa.DI.SpedFiscal.Dominio.Bloco1;
using Obberel.DI.B1.Comum.Extentions;
using GaldeZa.DI.Entidades;
using TaxOne.Infra.DataProviders.FromSap.SboEmpresa;
using Sped = GaldeZa.DI.Sped;
using GaldeZa.DI.SpedFiscal.Utils;
using TaxOne.Infra.DataProvider.Repositories;
using GaldeZa.Dominio.Entidades.Municipio;
using GaldeZa.Dominio.Sbo.Declaracoes;
using GaldeZa.DI.SpedFiscal.SpedFiscalGIAF;
using SAPbobsCOM;
using GaldeZa.Dominio.Sbo.Documentos;
using TaxOne.Infra.DataProviders.FromSap.Itens;
using GaldeZa.Dominio.Constantes;
using FIndicadorDoPerfilPreco = Obberel.DI.B1.Itens.FIndicadorDoPerfilPreco;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.PisCofins.Repositories;
using GaldeZa.DI.ImpressoraFiscal;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.DI.GNRE;
using GaldeZa.DI.SpedFiscal.BlocoKImport;
using GaldeZa.DI.SpedFiscal.BlocoGImport;
using GaldeZa.DI.Repositories;
using GaldeZa.Dominio.FonteDeDadosFiscais.MeiosDePagamentoFiscal;
using TaxOne.Ecf.UI;
using GaldeZa.DI.ExceptionHandler;
using GaldeZa.Dominio.Enumerador.EmpresasReferenciadas;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.PerfilValidacao;
using GaldeZa.DI.PerfilValidacao.Services.Interfaces;
using static GaldeZa.DI.SpedFiscal.SpedFiscal1200;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.ContasCorrentes;
using GaldeZa.DI.PisCofins;
using GaldeZa.Dominio.FonteDeDadosFiscais.FontesDeConversao;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDFiscal.Ciap.GeracaoDocumentosCiap;
using GaldeZa.DI.CentroCustos;
using GaldeZa.DI.CCEs.Services;
using GaldeZa.DI.Convenio115;
using GaldeZa.DI.CartoesDeCredito;
using GaldeZa.DI.CartoesDeCredito.Services;
using GaldeZa.DI.MatrizClassificacao;
using GaldeZa.DI.NotasFiscais;
using GaldeZa.DI.NotasFiscais.InutilizacaoNFe;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.ProcessosReferenciado.Repositories;
using GaldeZa.DI.ProcessosReferenciado.Services;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Servicos;
using GaldeZa.DI.Sped.UsoConsumo;
using GaldeZa.DI.SpedFiscal.Cte;
using GaldeZa.DI.SpedFiscal.Dominio;
using GaldeZa.DI.SpedFiscal.Dominio.BlocoG;
using GaldeZa.DI.SpedFiscal.Dominio.Bloco0;
using GaldeZa.DI.SpedFiscal.Dominio.Bloco9;
using GaldeZa.DI.SpedFiscal.Dominio.Bloco1990;
using GaldeZa.DI.SpedFiscal.Dominio.Ciap;
using GaldeZa.DI.SpedFiscal.Dominio.Formularios;
using GaldeZa.DI.SpedFiscal.Dominio.GIAF;
using GaldeZa.DI.SpedFiscal.Dominio.K;
using GaldeZa.DI.SpedFiscal.Inutilizacao;
using GaldeZa.DI.SpedFiscal.Repositorio;
using GaldeZa.DI.SpedFiscal.SpedFiscal1250;
using GaldeZa.DI.SpedFiscal.SpedFiscal1300;
using GaldeZa.DI.SpedFiscal.SpedFiscal1350;
using GaldeZa.DI.SpedFiscal.SpedFiscal1390;
using GaldeZa.DI.SpedFiscal.SpedFiscal1400;
using GaldeZa.DI.SpedFiscal.SpedFiscal1600;
using GaldeZa.DI.SpedFiscal.SpedFiscal1700;
using GaldeZa.Dominio.Sbo.Produtos;
using GaldeZa.Dominio.Sbo.Precos;
using GaldeZa.DI.TemporaryTables.Repositories.JsonValue;
using GaldeZa.DI.TemporaryTables.Services.JsonValue;
using GaldeZa.DI.TemporaryTables.JsonValues;
using GaldeZa.DI.TemporaryTables.Repositories.ProdutoComponente;
using GaldeZa.DI.NotasFiscais.Repositorio;
using GaldeZa.DI.SpedFiscal.SpedFiscal1360;
using GaldeZa.DI.Entidades.ConfiguracaoDeRateios;
using GaldeZa.DI.ApuracaoAjustes.Repositories;
using GaldeZa.DI.Apuracao.InormacoesAdicionais;
using GaldeZa.DI.AjusteApuracaoMovVinculado;
using GaldeZa.DI.SpedFiscal.SpedFiscal1250.Repositories;
using GaldeZa.DI.Entidades.BaseCalculoEquiparada;
using GaldeZa.DI.NotaFiscalCards.CardItems;
using GaldeZa.DI.NotaFiscalCards.CardForms;
using GaldeZa.DI.SpedFiscal.Dominio.EBlocos.ComBaseNoPeriodo;
using GaldeZa.DI.ProcessosReferenciado.Repositories.Interfaces;
using Ionic.Zip;
using Obberel.DI.B1.Comum.Interfaces;
using GaldeZa.DI.ProcessosReferenciado.Services.Interfaces;
using TaxOne.Tipos.Log;
using GaldeZa.Dominio.SPEDFiscal.Ciap.Enums;
using GaldeZa.Dominio.Sbo.RegraImpostos.Srf;
using GaldeZa.Dominio.Enumerador.BaseCalculo;
using GaldeZa.Dominio.Extensions;

namespace GaldeZa.DI.SpedFiscal
{
    using GaldeZa.Dominio.Enumerador;

    public partial class FiscalStore : IFiscalStore
    {
        /// <summary>
        /// Readonly data-source fields from here to the end of the group are assigned once in the
        /// constructor and never swapped afterwards, so every loader in one instance works against
        /// the same sources.
        /// </summary>
        private readonly InventarioFiscalItemRepository _inventarioFiscalItemRepository;
        /// <summary>
        /// The constructor always creates a new instance of this service; unlike the repositories,
        /// a caller cannot supply one.
        /// </summary>
        private readonly SpedFiscalGIAFService _spedFiscalGIAFService;
        private GaldeZa.DI.StatusProgresso.StatusProgressoBase _statusProgressoBase;
        private readonly ITodosOsProdutosDeEstruturaDoSap _todosOsProdutosDeEstruturaDoSap;
        private readonly ITodasEstruturasDeProdutosDoSap _todosAsEstruturasDeProdutosDoSap;
        private readonly ITodosOsParceirosDosDocumentos _todosOsParceirosDosDocumentos;
		/// <summary>
		/// Taken from the optional constructor argument when one is given, otherwise from a new
		/// ImpostosDaReducaoRepositorio.
		/// </summary>
		private readonly IImpostosDaReducaoRepositorio _impostosDaReducaoRepository;
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;
        private readonly IMovimentoCartaoRepository _movimentoCartaoRepository;
        private readonly IItensDaReducaoRepositorio _itensDaReducaoRepository;
        /// <summary>
        /// The only repository assigned before the ReducaoZ one in the constructor; assignment
        /// order there has no effect, because each field is set independently.
        /// </summary>
        private readonly IApuracaoResumoRepository _apuracaoResumoRepository;
        private readonly IParticipanteRepository _participanteRepository;
        private readonly ICentroCustoRepository _centroCustoRepositorio;
        private readonly IEquipamentoRepository _equipamentoRepository;
        /// <summary>
        /// SAP-side lookups such as this one are not constructor parameters. They are always
        /// resolved through AppExtentions.Resolve with the current instance as argument, so they
        /// cannot be replaced by passing arguments.
        /// </summary>
        private readonly ITodosDocumentosDoCiap _todosDocumentosDoCiap;
        private readonly ITodosOsParceirosDoSap _todosOsParceirosDoSap;
        private readonly IPlanoContaRepository _planoContaRepository;
        private readonly ITodosOsProdutosDoSap _todosOsProdutosDoSap;
        private readonly ITodosOsPrecosDosProdutosDoSap _todosOsPrecosDosProdutosDoSap;
        private readonly IMovimentoRepository _movimentoRepository;
        private readonly IMunicipioRepository _municipioRepository;
        private readonly INaturezaRepository _naturezaRepository;
        private readonly IReducaoZRepository _reducaoZRepository;
        private readonly ITodosOsImporters _todosOsImporters;
        private readonly IItemRepository _itemRepository;
        private readonly IEmpresaDoSap _empresaDoSap;
        /// <summary>
        /// Resolved as ITodosOsAjusteApuracaoMovimento like the other SAP lookups; the
        /// AjusteApuracaoMovimento type it works with comes from the ApuracaoAjustes namespace
        /// because of the using alias at the top.
        /// </summary>
        private readonly ITodosOsAjusteApuracaoMovimento _interfaceRepositorioAjusteApuracaoMovimento;
        /// <summary>
        /// Created inline when the object is built, before the constructor body runs, and not
        /// injectable.
        /// </summary>
        private readonly Registro1601Servico _registro1601Servico = new Registro1601Servico();
        /// <summary>
        /// Logger keyed to FiscalStore; it is not readonly, so code in the class can reassign it.
        /// </summary>
        private ILog _log = LogFactory.GetLog<FiscalStore>();
        /// <summary>
        /// Starts as an empty list rather than null, so code can add to it or enumerate it without
        /// a null check even if no loader ever fills it.
        /// </summary>
        public List<SpedFiscal1601> Registros1601 { get; set; } = new List<SpedFiscal1601>();
        /// <summary>
        /// Same empty-list start as Registros1601; the fully qualified name avoids a clash with
        /// another ValoresAgregados type brought in by the many using directives.
        /// </summary>
        public List<GaldeZa.DI.Sped.Models.ValoresAgregados> ValoresAgregados { get; set; } = new List<GaldeZa.DI.Sped.Models.ValoresAgregados>();

        /// <summary>
        /// Empty list at construction; holds AjusteApuracaoMovimento items from the ApuracaoAjustes
        /// alias, not the Dominio type of similar name.
        /// </summary>
        public List<AjusteApuracaoMovimento> AJustesRegimeEspecialICMSST { get; set; } = new List<AjusteApuracaoMovimento>();

        /// <summary>
        /// Empty list at construction, so consumers can always enumerate it.
        /// </summary>
        public List<MovimentoAjusteVinculado> MovimentosAjustesVinculados { get; set; } = new List<MovimentoAjusteVinculado>();

        /// <summary>
        /// Empty at construction; CarregarUtilizacoesDeProcessos is the last loader LoadMoviment
        /// calls before its closing log.
        /// </summary>
        public List<UtilizacaoProcesso> UtilizacoesProcessos { get; set; } = new List<UtilizacaoProcesso>();

        /// <summary>
        /// Empty at construction; fully qualified to the Sped namespace type.
        /// </summary>
        public List<GaldeZa.DI.Sped.ItemComercializadoEstrutura> ItensComercializadosEstrutura { get; set; } = new List<GaldeZa.DI.Sped.ItemComercializadoEstrutura>();

		private const int _ano = 2000;

		/// <summary>
		/// Every parameter defaults to null, so a caller may pass any subset. Each null is replaced
		/// with a default concrete implementation through the null-coalescing operator, which means
		/// no repository field is left null after construction.
		/// </summary>
		public FiscalStore(
			IReducaoZRepository reducaoZRepository = null,
			IEstabelecimentoRepository estabelecimentoRepositorio = null,
			IMovimentoRepository movimentoRepository = null,
			IItemRepository itemRepository = null,
			IParticipanteRepository participanteRepository = null,
			IEquipamentoRepository equipamentoRepository = null,
			INaturezaRepository naturezaRepository = null,
			IPlanoContaRepository planoContaRepository = null,
			ICentroCustoRepository centroCustoRepository = null,
			IApuracaoResumoRepository apuracaoResumoRepository = null,
			InventarioFiscalItemRepository inventarioFiscalItemRepository = null,
			IMunicipioRepository municipioRepository = null,
			IImpostosDaReducaoRepositorio impostosDaReducaoRepositorio = null,
			IItensDaReducaoRepositorio itensDaReducaoRepositorio = null,
			IMovimentoCartaoRepository movimentoCartaoRepository = null,
			SpedFiscalSetting spedFiscalSetting = null
		)
		{
			// Each line pairs a supplied repository with its fallback, for example a null
			// reducaoZRepository becomes a new ReducaoZRepositorio.
			_apuracaoResumoRepository = apuracaoResumoRepository ?? new ApuracaoResumoRepository();
			_reducaoZRepository = reducaoZRepository ?? new ReducaoZRepositorio();
            _estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
            _movimentoRepository = movimentoRepository ?? new MovimentoRepositorio();
            _itemRepository = itemRepository ?? new ItemRepository();
            _participanteRepository = participanteRepository ?? new ParticipanteRepository();
            _equipamentoRepository = equipamentoRepository ?? new EquipamentoRepository();
            // The fallback is qualified with PisCofins.Repositories to pick that
            // NaturezaRepository among the imported namespaces.
            _naturezaRepository = naturezaRepository ?? new PisCofins.Repositories.NaturezaRepository();
            _planoContaRepository = planoContaRepository ?? new PlanoContaRepository();
            _centroCustoRepositorio = centroCustoRepository ?? new CentroCustoRepository();
            _inventarioFiscalItemRepository = inventarioFiscalItemRepository ?? new InventarioFiscalItemRepository();
            _municipioRepository = municipioRepository ?? new MunicipioRepository();
            _itensDaReducaoRepository = itensDaReducaoRepositorio ?? new ItensDaReducaoRepositorio();
            _impostosDaReducaoRepository = impostosDaReducaoRepositorio ?? new ImpostosDaReducaoRepositorio();
            _movimentoCartaoRepository = movimentoCartaoRepository ?? new MovCartaoRepositorio();
            // Always a fresh GIAF service, regardless of arguments.
            _spedFiscalGIAFService = new SpedFiscalGIAFService();
            // Assigns the public property rather than a field, so SpedFiscalSetting is non-null
            // right after construction, but a caller can still overwrite it later.
            SpedFiscalSetting = spedFiscalSetting ?? new SpedFiscalSetting();
            // The resolutions below pass this to AppExtentions.Resolve. They run after the
            // repositories and settings above are assigned, so by then the instance already has
            // those fields set.
            _todosOsProdutosDeEstruturaDoSap = AppExtentions.Resolve<ITodosOsProdutosDeEstruturaDoSap>(this);
			_todosOsProdutosDoSap = AppExtentions.Resolve<ITodosOsProdutosDoSap>(this);
			_todosOsPrecosDosProdutosDoSap = AppExtentions.Resolve<ITodosOsPrecosDosProdutosDoSap>(this);
			_todosAsEstruturasDeProdutosDoSap = AppExtentions.Resolve<ITodasEstruturasDeProdutosDoSap>(this);
			_todosDocumentosDoCiap = AppExtentions.Resolve<ITodosDocumentosDoCiap>(this);
			_todosOsParceirosDoSap = AppExtentions.Resolve<ITodosOsParceirosDoSap>(this);
			_todosOsImporters = AppExtentions.Resolve<ITodosOsImporters>(this);
			_empresaDoSap = AppExtentions.Resolve<IEmpresaDoSap>(this);
			_todosOsParceirosDosDocumentos = AppExtentions.Resolve<ITodosOsParceirosDosDocumentos>(this);
			_interfaceRepositorioAjusteApuracaoMovimento = AppExtentions.Resolve<ITodosOsAjusteApuracaoMovimento>(this);
        }

        /// <summary>
        /// Together with DataInicio and DataFinal, this must be set before LoadMoviment runs,
        /// because that method passes all three to ValidaDatas before any loading.
        /// </summary>
        public int EntidadeId { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFinal { get; set; }
        public string ChaveAutenticacaoConvenio115 { get; set; }
        public Sped.FinalidadeSpedFiscalEnum Finalidade { get; set; }
        public PerfilSpedFiscalEnum PerfilSpedFiscalEnum { get; set; }
        public AtividadeSpedFiscalEnum AtividadeSpedFiscalEnum { get; set; }
        public VersaoLayoutEnum VersaoLayoutEnum { get; set; }
        public IndicadorLeiauteRegistroK010Enum IndicadorLeiauteRegistroK010Enum { get; set; }
        /// <summary>
        /// Unlike the lists initialised inline above, the collection properties from here on start
        /// as null and stay null until the matching loader, or the caller, assigns them.
        /// </summary>
        public List<Sped.Movimento> Movimentos { get; set; }
        public List<Sped.MovimentoCartao> MovimentoCartao { get; set; }
        public List<CartoesCredito> CartaoCredito { get; set; }
        public List<CartoesCreditoModalidade> CartoesCreditoModalidade { get; set; }
        public List<Sped.Participante> Participantes { get; set; }
        public Sped.Models.Estabelecimento Estabelecimento { get; set; }
        public IList<Contabilista> Contabilistas { get; set; }
        public Contabilista Responsavel { get; set; }
        public List<Sped.Unidade> Unidades { get; set; }
        /// <summary>
        /// Conversions grouped by a string key, so each key maps to its own list of converted
        /// units.
        /// </summary>
        public Dictionary<string, List<UnidadeConvertida>> UnidadesConvertidasPorItem { get; set; }
        public List<Sped.Item> ItensServico { get; set; }
        public List<Sped.Item> ItemsDoBlocoK { get; set; }
        public List<Sped.ReducaoZ> ReducoesZ { get; set; }
        public List<Sped.EquipamentoEcf> EquipamentosEcfs { get; set; }
        public List<InventarioFiscalItem> InventarioItens { get; set; }
        public List<InventarioFiscal> Inventario { get; set; }
        public List<InventarioFiscalItem> InventarioAdicionalItens { get; set; }
        public List<InventarioFiscal> InventarioAdicional { get; set; }
        /// <summary>
        /// Qualified with the Impostos namespace to select that Imposto type.
        /// </summary>
        public List<Impostos.Imposto> Impostos { get; set; }
        public List<Apuracao.ApuracaoPeriodo> ApuracaoPeriodos { get; set; }
        /// <summary>
        /// ICMS has a single summary object, while the ICMS-ST, DIFAL, FCP and sub-apuracao
        /// summaries below are lists and can hold several entries.
        /// </summary>
        public Apuracao.ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
        public List<Apuracao.ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; }
        public Apuracao.ApuracaoPeriodoResumo ResumoApuracaoIpi { get; set; }
        public List<Apuracao.ApuracaoPeriodoResumo> ResumoApuracaoDifal { get; set; }
        public List<Apuracao.ApuracaoPeriodoResumo> ResumoApuracaoFcp { get; set; }
        public List<Apuracao.ApuracaoPeriodoResumo> ResumoApuracaoSubApuracao { get; set; }
        public List<MovEcfItem> ItensDaReducao { get; set; }
        public List<MovEcfImposto> ImpostosDaReducao { get; set; }
        public List<Ciap.CiapEncerramento> CiapEncerramentos { get; set; }
        public List<Ciap.CiapEncerramentoDetalhe> CiapEncerramentosDetalhe { get; set; }
        public List<Ciap.CiapEncerramentoG126> CiapEncerramentosG126 { get; set; }
        public List<Ciap.CiapBem> CiapBens { get; set; }
        public List<Ciap.CiapBemMov> CiapBensMov { get; set; }
        /// <summary>
        /// Detail lists kept apart per tax, matching the separate summary properties above.
        /// </summary>
        public List<Apuracao.ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; }
        public List<Apuracao.ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsStDetalhe { get; set; }
        public List<Apuracao.ApuracaoPeriodoDetalhe> ResumoApuracaoIpiDetalhe { get; set; }
        public List<Apuracao.ApuracaoPeriodoDetalhe> ResumoApuracaoDifalDetalhe { get; set; }
        public List<Apuracao.ApuracaoPeriodoDetalhe> ResumoApuracaoFcpDetalhe { get; set; }
        public List<Apuracao.ApuracaoPeriodoDetalhe> ResumoApuracaoSubApuracaoDetalhe { get; set; }

		public List<ApuracaoPeriodoInfAdicional> ResumoApuracaoIcmsInfAdicional { get; set; }

        public List<ApuracaoPeriodoInfAdicional> ResumoApuracaoSubIcmsInfAdicional { get; set; }
        public List<AjusteApuracao> AjusteDaApuracao { get; set; }
        public List<AjusteApuracaoSFDIPI> AjusteApuracaoSfdipis { get; set; }
        public List<AjusteApuracaoMovimento> AjusteDaApuracaoMov { get; set; }
        /// <summary>
        /// Maps a string key to movements already grouped by a second string key, so a lookup
        /// yields groups rather than a flat list.
        /// </summary>
        public Dictionary<string, IEnumerable<IGrouping<string, AjusteApuracaoMovimento>>> AjusteDaApuracaoMovAgrupado { get; set; }
        /// <summary>
        /// One AjusteApuracao per string key, so two adjustments cannot share a key in this map.
        /// </summary>
        public Dictionary<string, AjusteApuracao> AjusteDaApuracaoAgrupado { get; set; }
        public List<Apuracao.ApuracaoPeriodoSt> ApuracaoPeriodoSts { get; set; }
        public List<Apuracao.ApuracaoPeriodoStUf> ApuracaoPeriodoStUfs { get; set; }
        public List<AlteracaoItemPeriodo> AlteracaoItemPeriodoList { get; set; }
        public IEnumerable<Sped.Natureza> NaturezasOperacoes { get; set; }
        public List<Sped.InformacaoComplementar> InformacoesComplementares { get; set; }
        public List<Sped.InformacaoLancamentoFiscal> InformacoesLancamentoFiscais { get; set; }
        public IEnumerable<Sped.Models.PlanoConta> PlanoContas { get; set; }
        public List<Sped.Models.CentroCusto> CentroCustos { get; set; }
        public List<BlocoGImport.BlocoGMovimento> BlocoGMovimentos { get; set; }
        public BlocoGImport.BlocoGPeriodo BlocoGPeriodo { get; set; }
        public List<SpedFiscal1200> SpedFiscal1200S { get; set; }
        public List<AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }
        public List<DeclaracaoExportacaoDocumento> Declaracoes { get; set; }
        public List<DeclaracaoExportacaoDocumentoItemChave> DeclaracoesItemChave { get; set; }
        public List<DocumentosInutilizadosPorFaixa> DocumentosInutilizados { get; set; }
        public List<Entidades.BacenCountry> PaisesDoBacen { get; set; }
        public List<DocumentoReferenciadoDoSap> DocumentosReferenciados { get; set; }
        public List<DocumentoReferenciadoDoSap> CuponsFiscaisEletronicosReferenciados { get; set; }
        public List<ProcessoReferenciado> ProcessoReferenciados { get; set; }
        public List<MovGNRE> MovGnres { get; set; }
        public List<TabelasTemporarias.Municipio> Municipios { get; set; }
        public List<AlteracaoParticipantePeriodo> AlteracaoParticipantePeriodoList { get; set; }
        public List<PaymentMethod> PaymentMethods { get; set; }
        /// <summary>
        /// The restitution lists below split entries between exits, which use the same
        /// Ressarcimento type as this property, and entries, which use RessarcimentoEntradas.
        /// </summary>
        public IList<Ressarcimento> Ressarcimentos { get; set; }
        public IList<Ressarcimento> RessarcimentosRestituicaoICMSSTSaidas { get; set; }
        public IList<RessarcimentoEntradas> RessarcimentosRestituicaoICMSSTEntradas { get; set; }
        public BlocoKImport.BlocoKPeriodo BlocoKPeriodo { get; set; }
        public List<SpedFiscal1390.ControleDeProducaoDeUsina> ControleDeProducaoDeUsinas { get; set; }
        public List<SpedFiscal1700.DocumentosFiscaisUtilizados1700> DocumentosFiscaisUtilizados1700s { get; set; }
        public List<DocumentoDoCiap> MovimentosG130 { get; set; }
        /// <summary>
        /// Caller-set switch that sits next to MovimentosG130.
        /// </summary>
        public bool LevarCompetenciasAnterioresNoRegistroG130 { get; set; }
        /// <summary>
        /// Identifiers selecting the main and additional inventories; the Inventario and
        /// InventarioAdicional collections are kept separately to match.
        /// </summary>
        public int InventarioId { get; set; }
        public int InventarioAdicionalId { get; set; }
        /// <summary>
        /// Caller-set switches named after SPED blocks and records. LoadMoviment calls every loader
        /// no matter how they are set, so any skipping depends on the loaders or later stages
        /// reading them.
        /// </summary>
        public bool BlocoB { get; set; }
        public bool BlocoH { get; set; }
        public bool BlocoG { get; set; }
        public bool BlocoK { get; set; }
        public bool BlocoKDecretoMG { get; set; }
        public bool Registro1100 { get; set; }
        public bool Registro1200 { get; set; }
        public bool Registro1250 { get; set; }
        public bool Registro1300 { get; set; }
        public bool Registro1390 { get; set; }
        public bool Registro1400 { get; set; }
        public bool Registro1500 { get; set; }
        public bool Registro1600 { get; set; }
        public bool Registro1700 { get; set; }
        public bool Registro1800 { get; set; }
        public bool RegistroC113 { get; set; }
        public bool RegistroC116 { get; set; }
        public bool RegistroC170 { get; set; }
        public bool RegistroC176 { get; set; }
        public bool RegistroC180C185 { get; set; }
        public bool RegistroC177 { get; set; }
        /// <summary>
        /// GIAF switch; LoadBloco1 calls LoadRegistrosGIAF unconditionally, so honouring this flag
        /// is up to that loader.
        /// </summary>
        public bool GerarRegistrosGIAF { get; set; }
        public bool GerarRegistro173 { get; set; }
        public bool GerarRegistro0221 { get; set; }
        public bool GerarCodigoParticipanteD700AP { get; set; }
        public bool ConsiderarDocumentosInutilizadosPorFaixa { get; set; }
        /// <summary>
        /// Qualified to the Obberel Itens type; filled by LoadCodTabelaAnp, one of the last loaders
        /// in the sequence.
        /// </summary>
        public List<Obberel.DI.B1.Itens.BrazilFuelIndexer> CodigoProdutoTabelaAnps { get; set; }
        public List<SpedFiscal1300.MovDiariaDeCombustiveis1300> MovDiariaDeCombustiveis1300S { get; set; }
        public List<SpedFiscal1350.Bomba1350> Bomba1350S { get; set; }
        public List<SpedFiscal1960> SpedFiscal1960List { get; set; }
        public List<SpedFiscal1970> SpedFiscal1970List { get; set; }
        public List<SpedFiscal1980> SpedFiscal1980List { get; set; }
        public Entidade Entidade { get; set; }
        /// <summary>
        /// Assigned in the constructor, so it is never null after construction unless a caller sets
        /// it to null.
        /// </summary>
        public SpedFiscalSetting SpedFiscalSetting { get; set; }
        public MovimentoAjusteVinculado MovimentoAjusteICMSSTRegimeEspecial { get; set; }

        /// <summary>
        /// Starts the progress display at 0, validates the period, then runs every loader in one
        /// fixed sequence with no branching. An exception from any step ends the run, leaving later
        /// properties unfilled.
        /// </summary>
        public void LoadMoviment()
        {
            ProgressoUtilsSingleton.Instance.IniciarStatusProgresso("Iniciando a geração do arquivo magnético...", "Inciando... Aguarde....", 0);

            // Memory-usage markers at the start and end bracket the whole load, so logs show the
            // overall footprint.
            LogMemory("->>>> Carregamento dos Movimentos  <<<<<");

            // The checks run before any data is read, using EntidadeId, DataInicio and DataFinal
            // as currently set. The false passed as the last argument is kept exactly as it
            // stands.
            Entidades.ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicio, DataFinal, false);

            // The order is fixed and no loader receives arguments, so loaders exchange data only
            // through the properties. When inserting or moving a step, keep it after whatever it
            // reads.
            LoadLayout();
            LoadEntidade();
            LoadEstabelecimentos();
            LoadMovimentos();
            LoadMovimentoCartao();
            LoadApuracaoPeriodoResumo();
            LoadInventario();
            LoadInventarioItem();
            LoadDeclaracao();
            LoadDocumentosInutilizadosPorFaixa();
            LoadPaisesBacen();

            // Block G, Block K and the two CIAP loaders run together, after inventory,
            // declarations, unused documents and BACEN countries are loaded.
            LoadBlocoG();
            LoadBlocodK();
            LoadCiap();
            LoadMovimentoCiap();

            LoadPlanoContas();
            LoadDIs();
            LoadInformacoesComplementares();
            LoadInformacoesLancamentoFiscal();
            // The Z-reduction data is loaded here, between the fiscal-entry information and the
            // accountants.
            LoadReduzoesZ();
            LoadContadores();
            LoadCentroCusto();
            LoadMunicipios();
            LoadTipoTitulos();
            LoadRessarcimentos();
            LoadControleDeProducaoDeUsinasRegistro1390();
            // Block 1 data and the production-control records load before items, units, natures of
            // operation and participants, which come near the end of the sequence.
            LoadBloco1();
            // Items are loaded before LoadUnidadesConvertidas and LoadUnidades, so the unit
            // loaders run after the item loader has finished.
            LoadItems();
            LoadUnidadesConvertidas();
            LoadUnidades();
            LoadNaturezas();
            LoadParticipantes();
            LoadDocumentosFiscaisUtilizados1700();
            LoadCodTabelaAnp();
			// DIPAM movements and process utilizations are the final loads, right before the
			// closing memory marker.
			CarregarMovimentosDIPAM24();
            CarregarUtilizacoesDeProcessos();
            LogMemory("->>>> Finalizado Carregamento dos Movimentos. <<<<<");
        }

        /// <summary>
        /// Groups the Block 1 loaders that LoadMoviment calls between the production-control load
        /// and LoadItems, bracketing them with memory-log markers so this stage shows up on its own
        /// in the logs.
        /// </summary>
        private void LoadBloco1()
        {
            LogMemory("Inicio do Carregamento do Bloco 1");

            // Runs the daily fuel movement load for record 1300 first, then the GIAF records; both
            // always run whenever LoadBloco1 is called.
            LoadMovDiariaDeCombustiveis1300();
			LoadRegistrosGIAF();

            LogMemory("Fim do Carregamento do Bloco 1");
        }
    }
}
