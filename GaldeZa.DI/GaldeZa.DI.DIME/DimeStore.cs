/*
 * Gathers, for one entity and the period DataInicio to DataFinal, the data a DIME declaration is
 * built from: establishments, movements, the accountant, tax summaries and details, inventory
 * items, optional balance reports, adjustment tables and the previous declaration's settings. It
 * then derives credit, debit and fund totals from that data. A caller sets EntidadeId, the dates,
 * DimeScSetting, Registro36Dime, the report and inventory ids and the flags, then calls
 * LoadMovimento, which runs the loaders in a fixed order because later ones read what earlier ones
 * stored. Most totals use one pattern: adjustment movements joined to their adjustment and its
 * per-UF rows, filtered by tax, group, date window and Sefaz code, then summed. The public Obter
 * and Existe methods read this loaded state, so they only give meaningful results after
 * LoadMovimento.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.DIME.Settings;
using GaldeZa.DI.DIME.Settings.Dominio;
using GaldeZa.DI.DIME.Settings.Enuns;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.SpedFiscal;
using TaxOne.Tipos;
using static GaldeZa.DI.DIME.Settings.Dominio.Registro48Dime;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.ApuracaoAjustes;

namespace GaldeZa.DI.DIME
{
	/// <summary>
	/// Keeps the caller's inputs and the loaded results together as public properties, so consumers
	/// read each result straight from its property after LoadMovimento has run.
	/// </summary>
	public class DimeStore : IDimeStore
	{
		private readonly GaldeZa.DI.Sped.IEstabelecimentoRepository _estabelecimentoRepositorio;
		private readonly GaldeZa.DI.Sped.IMovimentoRepository _movimentoRepository;
		private readonly GaldeZa.DI.Sped.IApuracaoResumoRepository _apuracaoResumoRepository;
		private readonly GaldeZa.DI.Sped.IInventarioFiscalItemRepository _inventarioFiscalItemRepository;
		private readonly GaldeZa.DI.Sped.Repositories.IRelFinanceiroDocument _relFinanceiroDocument;
		/// <summary>
		/// Group codes compared with AjusteApuracao.Grupo. LoadAjustesApuracao repeats these values
		/// in locals, so a change here must be made there too.
		/// </summary>
		private const string _outrosCreditos = "2";
		private const string _estornoDebitos = "3";
		/// <summary>
		/// Sefaz codes compared with AjusteApuracaoUF.Sefaz, each driving one query in
		/// LoadAjustesApuracao.
		/// </summary>
		public const string codSefazCreditoCIAP = "SC020065";
		public const string codSefazCreditosRelativosSaidasCreditoPresumido = "SC24000001";
		public const string codSefazCreditosCompensar = "SC54000002";
		/// <summary>
		/// Selects the Entidade, the main establishment, the movements, the adjustments and the
		/// accountant lookup, so it must be set before LoadMovimento.
		/// </summary>
		public int EntidadeId { get; set; }
		public List<Estabelecimento> Estabelecimentos { get; set; }
		public Entidade Entidade { get; set; }
		public DateTime DataInicio { get; set; }
		public DateTime DataFinal { get; set; }
		public List<Movimento> Movimentos { get; set; }
		public List<CodigoMunicipioDime> CodigoMunicipioDimes { get; set; }
		public Contabilista Contabilista { get; set; }
		public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }
		public List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSt { get; set; }
		public List<ApuracaoPeriodoResumo> ResumoApuracaoicmsdifal { get; set; }
		public List<ApuracaoPeriodoResumo> ResumoApuracaoIcmsSubApuracao { get; set; }
		public List<InventarioFiscalItem> InventarioItens { get; set; }
		public TipoDeclaracaoDimeEnum TipoDeclaracaoEnum { get; set; }
		public RegimeApuracaoDimeEnum RegimeApuracaoEnum { get; set; }
		public ApuracaoConsolidadaDimeEnum ApuracaoConsolidadaEnum { get; set; }
		public TransferenciaCreditoPeriodoDimeEnum TransferenciaCreditoPeriodoEnum { get; set; }
		public PossuiMovimentoDimeEnum PossuiMovimentoEnum { get; set; }
		public SubstitutoTributarioDimeEnum SubstitutoTributarioEnum { get; set; }
		public EscritaContabilDimeEnum EscritaContabilEnum { get; set; }
		public List<RelFinanceiroDocument> RelFinanceiroDocumentAtivoPassivo { get; set; }
		public List<RelFinanceiroDocument> RelFinanceiroDocumentResultado { get; set; }
		public List<RelFinanceiroDocument> RelFinanceiroDocumentDespesas { get; set; }
		public List<ClasseDeVencimentoDoCodigoDaReceita> ClasseDeVencimentoDoCodigoDaReceitas { get; set; }
		public List<Imposto> Impostos { get; set; }
		public List<AjusteApuracao> AjusteDaApuracao { get; set; }
		public List<AjusteApuracaoSFDIPI> AjusteApuracaoSfdipis { get; set; }
		public List<AjusteApuracaoMovimento> AjusteDaApuracaoMov { get; set; }
		public List<ConfiguracaoDimeReg36> ConfiguracaoDimeRegistro36 { get; set; }
		/// <summary>
		/// Starts as an empty list, and CarregarRegistros36Anteriores replaces it during loading.
		/// </summary>
		public List<ConfiguracaoDimeReg36> Registros36Anteriores { get; set; } = new List<ConfiguracaoDimeReg36>();
		/// <summary>
		/// Supplies the previous declaration's settings and records, both looked up from
		/// DimeScSetting.
		/// </summary>
		public DIMEServico DimeServico { get; set; } = new DIMEServico();
		public DimeSCSetting DimeScSetting { get; set; }
		public DimeSCSetting DimeSettingtAnterior { get; set; }
		public List<GaldeZa.DI.ApuracaoAjustes.AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }
		public int AtivoPassivoId { get; set; }
		public int ResultadoId { get; set; }
		public int DespesasId { get; set; }
		public int InventarioId { get; set; }
		public int QuantidadeFuncionarios { get; set; }
		public decimal EstoqueInicial { get; set; }
		public decimal EstoqueFinal { get; set; }
		public decimal EstoqueTotal { get; set; }
		/// <summary>
		/// When true, the three balance reports are loaded for DataIniBalanco to DataFimBalanco.
		/// When false, those report lists keep whatever they already held.
		/// </summary>
		public bool BalancoCheck { get; set; }
		public DateTime DataIniBalanco { get; set; }
		public DateTime DataFimBalanco { get; set; }
		/// <summary>
		/// These totals are set by LoadAjustesApuracao only when PossuiCreditoPresumido is false on
		/// entry, and ExisteImpostoRecolherCreditoPresumido reads them.
		/// </summary>
		public decimal BaseDeCalculoCreditoPresumido { get; set; }
		public decimal DebitoSaidaCreditoPresumido { get; set; }
		public decimal CreditoPresumido { get; set; }
		public decimal CreditoPresumidoCompensar { get; set; }
		public decimal SaldoDevedorCreditoPresumido { get; set; }
		public decimal ImpostoARecolherCreditoPresumido { get; set; }
		public decimal ValorCampo990Registro25 { get; set; }
		public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; }
		public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsStDetalhe { get; set; }
		public List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalheSubApuracao { get; set; }
		/// <summary>
		/// If the caller sets this to true before loading, the presumed-credit queries are skipped.
		/// BaseDeCalculoCreditoPresumido, CreditoPresumido and DebitoSaidaCreditoPresumido then
		/// keep their prior values, while CreditoPresumidoCompensar is still reset to zero.
		/// </summary>
		public bool PossuiCreditoPresumido { get; set; }
		public decimal ValorCreditoDCIP { get; set; }
		public decimal ValorCreditoCIAP { get; set; }
		public decimal DebitoOperacaoImportacao { get; set; }
		public decimal CreditoPagamentoAntecipadoImportacao { get; set; }
		/// <summary>
		/// Any one of these Sefaz codes marks an adjustment as presumed credit for
		/// BaseDeCalculoCreditoPresumido and CreditoPresumido.
		/// </summary>
		public string[] codSefazCreditoPresumido = new string[] { "SC10000066", "SC10000047", "SC10000070", "SC020094", "SC10000025" };
		/// <summary>
		/// The DCIP and substitution cases of ObterCreditosAutorizacaoEspeciais exclude adjustments
		/// with these codes, while the transfer case keeps only them.
		/// </summary>
		string[] _codigosOrigemOutrosContribuintes = new string[] { "SC020056" };
		public bool InformacoesAdicionaisMunicipio { get; set; }
		/// <summary>
		/// Cleared during loading when InformacoesAdicionaisMunicipio is false, so records the
		/// caller adds are kept only when that flag is set.
		/// </summary>
		public List<Registro48Dime> Registros48 { get; set; } = new List<Registro48Dime>();
		public List<ConfiguracaoDimeReg36> Registro36Dime { get; set; } = new List<ConfiguracaoDimeReg36>();
		public decimal ValorFUMDES { get; set; }
		public decimal ValorFUNDOSocial { get; set; }

		/// <summary>
		/// Single-code lists used by the two public Obter methods that sum adjustments with the
		/// matching code.
		/// </summary>
		string[] _codSefazSaldosDevedoresRecebidosEstabelecimentosConsolidados = new string[] { "SC000002" };
		string[] _codSefazCreditosPagamentoIndevidoPeriodoAnterior = new string[] { "SC020055" };
		/// <summary>
		/// CIAP credit is summed from adjustments only for periods that start before this cutoff.
		/// </summary>
		private readonly DateTime _data_gerar_ciap = new DateTime(2023, 3, 1);

		/// <summary>
		/// Each repository parameter falls back to its concrete implementation when null, so the
		/// store works with no arguments while callers can pass substitutes.
		/// </summary>
		public DimeStore(GaldeZa.DI.Sped.Repositories.IRelFinanceiroDocument relFinanceiroDocument = null, GaldeZa.DI.Sped.IEstabelecimentoRepository estabelecimentoRepositorio = null, GaldeZa.DI.Sped.IMovimentoRepository movimentoRepository = null, GaldeZa.DI.Sped.IApuracaoResumoRepository apuracaoResumoRepository = null, GaldeZa.DI.Sped.IInventarioFiscalItemRepository inventarioFiscalItemRepository = null)
		{
			_relFinanceiroDocument = relFinanceiroDocument ?? new GaldeZa.DI.Sped.Repositories.RelFinanceiroDocumentRepository();
			_estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
			_movimentoRepository = movimentoRepository ?? new MovimentoRepositorio();
			_apuracaoResumoRepository = apuracaoResumoRepository ?? new ApuracaoResumoRepository();
			_inventarioFiscalItemRepository = inventarioFiscalItemRepository ?? new InventarioFiscalItemRepository();
		}

		/// <summary>
		/// Order matters here. Entidade must be loaded before LoadContadores and the balance
		/// loaders read it. The summaries and adjustment tables must be loaded before
		/// LoadApuracaoDetalhe and LoadAjustesApuracao use them. The previous settings must be
		/// loaded before the two fund values subtract their credit balances. An exception from any
		/// step stops the rest, and properties filled so far stay set.
		/// </summary>
		public void LoadMovimento()
		{
			LoadEntidade();
			// Runs before any establishment or movement is fetched, so if it throws, only Entidade
			// has been loaded.
			ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicio, DataFinal, false);
			LoadEstabelecimentos();
			LoadMovimentos();
			LoadContadores();
			LoadApuracaoPeriodoResumo();
			LoadInventarioFiscal();
			LoadAtivoPassivo();
			LoadResultado();
			LoadDespesas();
			LoadApuracaoDetalhe();
			LoadClasseConsumoCodReceita();
			LoadAjustesApuracao();
			DefinirInformacoesAdicionaisMunicipio();
			CarregarMunicipioDime();
			CarregarDIMEAnterior();
			CarregarRegistros36Anteriores();
			DefinirValorFundes();
			DefinirValorFundoSocial();
		}

		/// <summary>
		/// Drops any Registros48 entries the caller supplied when municipal additional information
		/// is not requested.
		/// </summary>
		void DefinirInformacoesAdicionaisMunicipio()
		{
			if (!InformacoesAdicionaisMunicipio)
			{
				Registros48.Clear();
			}
		}

		/// <summary>
		/// Reads ResumoApuracaoIcms and the three adjustment tables, so it must run after
		/// LoadApuracaoPeriodoResumo. It also calls ObterImpostoSubApuracao, which queries the
		/// database.
		/// </summary>
		void LoadAjustesApuracao()
		{
			var impostoId = ResumoApuracaoIcms.Imposto;
			var outrosDebitos = "0";
			var outrosCreditos = "2";
			var estornoDebitos = "3";

			// Reset first so a previous load never leaks into this one, even when the
			// presumed-credit branch below is skipped.
			CreditoPresumidoCompensar = 0;

			ValorCreditoDCIP = ObterCreditosAutorizacaoEspeciais(TipoCreditoAutorizacaoEspecial.CreditoDCIP)
			.Sum(c => c.Valor);

			// The query is deferred and joins in memory, yielding one row per movement per
			// matching UF row. A movement whose adjustment has two UF rows with the CIAP code is
			// therefore summed twice.
			var ctCombineDeclaracaoCIAP = from ajm in AjusteDaApuracaoMov
										  join aj in AjusteDaApuracao
										  on ajm.AjusteApuracao equals aj.ID
										  join ajUf in AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
										  where ajm.Imposto == impostoId
												&& aj.ID == ajm.AjusteApuracao && (aj.Grupo == outrosCreditos || aj.Grupo == estornoDebitos) && ajm.DataDocumento >= DataInicio
												&& ajm.DataDocumento <= DataFinal && ajUf.Sefaz == codSefazCreditoCIAP
										  select new { ajm.NumeroDeclaracao, ajm.Valor };

			// For later periods ValorCreditoCIAP is not assigned here and keeps whatever value it
			// already had.
			if (DataInicio < _data_gerar_ciap)
			{
				ValorCreditoCIAP = ctCombineDeclaracaoCIAP.Sum(c => c.Valor);
			}

			// Each query below is enumerated once per Sum, so the base and value totals for
			// presumed credit each run the join separately.
			if (!PossuiCreditoPresumido)
			{
				var ctCombineDeclaracaoCreditoPresumido = from ajm in AjusteDaApuracaoMov
														  join aj in AjusteDaApuracao
														  on ajm.AjusteApuracao equals aj.ID
														  join ajUf in AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
														  where ajm.Imposto == impostoId
																&& aj.ID == ajm.AjusteApuracao && aj.Grupo == outrosCreditos && ajm.DataDocumento >= DataInicio
																&& ajm.DataDocumento <= DataFinal && codSefazCreditoPresumido.Contains(ajUf.Sefaz)
														  select new { ajm.NumeroDeclaracao, ajm.Valor, ajm.BaseImposto };

				BaseDeCalculoCreditoPresumido = ctCombineDeclaracaoCreditoPresumido.Sum(c => c.BaseImposto);
				CreditoPresumido = ctCombineDeclaracaoCreditoPresumido.Sum(c => c.Valor);
				// For example, base 1000 and credit 120 give true, while no matching adjustments
				// give 0 + 0 and leave it false.
				PossuiCreditoPresumido = (BaseDeCalculoCreditoPresumido + CreditoPresumido) > 0;

				var ctCombineCreditosRelativosSaidasCreditoPresumido = from ajm in AjusteDaApuracaoMov
																	   join aj in AjusteDaApuracao
																	   on ajm.AjusteApuracao equals aj.ID
																	   join ajUf in AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
																	   where ajm.Imposto == impostoId
																			 && aj.ID == ajm.AjusteApuracao && aj.Grupo == outrosCreditos && ajm.DataDocumento >= DataInicio
																			 && ajm.DataDocumento <= DataFinal && ajUf.Sefaz == codSefazCreditosRelativosSaidasCreditoPresumido
																	   select new { ajm.NumeroDeclaracao, ajm.Valor };

				DebitoSaidaCreditoPresumido = ctCombineCreditosRelativosSaidasCreditoPresumido.Sum(c => c.Valor);


				// Unlike the other presumed-credit queries, this one matches the outrosDebitos
				// group, paired with codSefazCreditosCompensar.
				var ctCombineCreditosCreditosCompensar = from ajm in AjusteDaApuracaoMov
														 join aj in AjusteDaApuracao
														 on ajm.AjusteApuracao equals aj.ID
														 join ajUf in AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
														 where ajm.Imposto == impostoId
																&& aj.ID == ajm.AjusteApuracao && aj.Grupo == outrosDebitos && ajm.DataDocumento >= DataInicio
																&& ajm.DataDocumento <= DataFinal && ajUf.Sefaz == codSefazCreditosCompensar
														 select new { ajm.NumeroDeclaracao, ajm.Valor };

				CreditoPresumidoCompensar = ctCombineCreditosCreditosCompensar.Sum(c => c.Valor);
			}

			DebitoOperacaoImportacao = ObterValorDebitoOperacaoImportacao(impostoId);

			CarregarAjustesSubApuracao();
		}

		/// <summary>
		/// Adds the group "5" adjustments with the three listed codes to the group "1" adjustments
		/// with the estorno code, for the given tax and period. For example, 300 from the first
		/// query and 50 from the second return 350, and no matches return 0.
		/// </summary>
		private decimal ObterValorDebitoOperacaoImportacao(int impostoId)
		{
			var codigosAjustesDebitosEspeciais = new List<string>
			{
				"SC050001", // TOTAL ICMS RECOLHIDO DEFERIMENTO
				"SC050002", // ICMS PAGO POR OCASIAO DO DESEMBARACO ADUANEIRO
				"SC050004" // ICMS PRÓPRIO PAGO EM CONSIGNAÇÃO
			};

			var ctCombineOutrosDebitosEspeciais = from ajm in AjusteDaApuracaoMov
												  join aj in AjusteDaApuracao
												  on ajm.AjusteApuracao equals aj.ID
												  join ajUf in AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
												  where ajm.Imposto == impostoId
														&& aj.ID == ajm.AjusteApuracao && aj.Grupo == "5" && ajm.DataDocumento >= DataInicio
														&& ajm.DataDocumento <= DataFinal && codigosAjustesDebitosEspeciais.Contains(ajUf.Sefaz)
												  select new { ajm.NumeroDeclaracao, ajm.Valor, ajm.BaseImposto };

			var codigosAjustesEstornoCredito = new List<string>
			{
				"SC010007" // ESTORNO DE CRÉDITO - OPERAÇÕES REALIZADAS COM COMBUSTÍVEIS
			};

			var ctCombineEstornosCredito = from ajm in AjusteDaApuracaoMov
										   join aj in AjusteDaApuracao
										   on ajm.AjusteApuracao equals aj.ID
										   join ajUf in AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
										   where ajm.Imposto == impostoId
												 && aj.ID == ajm.AjusteApuracao && aj.Grupo == "1" && ajm.DataDocumento >= DataInicio
												 && ajm.DataDocumento <= DataFinal && codigosAjustesEstornoCredito.Contains(ajUf.Sefaz)
										   select new { ajm.NumeroDeclaracao, ajm.Valor, ajm.BaseImposto };

			return Convert.ToDecimal(ctCombineOutrosDebitosEspeciais.Sum(c => c.Valor) + ctCombineEstornosCredito.Sum(c => c.Valor));
		}

		/// <summary>
		/// Loads the whole municipality code table every time, with no filter.
		/// </summary>
		void CarregarMunicipioDime()
		{
			CodigoMunicipioDimes = DBTaxOne.GetAll<GaldeZa.DI.DIME.Settings.Dominio.CodigoMunicipioDime>().ToList();
		}

		/// <summary>
		/// Must run after LoadApuracaoPeriodoResumo, because it reads ResumoApuracaoIcms and
		/// indexes both summary lists. Every detail list it touches is left non-null.
		/// </summary>
		void LoadApuracaoDetalhe()
		{
			ResumoApuracaoIcmsDetalhe = DBTaxOne.GetAll<ApuracaoPeriodoDetalhe>(
				new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId, ResumoApuracaoIcms.PeriodoApuracao));

			if (!ResumoApuracaoIcmsDetalhe.Any())
			{
				// Replaces an empty result with a fresh empty list, so the property always ends up
				// as a list this method assigned.
				ResumoApuracaoIcmsDetalhe = new List<ApuracaoPeriodoDetalhe>();
			}

			if (ResumoApuracaoIcmsSubApuracao.Any())
			{
				// With several sub-tax summaries, only the details of the highest PeriodoApuracao
				// are loaded.
				var PeriodoApuracao = ResumoApuracaoIcmsSubApuracao.Max(c => c.PeriodoApuracao);

				ResumoApuracaoIcmsDetalheSubApuracao = DBTaxOne.GetAll<ApuracaoPeriodoDetalhe>(
					new KeyValuePair<string, object>(ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId, PeriodoApuracao));
			}

			// Covers an empty summary list, so consumers can enumerate the detail list without a
			// null check.
			if (ResumoApuracaoIcmsDetalheSubApuracao == null)
			{
				ResumoApuracaoIcmsDetalheSubApuracao = new List<ApuracaoPeriodoDetalhe>();
			}

			if (ResumoApuracaoIcmsSt.Any())
			{
				// As with the sub-tax summaries, only the details of the latest ST period are
				// loaded.
				var PeriodoApuracao = ResumoApuracaoIcmsSt.Max(c => c.PeriodoApuracao);

				ResumoApuracaoIcmsStDetalhe =
					DBTaxOne.GetAll<ApuracaoPeriodoDetalhe>(new KeyValuePair<string, object>(
						ApuracaoPeriodoDetalhe.FieldsName.PeriodoApuracaoId,
						PeriodoApuracao));
			}

			if (ResumoApuracaoIcmsStDetalhe == null)
			{
				ResumoApuracaoIcmsStDetalhe = new List<ApuracaoPeriodoDetalhe>();
			}
		}
		/// <summary>
		/// Runs only when BalancoCheck is set, using DespesasId as the report id.
		/// </summary>
		private void LoadDespesas()
		{
			if (BalancoCheck)
				RelFinanceiroDocumentDespesas = _relFinanceiroDocument.GetAll(Entidade.ID, Entidade.MatrizConsolidadora, DataIniBalanco,
				DataFimBalanco, DespesasId, false, "");
		}

		/// <summary>
		/// Runs only when BalancoCheck is set, using ResultadoId as the report id.
		/// </summary>
		private void LoadResultado()
		{
			if (BalancoCheck)
				RelFinanceiroDocumentResultado = _relFinanceiroDocument.GetAll(Entidade.ID, Entidade.MatrizConsolidadora, DataIniBalanco,
				DataFimBalanco, ResultadoId, false, "");
		}
		/// <summary>
		/// Runs only when BalancoCheck is set, using AtivoPassivoId as the report id. Entidade must
		/// already be loaded, because its ID and MatrizConsolidadora are passed on.
		/// </summary>
		private void LoadAtivoPassivo()
		{
			if (BalancoCheck)
				RelFinanceiroDocumentAtivoPassivo = _relFinanceiroDocument.GetAll(Entidade.ID, Entidade.MatrizConsolidadora,
				DataIniBalanco, DataFimBalanco, AtivoPassivoId, false, "");
		}

		/// <summary>
		/// True only for SemMovimentoSemSaldos. Every other PossuiMovimentoEnum value counts as
		/// having movement.
		/// </summary>
		public bool NaoPossuiMovimento()
		{
			return PossuiMovimentoEnum == PossuiMovimentoDimeEnum.SemMovimentoSemSaldos;
		}

		/// <summary>
		/// Loads the items of the inventory chosen by InventarioId, independent of the declaration
		/// dates.
		/// </summary>
		void LoadInventarioFiscal()
		{
			InventarioItens = _inventarioFiscalItemRepository.GetById(InventarioId);
		}

		/// <summary>
		/// The ICMS summary is a single record, while the other three tax types each give a list.
		/// Adjustment movements are filtered by entity and period, but the adjustment and UF tables
		/// are loaded whole, and every adjustment query in this class filters them in memory.
		/// </summary>
		public void LoadApuracaoPeriodoResumo()
		{
			ResumoApuracaoIcms = GetResumoApuracaoByTax(1);
			ResumoApuracaoIcmsSt = GetResumoApuracaoByTaxList(3);
			ResumoApuracaoicmsdifal = GetResumoApuracaoByTaxList(7);
			ResumoApuracaoIcmsSubApuracao = GetResumoApuracaoByTaxList(8);

			Impostos = DBTaxOne.GetAll<Imposto>();
			AjusteDaApuracaoMov = DBTaxOne.CreateObject<AjusteApuracaoMovimento>().GetByPeriod(EntidadeId, DataInicio, DataFinal);
			AjusteDaApuracao = DBTaxOne.GetAll<AjusteApuracao>();
			AjusteApuracaoUfs = DBTaxOne.GetAll<AjusteApuracaoUF>();
		}

		/// <summary>
		/// Uses a fresh EstabelecimentoRepositorio rather than _estabelecimentoRepositorio, so a
		/// substitute passed to the constructor does not affect this lookup.
		/// </summary>
		ApuracaoPeriodoResumo GetResumoApuracaoByTax(int tipoImposto)
		{
			var estabelecimento = new GaldeZa.DI.Sped.Repositories.EstabelecimentoRepositorio().GetByKey(EntidadeId);
			var resumoApuracao = _apuracaoResumoRepository.GetResumoApuracaoByTax(estabelecimento, tipoImposto, DataInicio, DataFinal);
			return resumoApuracao;
		}

		List<ApuracaoPeriodoResumo> GetResumoApuracaoByTaxList(int tipoImposto)
		{
			var estabelecimento = new GaldeZa.DI.Sped.Repositories.EstabelecimentoRepositorio().GetByKey(EntidadeId);
			var resumoApuracao = _apuracaoResumoRepository.GetApuracaoPeriodoResumosByTaxList(estabelecimento, tipoImposto, DataInicio, DataFinal);
			return resumoApuracao;
		}

		void LoadEntidade()
		{
			Entidade = DBTaxOne.GetByKey<Entidade>(EntidadeId, "Entidade");
		}

		/// <summary>
		/// Appends the main establishment first and then those returned by GetByMatriz, keeping any
		/// the caller preset. Calling it twice adds the same establishments again.
		/// </summary>
		void LoadEstabelecimentos()
		{
			if (Estabelecimentos == null)
			{
				Estabelecimentos = new List<Estabelecimento>();
			}

			var estabelecimentoById = _estabelecimentoRepositorio.GetByKey(EntidadeId);

			if (estabelecimentoById == null)
			{
				// A missing main establishment stops the whole load, before any movement is
				// fetched.
				throw new Exception("Não foi encontrado nenhum establecimento");
			}

			Estabelecimentos.Add(estabelecimentoById);
			foreach (var e in _estabelecimentoRepositorio.GetByMatriz(EntidadeId))
			{
				Estabelecimentos.Add(e);
			}
		}

		/// <summary>
		/// Movements are added to whatever list the caller preset, unless IsEmpty reports that list
		/// as empty, in which case a new list replaces it.
		/// </summary>
		void LoadMovimentos()
		{
			if (Movimentos.IsEmpty())
			{
				Movimentos = new List<Movimento>();
			}

			AddMovimenteIfNotNull(IndicadorOperacaoEnum.Entrada);
			AddMovimenteIfNotNull(IndicadorOperacaoEnum.Saida);
			// Filtering runs after both entry and exit movements are added, so it applies to every
			// movement, including any preset by the caller.
			RemoverMovimentos();
		}

		void RemoverMovimentos()
		{
			var situacoesNaoInclusasNaGia = new[] { "02", "03", "04", "05" };
			// Removes movements whose Situacao is in the listed set or whose Model is "99".
			Movimentos.RemoveAll(c => situacoesNaoInclusasNaGia.Contains(c.Situacao) || c.Model == "99");
		}
		/// <summary>
		/// Skips a result that IsEmpty reports as empty, so the list only grows when the repository
		/// returns movements.
		/// </summary>
		void AddMovimenteIfNotNull(IndicadorOperacaoEnum operacao)
		{
			var movimentoResult = _movimentoRepository.GetAll(EntidadeId, operacao, DataInicio, DataFinal);
			if (!movimentoResult.IsEmpty())
			{
				Movimentos.AddRange(movimentoResult);
			}
		}

		/// <summary>
		/// Only the first accountant returned for the entity is kept. With none, the exception
		/// message names the entity by ID and NomeFantasia.
		/// </summary>
		void LoadContadores()
		{
			var existeContador = _estabelecimentoRepositorio.GetContadoresByEstabelecimento(new int[] { EntidadeId })
			.FirstOrDefault();

			if (existeContador == null)
			{
				throw new Exception($"Não há nenhum responsável cadastrado na Entidade : {Entidade.ID}-{Entidade.NomeFantasia}");
			}

			Contabilista = existeContador;
		}

		void LoadClasseConsumoCodReceita()
		{
			// Some codes appear more than once: "1740" with Origem 2 and 3, and "1449" with two
			// consumption classes. A lookup by code alone can therefore match several entries.
			ClasseDeVencimentoDoCodigoDaReceitas = new List<ClasseDeVencimentoDoCodigoDaReceita>()
			{
				new ClasseDeVencimentoDoCodigoDaReceita(){CodigoDaReceita = "1554", ClasseDeConsumo = "19992", Origem = 3},
				new ClasseDeVencimentoDoCodigoDaReceita(){CodigoDaReceita = "1570", ClasseDeConsumo = "19992", Origem = 3},
				new ClasseDeVencimentoDoCodigoDaReceita(){CodigoDaReceita = "1589", ClasseDeConsumo = "19992", Origem = 3},
				new ClasseDeVencimentoDoCodigoDaReceita(){CodigoDaReceita = "1651", ClasseDeConsumo = "19992", Origem = 3},
				new ClasseDeVencimentoDoCodigoDaReceita(){CodigoDaReceita = "1716", ClasseDeConsumo = "19992", Origem = 3},
				new ClasseDeVencimentoDoCodigoDaReceita(){CodigoDaReceita = "1724", ClasseDeConsumo = "19992", Origem = 3},
				new ClasseDeVencimentoDoCodigoDaReceita(){CodigoDaReceita = "1740", ClasseDeConsumo = "19992", Origem = 2},
				new ClasseDeVencimentoDoCodigoDaReceita(){CodigoDaReceita = "1740", ClasseDeConsumo = "19992", Origem = 3},
				new ClasseDeVencimentoDoCodigoDaReceita(){CodigoDaReceita = "1759", ClasseDeConsumo = "19992", Origem = 3},
				new ClasseDeVencimentoDoCodigoDaReceita(){CodigoDaReceita = "1449", ClasseDeConsumo = "10014", Origem = 1},
				new ClasseDeVencimentoDoCodigoDaReceita(){CodigoDaReceita = "1465", ClasseDeConsumo = "10278", Origem = 1},
				new ClasseDeVencimentoDoCodigoDaReceita(){CodigoDaReceita = "3000", ClasseDeConsumo = "10243", Origem = 1},
				new ClasseDeVencimentoDoCodigoDaReceita(){CodigoDaReceita = "1473", ClasseDeConsumo = "10049", Origem = 2},
				new ClasseDeVencimentoDoCodigoDaReceita(){CodigoDaReceita = "1791", ClasseDeConsumo = "10049", Origem = 2},
				new ClasseDeVencimentoDoCodigoDaReceita(){CodigoDaReceita = "1449", ClasseDeConsumo = "10049", Origem = 2},
				new ClasseDeVencimentoDoCodigoDaReceita(){CodigoDaReceita = "1600", ClasseDeConsumo = "10014", Origem = 3},
				new ClasseDeVencimentoDoCodigoDaReceita(){CodigoDaReceita = "1767", ClasseDeConsumo = "10014", Origem = 3},
				new ClasseDeVencimentoDoCodigoDaReceita(){CodigoDaReceita = "2496", ClasseDeConsumo = "10014", Origem = 3}
			};

		}

		/// <summary>
		/// Needs ResumoApuracaoIcms, ResumoApuracaoIcmsSt and the adjustment tables to be loaded.
		/// All three cases keep only movements in the period whose UF equals the UF row's UF and
		/// whose NumeroDeclaracao is not empty.
		/// </summary>
		public List<CreditosAutorizacaoEspeciais> ObterCreditosAutorizacaoEspeciais(TipoCreditoAutorizacaoEspecial tipoCreditoAutorizacaoEspecial)
		{
			var impostoId = ResumoApuracaoIcms.Imposto;
			// An empty ST list falls back to a new summary, so the substitution case can still
			// read an Imposto value.
			var resumoApuracaoST = ResumoApuracaoIcmsSt.FirstOrDefault() ?? new ApuracaoPeriodoResumo();
			switch (tipoCreditoAutorizacaoEspecial)
			{
				case TipoCreditoAutorizacaoEspecial.CreditoDCIP:
					// The three from clauses form a cross product that the where clause narrows to
					// matching ids. The result matches the joins used elsewhere, with an added UF
					// equality test.
					return (from ajm in AjusteDaApuracaoMov
							from aj in AjusteDaApuracao
							from ajUf in AjusteApuracaoUfs
							where ajm.Imposto == impostoId
									&& aj.ID == ajm.AjusteApuracao && ajUf.AjusteApuracaoID == aj.ID && (aj.Grupo == _outrosCreditos || aj.Grupo == _estornoDebitos)
									&& !_codigosOrigemOutrosContribuintes.Contains(ajUf.Sefaz) && ajm.DataDocumento >= DataInicio
									&& ajm.DataDocumento <= DataFinal && ajUf.UF == ajm.UF && !string.IsNullOrEmpty(ajm.NumeroDeclaracao)
							select new CreditosAutorizacaoEspeciais
							{
								NumDeclaracao = ajm.NumeroDeclaracao.NoSimbols(),
								Valor = ajm.Valor,
								Sefaz = ajUf.Sefaz
							}).ToList();

				case TipoCreditoAutorizacaoEspecial.CreditoTransferencia:
					// Same filter as the DCIP case, except that it keeps only the codes in
					// _codigosOrigemOutrosContribuintes.
					return (from ajm in AjusteDaApuracaoMov
							from aj in AjusteDaApuracao
							from ajUf in AjusteApuracaoUfs
							where ajm.Imposto == impostoId
									&& aj.ID == ajm.AjusteApuracao && ajUf.AjusteApuracaoID == aj.ID && (aj.Grupo == _outrosCreditos || aj.Grupo == _estornoDebitos)
									&& _codigosOrigemOutrosContribuintes.Contains(ajUf.Sefaz) && ajm.DataDocumento >= DataInicio
									&& ajm.DataDocumento <= DataFinal && ajUf.UF == ajm.UF && !string.IsNullOrEmpty(ajm.NumeroDeclaracao)
							select new CreditosAutorizacaoEspeciais
							{
								NumDeclaracao = ajm.NumeroDeclaracao.NoSimbols(),
								Valor = ajm.Valor,
								Sefaz = ajUf.Sefaz
							}).ToList();

				case TipoCreditoAutorizacaoEspecial.SubstituicaoTributaria:

					if (resumoApuracaoST is null)
						return new List<CreditosAutorizacaoEspeciais>();

					// Uses the ST summary's tax instead of the ICMS tax. The other filters are the
					// same as in the DCIP case.
					return (from ajm in AjusteDaApuracaoMov
							from aj in AjusteDaApuracao
							from ajUf in AjusteApuracaoUfs
							where ajm.Imposto == resumoApuracaoST.Imposto
									&& aj.ID == ajm.AjusteApuracao && ajUf.AjusteApuracaoID == aj.ID && (aj.Grupo == _outrosCreditos || aj.Grupo == _estornoDebitos)
									&& !_codigosOrigemOutrosContribuintes.Contains(ajUf.Sefaz) && ajm.DataDocumento >= DataInicio
									&& ajm.DataDocumento <= DataFinal && ajUf.UF == ajm.UF && !string.IsNullOrEmpty(ajm.NumeroDeclaracao)
							select new CreditosAutorizacaoEspeciais
							{
								NumDeclaracao = ajm.NumeroDeclaracao.NoSimbols(),
								Valor = ajm.Valor,
								Sefaz = ajUf.Sefaz
							}).ToList();

			}

			// Any other enum value gets an empty list.
			return new List<CreditosAutorizacaoEspeciais>();
		}

		void CarregarDIMEAnterior()
		{
			// DimeScSetting must be set before loading. The fund calculations below read this
			// previous setting.
			DimeSettingtAnterior = DimeServico.ObterDimeSettingAnterior(DimeScSetting);
		}

		void CarregarRegistros36Anteriores()
		{
			Registros36Anteriores = DimeServico.ObterRegistros36Anteriores(DimeScSetting);
		}

		void DefinirValorFundes()
		{
			// For example, Registro36Dime rows (100 fund, 10 returned) and (50, 0) sum to 140. A
			// previous credit balance of 40 then gives 100, and a larger balance makes the value
			// negative.
			ValorFUMDES = Registro36Dime.Sum(c => c.ValorFumdes - c.ValorFumdesDevolucao) - DimeSettingtAnterior.ValorFumdesCredor;
		}

		void DefinirValorFundoSocial()
		{
			// Same pattern as ValorFUMDES: each record's value minus its returns, summed, minus
			// the previous declaration's credit balance.
			ValorFUNDOSocial = Registro36Dime.Sum(c => c.ValorFundoSocial - c.ValorFundoSocialDevolucao) - DimeSettingtAnterior.ValorFundoSocialCredor;
		}

		/// <summary>
		/// For example, a debit of 1000, credit of 600 and offset of 100 leave 300 to pay, and an
		/// import debit of 200 gives 100 &gt; 0, so true. A negative amount to pay is first clamped
		/// to 0, so any positive import debit then gives false.
		/// </summary>
		public bool ExisteImpostoRecolherCreditoPresumido()
		{
			var baseDeCalculoCalculoPresumido = BaseDeCalculoCreditoPresumido;
			var debitoSaidaCreditoPresumido = DebitoSaidaCreditoPresumido;
			var creditoPresumido = CreditoPresumido;
			var creditoPresumidoCompensar = CreditoPresumidoCompensar;
			var impostoRecolher = debitoSaidaCreditoPresumido - creditoPresumido - creditoPresumidoCompensar;
			var debitoOperacoesImportacao = DebitoOperacaoImportacao;
			return (impostoRecolher > 0 ? impostoRecolher : 0) - debitoOperacoesImportacao > 0;
		}

		private void CarregarAjustesSubApuracao()
		{
			var impostoSubApuracao = ObterImpostoSubApuracao();
			// When no sub-tax Imposto exists, the fallback Imposto's ID is used as the tax filter.
			CreditoPagamentoAntecipadoImportacao = ObterValorCreditoPagamentoAntecipadoImportacao(impostoSubApuracao.ID);
		}

		private Imposto ObterImpostoSubApuracao()
		{
			// Queries the Imposto table for Tipo 8. The first match is used, or a new Imposto when
			// none is found.
			var impostoSubApuracao = DBTaxOne.CreateObject<Imposto>();
			var query = new Obberel.DI.TableQuery(impostoSubApuracao, false)
			{
				Where =
				{
					new Obberel.DI.QueryParam(
						impostoSubApuracao.Collumns[Imposto.FieldsName.Tipo],
						Obberel.DI.eCondition.Equals,
						8)
				}
			};
			return impostoSubApuracao.FillCollection<Imposto>(query).FirstOrDefault() ?? new Imposto();
		}

		private decimal ObterValorCreditoPagamentoAntecipadoImportacao(int impostoId)
		{
			// Sums the outrosCreditos adjustments carrying either listed code for the given tax
			// and period. No matches return 0.
			var codigosAjustes = new List<string>
			{
				"SC020019", // Total do crédito decorrente de operações de comércio exterior
				"SC029999" //Outros créditos
			};

			var ctCombine = from ajm in AjusteDaApuracaoMov
							join aj in AjusteDaApuracao
							on ajm.AjusteApuracao equals aj.ID
							join ajUf in AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
							where ajm.Imposto == impostoId
								  && aj.ID == ajm.AjusteApuracao && aj.Grupo == _outrosCreditos && ajm.DataDocumento >= DataInicio
								  && ajm.DataDocumento <= DataFinal && codigosAjustes.Contains(ajUf.Sefaz)
							select new { ajm.NumeroDeclaracao, ajm.Valor, ajm.BaseImposto };
			return ctCombine.Sum(c => c.Valor);
		}

		/// <summary>
		/// Unlike the presumed-credit queries, this one ignores the adjustment group. Any group
		/// with the code counts, for the ICMS tax and period.
		/// </summary>
		public decimal ObterValorSaldosDevedoresRecebidosEstabelecimentosConsolidados()
		{
			var codigosAjustes = _codSefazSaldosDevedoresRecebidosEstabelecimentosConsolidados;
			var ctCombine = from ajm in AjusteDaApuracaoMov
							join aj in AjusteDaApuracao
							on ajm.AjusteApuracao equals aj.ID
							join ajUf in AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
							where ajm.Imposto == ResumoApuracaoIcms.Imposto
								  && aj.ID == ajm.AjusteApuracao && ajm.DataDocumento >= DataInicio
								  && ajm.DataDocumento <= DataFinal && codigosAjustes.Contains(ajUf.Sefaz)
							select new { ajm.NumeroDeclaracao, ajm.Valor, ajm.BaseImposto };
			return ctCombine.Sum(c => c.Valor);
		}

		/// <summary>
		/// Same shape as the method above, using the code for credits from undue payments in a
		/// previous period.
		/// </summary>
		public decimal ObterValorCreditosPagamentoIndevidoPeriodoAnterior()
		{
			var codigosAjustes = _codSefazCreditosPagamentoIndevidoPeriodoAnterior;
			var ctCombine = from ajm in AjusteDaApuracaoMov
							join aj in AjusteDaApuracao
							on ajm.AjusteApuracao equals aj.ID
							join ajUf in AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
							where ajm.Imposto == ResumoApuracaoIcms.Imposto
								  && aj.ID == ajm.AjusteApuracao && ajm.DataDocumento >= DataInicio
								  && ajm.DataDocumento <= DataFinal && codigosAjustes.Contains(ajUf.Sefaz)
							select new { ajm.NumeroDeclaracao, ajm.Valor, ajm.BaseImposto };
			return ctCombine.Sum(c => c.Valor);
		}

		/// <summary>
		/// Shared sum for the ICMS tax and period across any adjustment group. The join counts a
		/// movement once per UF row that carries a listed code.
		/// </summary>
		private decimal ObterValoresAjustesComCodigos(IEnumerable<string> codigos)
		{
			var ctCombine = from ajm in AjusteDaApuracaoMov
							join aj in AjusteDaApuracao
							on ajm.AjusteApuracao equals aj.ID
							join ajUf in AjusteApuracaoUfs on aj.ID equals ajUf.AjusteApuracaoID
							where ajm.Imposto == ResumoApuracaoIcms.Imposto
								  && aj.ID == ajm.AjusteApuracao && ajm.DataDocumento >= DataInicio
								  && ajm.DataDocumento <= DataFinal && codigos.Contains(ajUf.Sefaz)
							select ajm.Valor;
			return ctCombine.Sum();
		}

		/// <summary>
		/// Sums the ICMS adjustments in the period that carry the single listed code.
		/// </summary>
		public decimal ObterValor130SaldoDevedorTransferidoEstabelecimentoConsolidador()
		{
			var codigos = new []{ "SC020054"  };// Saldo devedor transferido para o estabelecimento consolidador ou consolidado
			return ObterValoresAjustesComCodigos(codigos);
		}

		/// <summary>
		/// Same helper as the method above, with the single code for the transferred credit
		/// balance.
		/// </summary>
		public decimal ObterValor150SaldoCredorTransferidoEstabelecimentoConsolidador()
		{
			var codigos = new[] { "SC000001" };//Saldo credor do período transferido para o estabelecimento consolidador ou consolidado
			return ObterValoresAjustesComCodigos(codigos);
		}
    }
}
