/*
 * Declares the shared state and operations for producing the PIS/COFINS contributions bookkeeping,
 * along with a repository contract and two enums. IContribStore holds several kinds of data: the
 * period and entity parameters, the indicator settings that pick the regime and which registers to
 * generate, the loaded reference data, and one list per generated register group (F, M, I, 1xxx
 * and so on). Code that builds one register can read what another produced through it. Movements
 * and participants are read-only queryables. The apuração bases are string-keyed concurrent
 * dictionaries that sit beside void methods taking a movement and a register name.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI.B1.Itens;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;
using GaldeZa.DI.PisCofins.Settings.Repository.NaturezaTipoCredito;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.DI.SpedPisCofins.NaturezaDaReceita;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using GaldeZa.DI.Entidades;
using GaldeZa.Dominio.SpedEcf.PlanoDeContas;
using System.ComponentModel;

namespace GaldeZa.DI.EFDContribuicoes
{
	/// <summary>
	/// Most collections here have setters, so a whole list can be replaced. Unidades, Items,
	/// NaturezasOperacoes and the queryables are get-only, so through this interface only their
	/// contents can change, not the instance.
	/// </summary>
	public interface IContribStore
	{
		int EntidadeId { get; set; }

		DateTime DataInicio { get; set; }

		DateTime DataFinal { get; set; }

		string NumeroReciboAnterior { get; set; }

		VersaoLayoutEnum VersaoLayout { get; set; }

		FinalidadeSpedFiscalEnum Finalidade { get; set; }

		IndicadorSituacaoEspecialEnum IndicadorSituacao { get; set; }

		NaturezaPisCofinsEnum IndicadorNatureza { get; set; }

		AtividadePisCofinsEnum IndicadorAtividade { get; set; }

		IncidenciaTributariaEnum IndicadorIncidenciaTributaria { get; set; }

		ApropriacaoCreditoEnum IndicadorApropriacaoCredito { get; set; }

		TipoContribuicaoEnum IndicadorTipoContribuicao { get; set; }

		RegimeCumulativoEnum IndicadorRegimeCumulativo { get; set; }

		List<Movimento> MovimentoCumulativoEhNaoCumulativoF100 { get; set; }

		IList<RelcaoCstCodNatureza> RelcaoCstCodNaturezas { get; set; }

		List<ProcessoReferenciado> ProcessoReferenciados { get; set; }

		/// <summary>
		/// Exposed as IQueryable so callers can compose filters and groupings before anything is
		/// enumerated. Being get-only, the source behind it is fixed by the implementing class.
		/// </summary>
		IQueryable<MovimentoContrib> Movimentos { get; }

		IQueryable<Participante> Participantes { get; }

		IQueryable<Participante> ParticipantesF100 { get; }

		IQueryable<Participante> PartipantesF100NoMovimento { get; }

		IQueryable<Participante> Participantes1011 { get; }

		List<Estabelecimento> Estabelecimentos { get; set; }

		IList<Contabilista> Contabilistas { get; set; }

		List<Unidade> Unidades { get; }

		List<ItemContrib> Items { get; }

		List<Natureza> NaturezasOperacoes { get; }

		List<ItemContrib> ItemsNaoListadosRegistro0200 { get; set; }

		List<InformacaoComplementar> InformacoesComplementares { get; set; }

		List<PlanoConta> PlanoContas { get; set; }

		List<CentroCusto> CentroCustos { get; set; }

		List<ReducaoZ> ReducoesZ { get; set; }

		List<EquipamentoEcf> EquipamentosEcfs { get; set; }

		List<PisCofinsF100> F100Records { get; set; }

		List<PisCofinsF120> F120Records { get; set; }

		List<PisCofinsF130> F130Records { get; set; }

		List<PisCofinsF150> F150Records { get; set; }

		List<PisCofinsF200> F200Records { get; set; }

		List<PisCofinsF525> F525Records { get; set; }

		List<PisCofinsF600> F600Records { get; set; }

		List<PisCofinsF700> F700Records { get; set; }

		List<PisCofinsF800> F800Records { get; set; }

		List<PisCofinsM100> M100Records { get; set; }

		List<PisCofinsM200> M200Records { get; set; }

		List<PisCofinsM350> M350Records { get; set; }

		List<PisCofinsM500> M500Records { get; set; }

		List<PisCofinsM600> M600Records { get; set; }

		List<PisCofinsI100> I100Records { get; set; }

		List<AlteracaoItemPeriodo> AlteracaoItemPeriodoList { get; set; }

		List<PisCofins1100> ControleCreditosPis1100 { get; set; }

		List<PisCofins1500> ControleCreditosCofins1500 { get; set; }

		List<PisCofins1300> PisCofins1300Records { get; set; }

		List<PisCofins1700> PisCofins1700Records { get; set; }

		List<PisCofins1800> Registros1800 { get; set; }

		List<BlocPCfops> CfopsBlocoP { get; set; }

		List<BlocPCfopsExclusos> CfopsBlocoPDevolucao { get; set; }

		List<string> NcmAtividadeSujeitas { get; set; }

		bool ContribuicaoPrevidenciariaReceitaBruta { get; set; }

		IndicadorIncidenciaPeriodoReceitaBrutaEnum IndicadorIncidenciaPeriodoReceitaBruta { get; set; }

		CodigoReceitaContribuicaoApuradaEnum ContribuicaoPrevidenciariaCodigoReceita { get; set; }

		IndicadorGeracaoRegistroC100Enum IndicadorGeracaoRegistroC100 { get; set; }

		/// <summary>
		/// Uses the same enum type as IndicadorGeracaoRegistroC100 but is a separate property, so
		/// the two can hold different values.
		/// </summary>
		IndicadorGeracaoRegistroC100Enum IndicadorApuracaoRegistroC100 { get; set; }

		IndicadorComposicaoReceitaEnum IndicadorComposicaoReceita { get; set; }

		List<VinculoDoPlanoReceitaComPlanoEntidade> VigenciaDoVinculoDoPlanoDeContas { get; set; }

		string CodigoReceitaM205 { get; set; }

		string CodigoReceitaM605 { get; set; }

		string CodigoReceitaM205Cumulativa { get; set; }

		string CodigoReceitaM605Cumulativa { get; set; }

		void LoadMoviment();

		bool IsEscrituracaoConsolidada();

		bool IsRegimeCompetencia();

		bool IsRegimeCaixa();

		bool IsIndustria();

		bool IsFinanceira();

		bool IsGenerateC100_C170_C400();

		bool IsGenerateC180_C190_C490();

		bool CalcularDiferencaArredondamento { get; set; }

		List<MovimentoReceitaCaixa> MovimentoReceitaCaixa { get; set; }

		List<PisCofins0120> PisCofins0120List { get; set; }

		PisCofinsSetting PisCofinsSetting { get; set; }

		List<ApuracaoPeriodoResumo> ResumoApuracaoIcms { get; set; }

		List<ApuracaoPeriodoDetalhe> ResumoApuracaoIcmsDetalhe { get; set; }

		/// <summary>
		/// ConcurrentDictionary lets several threads add or update entries without an outer lock.
		/// Nothing here fixes the key format, so code that writes a base and code that reads it
		/// must build keys the same way.
		/// </summary>
		ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoPIS { get; set; }

		ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoCOFINS { get; set; }

		ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoEntradas { get; set; }

		ConcurrentDictionary<string, ApuracaoPisCofinsContrib> BaseApuracaoEntradasPorEntidade { get; set; }

		List<PisCofinsM215> M215Records { get; set; }

		List<PisCofinsM615> M615Records { get; set; }

		/// <summary>
		/// Read-only here. Nothing in this interface ties these two flags to
		/// IsGenerateC100_C170_C400 or IsGenerateC180_C190_C490, so the two pairs are not
		/// guaranteed to agree.
		/// </summary>
		bool IndicadorEscruturacaoC010EhConcolidado_1_C180_C190_C490 { get; }

		bool IndicadorEscruturacaoC010EhIndivisualizado_2_C100_C170_C400 { get; }

		MovimentoContrib ObterMovimentoDeMovimentoCaixa(IGrouping<object,MovimentoReceitaCaixa> movimentosCaixa);

		/// <summary>
		/// The key is typed object, and IGrouping is covariant in its key. A grouping by any
		/// reference-type key, anonymous types included, can therefore be passed directly, but a
		/// grouping keyed by an int or another value type cannot.
		/// </summary>
		MovimentoContrib ObterMovimentoDeAgrupamento(IGrouping<object, MovimentoContrib> movimentosAgrupados);

		void ConsiderarBaseApuracaoEntradas(MovimentoContrib movimento, string registro);

		void ConsiderarBaseApuracao(MovimentoContrib movimento, string registro);

		void ApurarImposto();

		NaturezaTipoCreditoConfigRepositorio NaturezaTipoCreditoConfigRepositorio { get; set; }

		List<MovimentoContrib> MovimentosF550PorLCM { get; set; }

		List<PisCofinsF550> RegistrosF550 { get; set; }

		PisCofinsServico PisCofinsServico { get; set; }

		/// <summary>
		/// These revenue totals are independent settable decimals; nothing in the interface keeps
		/// ReceitaBrutaTotal equal to the sum of the others.
		/// </summary>
		decimal ReceitaBrutaNaoAcumulativaTributadaMercadoInterno { get; set; }

		decimal ReceitaBrutaNaoAcumulativaNaoTributadaMercadoInterno { get; set; }

		decimal ReceitaBrutaNaoAcumulativaExportacao { get; set; }

		decimal ReceitaBrutaCumulativa { get; set; }

		decimal ReceitaBrutaTotal { get; set; }

		List<MovimentoReceitaCaixa> ConsolidacaoContabil { get; set; }

		Entidade Entidade { get; set; }

		List<PisCofinsM220> AjustesRegistroM220CriadosManualmente { get; set; }

		List<PisCofinsM620> AjustesRegistroM620CriadosManualmente { get; set; }

		List<MovimentoDevolucaoRegistroAjusteContribuicoes> MovimentosDevolucaoRegistrosM220_M620 { get; set; }

		List<MovimentoDevolucaoRegistroAjusteContribuicoes> MovimentosRegistrosM215_M615 { get; set; }

		List<PisCofinsM215> AjustesRegistroM215CriadosManualmente { get; set; }

		List<PisCofinsM211> AjustesRegistroM211CriadosManualmente { get; set; }

		List<PisCofinsM611> AjustesRegistroM611CriadosManualmente { get; set; }

		List<PisCofinsM615> AjustesRegistroM615CriadosManualmente { get; set; }

		List<PisCofinsM230> AjustesRegistroM230CriadosManualmente { get; set; }

		List<PisCofinsM630> AjustesRegistroM630CriadosManualmente { get; set; }

		List<PisCofins1050> Registros1050 { get; set; }

		Entidade ObterEntidadeOstensiva();

		string ObterCnpjDaEntidade(string cnpj);

		List<NaturezaTipoCreditoConfig> ConfiguracoesNaturezaTipoCredito { get; set; }

		List<BrazilFuelIndexer> CodigoProdutoTabelaAnps { get; set; }

		List<DefinicoesNcmRegistroC600> DefinicoesNcmRegistroC600List { get; set; }
	}
	/// <summary>
	/// Takes the establishment as an int together with a start and end date and returns a fresh
	/// list type, so callers can add or remove items from the result.
	/// </summary>
	public interface IPisCofinsRetRepository
	{
		List<MovimentoPisCofinsRet> GetAll(int estabelecimento, DateTime dataInicial, DateTime dataFinal);
	}
	/// <summary>
	/// Values run 0 to 3 in declaration order, so Usuario is the default. The Description
	/// attributes carry the display text shown for each origin.
	/// </summary>
	public enum OrigemCargaDadosEnum
	{
		[Description("Inserido Manualmente pelo Usuário")]
		Usuario,
		[Description("Inserido Automaticamente via Documento")]
		Documento,
		[Description("Inserido Automaticamente via LCM")]
		LCM,
		[Description("Inserido via Excel")]
		Excel
	}
	/// <summary>
	/// Explicit and implicit numbering give PeriodoApuracao_01_04_2011 = 2, then 3, 4 and 5 for the
	/// next three, and 6 for PeriodoApuracao_01_01_2020. Versao300 is an alias of 3 and Versao06 an
	/// alias of 6. No member has value 0, so default(VersaoLayoutEnum) matches no name. Because
	/// aliases share values, ToString on 3 or 6 may yield either name.
	/// </summary>
	public enum VersaoLayoutEnum
	{
		PeriodoApuracao_01_04_2011 = 2,
		PeriodoApuracao_01_07_2012,
		PeriodoApuracao_01_06_2018,
		PeriodoApuracao_01_01_2019,
		PeriodoApuracao_01_01_2020 = 6,
		Versao300 = PeriodoApuracao_01_07_2012,
		Versao06 = PeriodoApuracao_01_01_2020
	}
}
