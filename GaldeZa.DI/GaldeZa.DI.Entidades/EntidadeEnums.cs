/*
 * Enumerations for entity-level tax, certificate and classification settings, plus an interface of
 * editable string-to-string lookup tables. Most enums number their members implicitly from 0, so
 * inserting or reordering a member shifts every later value. Others set explicit values, start at
 * 1 or -1, or declare aliases, so a member's integer is not always its position.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace GaldeZa.DI.Entidades
{
	/// <summary>
	/// The underlying values are 0 and 1, not the rates; the percentage appears only in the
	/// Description text.
	/// </summary>
	public enum Aliquota1980Enum
	{
		[Description("Alíquota 3%")]
		Aliq3_00,
		[Description("Alíquota 3.5%")]
		Aliq3_50
	}
	public enum ApuracaoDIFALRegistroC101Enum
	{
		[Description("Todas as operações de devolução")]
		TodasOperacoesDevolucao,
		[Description("Somente em operações que possuem I.E Substituto Tributário")]
		SomenteOperacaoPossuemIESubstitutoTributario,
		[Description("Nenhuma operação de devolução")]
		NenhumaOperacaoDevolucao
	}
	/// <summary>
	/// None is 0 and so is the default for an unset field.
	/// </summary>
	public enum AtividadeEnum
	{
		None,
		IndustrialOrTreatedIndustrial,
		Other
	}
	/// <summary>
	/// NaoInformado is -1, which makes IndustrialTransformacao 0 and Outros 9. As a result, an
	/// unset field defaults to IndustrialTransformacao, not NaoInformado.
	/// </summary>
	public enum ClassificacaoIndustrialEnum
	{
		NaoInformado = -1,
		IndustrialTransformacao,
		IndustrialBeneficiamento,
		IndustrialMontagem,
		IndustrialAcondicionamento,
		IndustrialRenovacao,
		EquiparadoIndustriacalOpcao,
		EquiparadoIndustriacalImportacaoDireta,
		EquiparadoIndustriacalLei,
		EquiparadoIndustriacalNEnquadrado5_6_7,
		Outros
	}
	public enum MetodoBaseCalculoCiapEnum
	{
		ValorContabil,
		BaseICMS,
		BaseICMS_ICMSOutras
	}
	/// <summary>
	/// None is 0, so an unset model reads as None.
	/// </summary>
	public enum ModeloCertificadoEnum
	{
		None,
		A1
	}
	/// <summary>
	/// None is 0 and the default; the other modes follow as 1 to 4.
	/// </summary>
	public enum ModoDeUsoDoCertificadoEnum
	{
		None,
		UsuarioCorrente,
		MaquinaCorrente,
		DeUmArquivo,
		ArmazenadoNoBanco
	}
	/// <summary>
	/// Nenhum is 0; every other member has an explicit four-digit value, so converting to int gives
	/// that value directly. A new member therefore needs an explicit value, or it would take the
	/// previous value plus one.
	/// </summary>
	public enum NaturezaJuridicaEnum
	{
		Nenhum,
		OrgaoPublicoPoderExecutivoFederal = 1015,
		OrgaoPublicoPoderExecutivoEstadualDistritoFederal = 1023,
		OrgaoPublicoPoderExecutivoMunicipal = 1031,
		OrgaoPublicoPoderLegislativoFederal = 1040,
		OrgaoPublicoPoderLegislativoEstadualDistritoFederal = 1058,
		OrgaoPublicoPoderLegislativoMunicipal = 1066,
		OrgaoPublicoPoderJudiciarioFederal = 1074,
		OrgaoPublicoPoderJudiciarioEstadual = 1082,
		AutarquiaFederal = 1104,
		AutarquiaEstadualDistritoFederal = 1112,
		AutarquiaMunicipal = 1120,
		FundacaoPublicaDireitoPublicoFederal = 1139,
		FundacaoPublicaDireitoPublicoEstadualDistritoFederal = 1147,
		FundacaoPublicaDireitoPublicoMunicipal = 1155,
		OrgaoPublicoAutonomoFederal = 1163,
		OrgaoPublicoAutonomoEstadualDistritoFederal = 1171,
		OrgaoPublicoAutonomoMunicipal = 1180,
		ComissaoPolinacional = 1198,
		ConsorcioPublicoDireitoPublicoAssociacaoPublica = 1210,
		ConsorcioPublicoDireitoPrivado = 1228,
		EstadoDistritoFederal = 1236,
		Municipio = 1244,
		FundacaoPublicaDireitoPrivadoFederal = 1252,
		FundacaoPublicaDireitoPrivadoEstadualDistritoFederal = 1260,
		FundacaoPublicadeDireitoPrivadoMunicipal = 1279,
		FundoPublicoAdministracaoIndiretaFederal = 1287,
		FundoPublicoAdministracaoIndiretaEstadualDistritoFederal = 1295,
		FundoPublicoAdministracaoIndiretaMunicipal = 1309,
		FundoPublicoAdministracaoDiretaFederal = 1317,
		FundoPublicoAdministracaoDiretaEstadualDistritoFederal = 1325,
		FundoPublicoAdministracaoDiretaMunicipal = 1333,
		Uniao = 1341,
		EmpresaPublica = 2011,
		SociedadeEconomiaMista = 2038,
		SociedadeAnonimaAberta = 2046,
		SociedadeAnonimaFechada = 2054,
		SociedadeEmpresariaLimitada = 2062,
		SociedadeEmpresariaNomeColetivo = 2070,
		SociedadeEmpresariaComanditaSimples = 2089,
		SociedadeEmpresariaComanditaAcoes = 2097,
		SociedadeContaParticipacao = 2127,
		EmpresarioIndividual = 2135,
		Cooperativa = 2143,
		ConsorcioSociedades = 2151,
		GrupoSociedades = 2160,
		EstabelecimentoBrasilSociedadeEstrangeira = 2178,
		EstabelecimentoBrasilEmpresaBinacionalArgentinoBrasileira = 2194,
		EmpresaDomiciliadaExterior = 2216,
		ClubeFundoInvestimento = 2224,
		SociedadeSimplesPura = 2232,
		SociedadeSimplesLimitada = 2240,
		SociedadeSimplesemNomeColetivo = 2259,
		SociedadeSimplesemComanditaSimples = 2267,
		EmpresaBinacional = 2275,
		ConsorcioEmpregadores = 2283,
		ConsorcioSimples = 2291,
		EmpresaIndividualResponsabilidadeLimitadaNaturezaEmpresaria = 2305,
		EmpresaIndividualResponsabilidadeLimitadaNaturezaSimples = 2313,
		SociedadeUnipessoalAdvogados = 2321,
		CooperativasConsumo = 2330,
		EmpresaSimplesInovacaoInovaSimples = 2348,
		InvestidorNaoResidente = 2356,
		ServicoNotarialRegistralCartorio = 3034,
		FundacaoPrivada = 3069,
		ServicoSocialAutonomo = 3077,
		CondominioEdilicio = 3085,
		ComissaoConciliacaoPrevia = 3107,
		EntidadeMediacaoArbitragem = 3115,
		EntidadeSindical = 3131,
		EstabelecimentoBrasilFundacaoAssociacaoEstrangeiras = 3204,
		FundacaoAssociacaoDomiciliadaExterior = 3212,
		OrganizacaoReligiosa = 3220,
		ComunidadeIndigena = 3239,
		FundoPrivado = 3247,
		OrgaoDirecaoNacionalPartidoPolitico = 3255,
		OrgaoDirecaoRegionalPartidoPolitico = 3263,
		OrgaoDirecaoLocalPartidoPolitico = 3271,
		ComiteFinanceiroPartidoPolitico = 3280,
		FrentePlebiscitariaReferendaria = 3298,
		OrganizacaoSocialOS = 3301,
		DemaisCondominios = 3310,
		PlanoBeneficiosPrevidenciaComplementarFechada = 3328,
		AssociacaoPrivada = 3999,
		EmpresaIndividualImobiliaria = 4014,
		SeguradoEspecial = 4022,
		ContribuinteIndividual = 4081,
		CandidatoCargoPoliticoEletivo = 4090,
		Leiloeiro = 4111,
		ProdutorRural = 4120,
		OrganizacaoInternacional = 5010,
		RepresentacaoDiplomaticaEstrangeira = 5029,
		OutrasInstituicoesExtraterritoriais = 5037
	}
	/// <summary>
	/// This is not a flags enum: each combination is its own sequential member. For example,
	/// Inicial0460 is 4 and Final0460 is 5, but InicialFinal0460 is 6, not 4 | 5. Combinations must
	/// therefore be chosen by name, not built with bitwise OR.
	/// </summary>
	public enum ObservacoesFiscaisEnum
	{
		None,
		Inicial0450,
		Final0450,
		InicialFinal0450,
		Inicial0460,
		Final0460,
		InicialFinal0460,
		Inicial0450Final0460,
		Inicial0460Final0450
	}
	/// <summary>
	/// Nacional is an alias with value 0, the same as DadoMestre, so the two compare equal.
	/// </summary>
	public enum OrigemParticipanteEnum
	{
		DadoMestre,
		DocumentoMarket,
		DadosMestreDocMarket,
		Nacional = DadoMestre
	}
	/// <summary>
	/// Numbering starts at 1 and runs to 17 for NfeTranferenciaCreditoAcumulado. The default value
	/// 0 matches no member.
	/// </summary>
	public enum UtilizacaoProcessoStatusEnum
	{
		ComplementoDeImposto = 1,
		OutrasEscrituracoes,
		TransferenciaImposto,
		RessarcimentoIcmsSt,
		DiferencialIcms,
		NfeAjuste,
		ComplementoDeValor,
		ComplementoDeQuantidade,
		NfeAjusteDifal,
		NfeAjusteCiap,
		NfeEstornoAvulso,
		NfeAjusteEnvioSimbolico,
		NfeComplementoOutroEscrituracao,
		NfeRegimeEspecialTributacao,
		NfeTransferenciaMercadoria,
		NfeCreditoPresumidoICMS,
		NfeTranferenciaCreditoAcumulado
	}
}

namespace GaldeZa.DI.Entidades.Constantes
{
	/// <summary>
	/// Each property is a settable string-to-string dictionary, so a whole table can be swapped as
	/// well as edited in place.
	/// </summary>
	public interface ICamposComunsDeUsuario
	{
		Dictionary<string, string> TipoNegocio { get; set; }

		Dictionary<string, string> ExigibilidadeIssQn { get; set; }

		Dictionary<string, string> RegimeEspecialDeTributacao { get; set; }

		Dictionary<string, string> SimplesNacional { get; set; }

		Dictionary<string, string> StEspResponsabilidadde { get; set; }

		Dictionary<string, string> MotivoDeNaoRetencao { get; set; }

		Dictionary<string, string> TipoUtilizacao { get; set; }

		Dictionary<string, string> OrigemCorrecaoDeApontamento { get; set; }
	}
}
