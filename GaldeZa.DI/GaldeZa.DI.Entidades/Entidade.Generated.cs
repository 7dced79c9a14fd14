#region Auto-generated classes for TAXONE table

#pragma warning disable 1591
using System;
using TaxOne.Tipos;

namespace GaldeZa.DI.Entidades
{
	/// <summary>
	/// Table 'TAXONE.dbo.TAX_ENTITY'
	/// </summary>
	public partial class Entidade : Obberel.DI.TableAdapter
	{
		/// <summary>
		/// Field 'CampoValorIcmsDiferimento'
		/// </summary>
		public string CampoValorIcmsDiferimento
		{
			// Each property here keeps no state of its own. The getter converts the m_ field's
			// content to the declared type, and the setter hands the value to that field
			// unchanged.
			get { return m_CampoValorIcmsDiferimento.GetString(); }
			// The value is passed through as given, with no trimming or length check at this
			// level.
			set { m_CampoValorIcmsDiferimento.Value = value; }
		}
		/// <summary>
		/// Field 'TaxIncludeInPriceReserveInvoice'
		/// </summary>
		public bool TaxIncludeInPriceReserveInvoice
		{
			get { return m_TaxIncludeInPriceReserveInvoice.GetBoolean(); }
			set { m_TaxIncludeInPriceReserveInvoice.Value = value; }
		}
		/// <summary>
		/// Field 'ChecarICMSImpostoEstoque'
		/// </summary>
		public bool ChecarICMSImpostoEstoque
		{
			get { return m_ChecarICMSImpostoEstoque.GetBoolean(); }
			set { m_ChecarICMSImpostoEstoque.Value = value; }
		}
		/// <summary>
		/// Field 'PriceListPmc'
		/// </summary>
		public int PriceListPmc
		{
			// The getter reads through GetInt16 while the setter accepts any int. Keep assigned
			// values within -32768 to 32767; 40000, for example, lies outside that range.
			get { return m_PriceListPmc.GetInt16(); }
			set { m_PriceListPmc.Value = value; }
		}
		/// <summary>
		/// Field 'PriceListTransfPmc'
		/// </summary>
		public int PriceListTransfPmc
		{
			// As with PriceListPmc, the value is read through GetInt16. Assign only values that
			// fit 16 bits, from -32768 to 32767.
			get { return m_PriceListTransfPmc.GetInt16(); }
			set { m_PriceListTransfPmc.Value = value; }
		}
		/// <summary>
		/// Field 'Incoterms'
		/// </summary>
		public int Incoterms
		{
			// This is also read through GetInt16 although it is exposed as int. Keep values inside
			// -32768 to 32767.
			get { return m_Incoterms.GetInt16(); }
			set { m_Incoterms.Value = value; }
		}
		/// <summary>
		/// Field 'WhsCode'
		/// </summary>
		public string WhsCode
		{
			get { return m_WhsCode.GetString(); }
			set { m_WhsCode.Value = value; }
		}
		/// <summary>
		/// Field 'AntecipationItem'
		/// </summary>
		public int AntecipationItem
		{
			// Read through GetInt32, so the full int range is kept, unlike the GetInt16 fields
			// above.
			get { return m_AntecipationItem.GetInt32(); }
			set { m_AntecipationItem.Value = value; }
		}
		/// <summary>
		/// Field 'AntecipationItemFuture'
		/// </summary>
		public int AntecipationItemFuture
		{
			get { return m_AntecipationItemFuture.GetInt32(); }
			set { m_AntecipationItemFuture.Value = value; }
		}
		/// <summary>
		/// Field 'PrintContabCalcWhenTaxComp'
		/// </summary>
		public bool PrintContabCalcWhenTaxComp
		{
			get { return m_PrintContabCalcWhenTaxComp.GetBoolean(); }
			set { m_PrintContabCalcWhenTaxComp.Value = value; }
		}
		/// <summary>
		/// Field 'PrintBaseCalcWhenTaxComp'
		/// </summary>
		public bool PrintBaseCalcWhenTaxComp
		{
			get { return m_PrintBaseCalcWhenTaxComp.GetBoolean(); }
			set { m_PrintBaseCalcWhenTaxComp.Value = value; }
		}
		/// <summary>
		/// Field 'BaseCalcReceitaCaixa'
		/// </summary>
		public int BaseCalcReceitaCaixa
		{
			get { return m_BaseCalcReceitaCaixa.GetInt32(); }
			set { m_BaseCalcReceitaCaixa.Value = value; }
		}
		/// <summary>
		/// Field 'naoListarEntidadeBaseNaoLogada'
		/// </summary>
		public bool naoListarEntidadeBaseNaoLogada
		{
			// This is read through GetBool, while most flags here use GetBoolean. Keep the
			// accessor already in place when editing, since both are in use on this class.
			get { return m_naoListarEntidadeBaseNaoLogada.GetBool(); }
			set { m_naoListarEntidadeBaseNaoLogada.Value = value; }
		}
		/// <summary>
		/// Field 'CreditosNfAtivo'
		/// </summary>
		public bool CreditosNfAtivo
		{
			get { return m_CreditosNfAtivo.GetBoolean(); }
			set { m_CreditosNfAtivo.Value = value; }
		}
		/// <summary>
		/// Field 'ApurarCreditoEstimulo'
		/// </summary>
		public bool ApurarCreditoEstimulo
		{
			get { return m_ApurarCreditoEstimulo.GetBoolean(); }
			set { m_ApurarCreditoEstimulo.Value = value; }
		}
		/// <summary>
		/// Field 'MunicipioCodigoReceita'
		/// </summary>
		public string MunicipioCodigoReceita
		{
			get { return m_MunicipioCodigoReceita.GetString(); }
			set { m_MunicipioCodigoReceita.Value = value; }
		}
		/// <summary>
		/// Field 'MunicipioCodigoIBGE'
		/// </summary>
		public string MunicipioCodigoIBGE
		{
			get { return m_MunicipioCodigoIBGE.GetString(); }
			set { m_MunicipioCodigoIBGE.Value = value; }
		}
		/// <summary>
		/// Field 'NotPrintFooterDisc'
		/// </summary>
		public bool NotPrintFooterDisc
		{
			get { return m_NotPrintFooterDisc.GetBoolean(); }
			set { m_NotPrintFooterDisc.Value = value; }
		}
		/// <summary>
		/// Field 'GerarDimob'
		/// </summary>
		public bool GerarDimob
		{
			get { return m_GerarDimob.GetBool(); }
			set { m_GerarDimob.Value = value; }
		}
		/// <summary>
		/// Field 'FusoHorarioPersonalizado'
		/// </summary>
		public bool FusoHorarioPersonalizado
		{
			get { return m_FusoHorarioPersonalizado.GetBoolean(); }
			set { m_FusoHorarioPersonalizado.Value = value; }
		}
		/// <summary>
		/// Field 'FusoHorarioId'
		/// </summary>
		public string FusoHorarioId
		{
			get { return m_FusoHorarioId.GetString(); }
			set { m_FusoHorarioId.Value = value; }
		}
		/// <summary>
		/// Field 'FusoHorarioVerao'
		/// </summary>
		public bool FusoHorarioVerao
		{
			get { return m_FusoHorarioVerao.GetBoolean(); }
			set { m_FusoHorarioVerao.Value = value; }
		}
		/// <summary>
		/// Field 'CreditoEstimuloCoeficiente'
		/// </summary>
		public bool CreditoEstimuloCoeficiente
		{
			get { return m_CreditoEstimuloCoeficiente.GetBoolean(); }
			set { m_CreditoEstimuloCoeficiente.Value = value; }
		}
		/// <summary>
		/// Field 'OptanteConvenio11503'
		/// </summary>
		public bool OptanteConvenio11503
		{
			get { return m_OptanteConvenio11503.GetBoolean(); }
			set { m_OptanteConvenio11503.Value = value; }
		}
		/// <summary>
		/// Field 'TotalItemByQuantityAndUnitPrice'
		/// </summary>
		public bool TotalItemByQuantityAndUnitPrice
		{
			get { return m_TotalItemByQuantityAndUnitPrice.GetBoolean(); }
			set { m_TotalItemByQuantityAndUnitPrice.Value = value; }
		}
		/// <summary>
		/// Field 'ConsiderarNaturezaPorCst'
		/// </summary>
		public bool ConsiderarNaturezaPorCst
		{
			get { return m_ConsiderarNaturezaPorCst.GetBool(); }
			set { m_ConsiderarNaturezaPorCst.Value = value; }
		}
		/// <summary>
		/// Field 'GerarTagsCombustivel'
		/// </summary>
		public bool GerarTagsCombustivel
		{
			get { return m_GerarTagsCombustivel.GetBoolean(); }
			set { m_GerarTagsCombustivel.Value = value; }
		}
		/// <summary>
		/// Field 'DestacarDescontoLinhaEmissaoPropria'
		/// </summary>
		public bool DestacarDescontoLinhaEmissaoPropria
		{
			get { return m_DestacarDescontoLinhaEmissaoPropria.GetBoolean(); }
			set { m_DestacarDescontoLinhaEmissaoPropria.Value = value; }
		}
		/// <summary>
		/// Field 'DataHoraUsuarioLogado'
		/// </summary>
		public bool DataHoraUsuarioLogado
		{
			get { return m_DataHoraUsuarioLogado.GetBoolean(); }
			set { m_DataHoraUsuarioLogado.Value = value; }
		}
		/// <summary>
		/// Field 'TipoBaseCalculoCIAP'
		/// </summary>
		public int TipoBaseCalculoCIAP
		{
			get { return m_TipoBaseCalculoCIAP.GetInt32(); }
			set { m_TipoBaseCalculoCIAP.Value = value; }
		}
		/// <summary>
		/// Enum for Field 'TipoBaseCalculoCIAP'
		/// </summary>
		public MetodoBaseCalculoCiapEnum TipoBaseCalculoCIAPEnum
		{
			// The cast does not check the value against the enum. A stored 99 with no matching
			// member comes back as (MetodoBaseCalculoCiapEnum)99 rather than throwing.
			get { return (MetodoBaseCalculoCiapEnum) TipoBaseCalculoCIAP; }
			// Writes go through the TipoBaseCalculoCIAP setter, so this enum view and the int
			// property always share one stored value.
			set { TipoBaseCalculoCIAP = value.To<int>(); }
		}
		/// <summary>
		/// Field 'NaoTributarContribuicoesOperacaoNaoRealizada'
		/// </summary>
		public bool NaoTributarContribuicoesOperacaoNaoRealizada
		{
			get { return m_NaoTributarContribuicoesOperacaoNaoRealizada.GetBoolean(); }
			set { m_NaoTributarContribuicoesOperacaoNaoRealizada.Value = value; }
		}
		/// <summary>
		/// Field 'NaoTributarOperacaoNaoRealizadaICMSST'
		/// </summary>
		public bool NaoTributarOperacaoNaoRealizadaICMSST
		{
			get { return m_NaoTributarOperacaoNaoRealizadaICMSST.GetBoolean(); }
			set { m_NaoTributarOperacaoNaoRealizadaICMSST.Value = value; }
		}
		/// <summary>
		/// Field 'CodCaepf'
		/// </summary>
		public string CodCaepf
		{
			get { return m_CodCaepf.GetString(); }
			set { m_CodCaepf.Value = value; }
		}
		/// <summary>
		/// Field 'RessarcimentoCat42SomenteItemComCest'
		/// </summary>
		public bool RessarcimentoCat42SomenteItemComCest
		{
			get { return m_RessarcimentoCat42SomenteItemComCest.GetBoolean(); }
			set { m_RessarcimentoCat42SomenteItemComCest.Value = value; }
		}
		/// <summary>
		/// Field 'RessarcimentoADRCSTSomenteItemComCest'
		/// </summary>
		public bool RessarcimentoADRCSTSomenteItemComCest
		{
			get { return m_RessarcimentoADRCSTSomenteItemComCest.GetBoolean(); }
			set { m_RessarcimentoADRCSTSomenteItemComCest.Value = value; }
		}
		/// <summary>
		/// Field 'RessarcimentoADRCSTCDSomenteItemComCest'
		/// </summary>
		public bool RessarcimentoADRCSTCDSomenteItemComCest
		{
			get { return m_RessarcimentoADRCSTCDSomenteItemComCest.GetBoolean(); }
			set { m_RessarcimentoADRCSTCDSomenteItemComCest.Value = value; }
		}
		/// <summary>
		/// Field 'ConsiderarCodigoBacemDoSap'
		/// </summary>
		public bool ConsiderarCodigoBacemDoSap
		{
			get { return m_ConsiderarCodigoBacemDoSap.GetBoolean(); }
			set { m_ConsiderarCodigoBacemDoSap.Value = value; }
		}
		/// <summary>
		/// Field 'ControleDeEstoqueTerceirosPorNotaFiscal'
		/// </summary>
		public bool ControleDeEstoqueTerceirosPorNotaFiscal
		{
			get { return m_ControleDeEstoqueTerceirosPorNotaFiscal.GetBoolean(); }
			set { m_ControleDeEstoqueTerceirosPorNotaFiscal.Value = value; }
		}
		/// <summary>
		/// Field 'CreditoEstimuloFatorReducao'
		/// </summary>
		public bool CreditoEstimuloFatorReducao
		{
			get { return m_CreditoEstimuloFatorReducao.GetBoolean(); }
			set { m_CreditoEstimuloFatorReducao.Value = value; }
		}
		/// <summary>
		/// Field 'CreditoEstimuloAliqFatorReducao'
		/// </summary>
		public decimal CreditoEstimuloAliqFatorReducao
		{
			// A decimal is used for this rate, so assigned values are kept without binary
			// floating-point rounding at this level.
			get { return m_CreditoEstimuloAliqFatorReducao.GetDecimal(); }
			set { m_CreditoEstimuloAliqFatorReducao.Value = value; }
		}
		/// <summary>
		/// Field 'ConsiderarNomeEstrangeiroParaDescricaoDoItem'
		/// </summary>
		public bool ConsiderarNomeEstrangeiroParaDescricaoDoItem
		{
			get { return m_ConsiderarNomeEstrangeiroParaDescricaoDoItem.GetBool(); }
			set { m_ConsiderarNomeEstrangeiroParaDescricaoDoItem.Value = value; }
		}
		/// <summary>
		/// Field 'ServicoPrestPorCompetenciaContrib'
		/// </summary>
		public bool ServicoPrestPorCompetenciaContrib
		{
			get { return m_ServicoPrestPorCompetenciaContrib.GetBoolean(); }
			set { m_ServicoPrestPorCompetenciaContrib.Value = value; }
		}
		/// <summary>
		/// Field 'ConsiderarreferenciadosDocBase'
		/// </summary>
		public bool ConsiderarreferenciadosDocBase
		{
			get { return m_ConsiderarreferenciadosDocBase.GetBoolean(); }
			set { m_ConsiderarreferenciadosDocBase.Value = value; }
		}
		/// <summary>
		/// Field 'ConsiderarreferenciadosDocRef'
		/// </summary>
		public bool ConsiderarreferenciadosDocRef
		{
			get { return m_ConsiderarreferenciadosDocRef.GetBoolean(); }
			set { m_ConsiderarreferenciadosDocRef.Value = value; }
		}
		/// <summary>
		/// Field 'ApurarGIAFApuracaoICMS'
		/// </summary>
		public bool ApurarGIAFApuracaoICMS
		{
			get { return m_ApurarGIAFApuracaoICMS.GetBoolean(); }
			set { m_ApurarGIAFApuracaoICMS.Value = value; }
		}
		/// <summary>
		/// Field 'AliquotaGIAF1980'
		/// </summary>
		public int AliquotaGIAF1980
		{
			// This is a plain int. No range is enforced when it is set.
			get { return m_AliquotaGIAF1980.GetInt32(); }
			set { m_AliquotaGIAF1980.Value = value; }
		}
		/// <summary>
		/// Field 'EmpresaNaoContribuinteICMS'
		/// </summary>
		public bool EmpresaNaoContribuinteICMS
		{
			get { return m_EmpresaNaoContribuinteICMS.GetBoolean(); }
			set { m_EmpresaNaoContribuinteICMS.Value = value; }
		}
		/// <summary>
		/// Field 'CardCode'
		/// </summary>
		public string CardCode
		{
			get { return m_CardCode.GetString(); }
			set { m_CardCode.Value = value; }
		}
		/// <summary>
		/// Field 'CardName'
		/// </summary>
		public string CardName
		{
			get { return m_CardName.GetString(); }
			set { m_CardName.Value = value; }
		}
		/// <summary>
		/// Field 'Utilizacao'
		/// </summary>
		public int Utilizacao
		{
			// This is a plain int with no enum view. Any int value passes through unchecked.
			get { return m_Utilizacao.GetInt32(); }
			set { m_Utilizacao.Value = value; }
		}
		/// <summary>
		/// Field 'PrecoCustomizadoDCRE'
		/// </summary>
		public bool PrecoCustomizadoDCRE
		{
			get { return m_PrecoCustomizadoDCRE.GetBool(); }
			set { m_PrecoCustomizadoDCRE.Value = value; }
		}
		/// <summary>
		/// Field 'EditarValoresEncerramentoCIAP'
		/// </summary>
		public bool EditarValoresEncerramentoCIAP
		{
			get { return m_EditarValoresEncerramentoCIAP.GetBool(); }
			set { m_EditarValoresEncerramentoCIAP.Value = value; }
		}
		/// <summary>
		/// Field 'ConsiderarIcmsEfetivoDaLinha'
		/// </summary>
		public bool ConsiderarIcmsEfetivoDaLinha
		{
			get { return m_ConsiderarIcmsEfetivoDaLinha.GetBool(); }
			set { m_ConsiderarIcmsEfetivoDaLinha.Value = value; }
		}
		/// <summary>
		/// Field 'RessarcimentoCat42SomenteMovEstoque'
		/// </summary>
		public bool RessarcimentoCat42SomenteMovEstoque
		{
			get { return m_RessarcimentoCat42SomenteMovEstoque.GetBoolean(); }
			set { m_RessarcimentoCat42SomenteMovEstoque.Value = value; }
		}
		/// <summary>
		/// Field 'IndicadorAtividadeId'
		/// </summary>
		public int IndicadorAtividadeId
		{
			get { return m_IndicadorAtividadeId.GetInt32(); }
			set { m_IndicadorAtividadeId.Value = value; }
		}
		/// <summary>
		/// Field 'IncidenciaTributariaId'
		/// </summary>
		public int IncidenciaTributariaId
		{
			get { return m_IncidenciaTributariaId.GetInt32(); }
			set { m_IncidenciaTributariaId.Value = value; }
		}
		/// <summary>
		/// Field 'ApropriacaoCreditoId'
		/// </summary>
		public int ApropriacaoCreditoId
		{
			get { return m_ApropriacaoCreditoId.GetInt32(); }
			set { m_ApropriacaoCreditoId.Value = value; }
		}
		/// <summary>
		/// Field 'TipoContribuicaoId'
		/// </summary>
		public int TipoContribuicaoId
		{
			get { return m_TipoContribuicaoId.GetInt32(); }
			set { m_TipoContribuicaoId.Value = value; }
		}
		/// <summary>
		/// Field 'RegimeCumulativoId'
		/// </summary>
		public int RegimeCumulativoId
		{
			get { return m_RegimeCumulativoId.GetInt32(); }
			set { m_RegimeCumulativoId.Value = value; }
		}
		/// <summary>
		/// Field 'IndicadorComposicaoReceitaId'
		/// </summary>
		public int IndicadorComposicaoReceitaId
		{
			get { return m_IndicadorComposicaoReceitaId.GetInt32(); }
			set { m_IndicadorComposicaoReceitaId.Value = value; }
		}
		/// <summary>
		/// Field 'CodigoReceitaM205'
		/// </summary>
		public string CodigoReceitaM205
		{
			get { return m_CodigoReceitaM205.GetString(); }
			set { m_CodigoReceitaM205.Value = value; }
		}
		/// <summary>
		/// Field 'CodigoReceitaM605'
		/// </summary>
		public string CodigoReceitaM605
		{
			get { return m_CodigoReceitaM605.GetString(); }
			set { m_CodigoReceitaM605.Value = value; }
		}
		/// <summary>
		/// Field 'CodigoReceitaM205Cumulativa'
		/// </summary>
		public string CodigoReceitaM205Cumulativa
		{
			get { return m_CodigoReceitaM205Cumulativa.GetString(); }
			set { m_CodigoReceitaM205Cumulativa.Value = value; }
		}
		/// <summary>
		/// Field 'CodigoReceitaM605Cumulativa'
		/// </summary>
		public string CodigoReceitaM605Cumulativa
		{
			get { return m_CodigoReceitaM605Cumulativa.GetString(); }
			set { m_CodigoReceitaM605Cumulativa.Value = value; }
		}
		/// <summary>
		/// Field 'ConsiderarAliqPisCofinsEmValor'
		/// </summary>
		public bool ConsiderarAliqPisCofinsEmValor
		{
			get { return m_ConsiderarAliqPisCofinsEmValor.GetBoolean(); }
			set { m_ConsiderarAliqPisCofinsEmValor.Value = value; }
		}
		/// <summary>
		/// Field 'UsarDownloadAutomaticoEcf'
		/// </summary>
		public bool UsarDownloadAutomaticoEcf
		{
			get { return m_UsarDownloadAutomaticoEcf.GetBoolean(); }
			set { m_UsarDownloadAutomaticoEcf.Value = value; }
		}
		/// <summary>
		/// Field 'CodigoEmpresaEcf'
		/// </summary>
		public string CodigoEmpresaEcf
		{
			get { return m_CodigoEmpresaEcf.GetString(); }
			set { m_CodigoEmpresaEcf.Value = value; }
		}
		/// <summary>
		/// Field 'UsuarioEcf'
		/// </summary>
		public string UsuarioEcf
		{
			get { return m_UsuarioEcf.GetString(); }
			set { m_UsuarioEcf.Value = value; }
		}
		/// <summary>
		/// Field 'SenhaEcf'
		/// </summary>
		public string SenhaEcf
		{
			get { return m_SenhaEcf.GetString(); }
			set { m_SenhaEcf.Value = value; }
		}
		/// <summary>
		/// Field 'SituacaoEcf'
		/// </summary>
		public string SituacaoEcf
		{
			get { return m_SituacaoEcf.GetString(); }
			set { m_SituacaoEcf.Value = value; }
		}
		/// <summary>
		/// Field 'CaminhoDownloadEcf'
		/// </summary>
		public string CaminhoDownloadEcf
		{
			get { return m_CaminhoDownloadEcf.GetString(); }
			set { m_CaminhoDownloadEcf.Value = value; }
		}
		/// <summary>
		/// Field 'PeriodoPesquisaEcf'
		/// </summary>
		public int PeriodoPesquisaEcf
		{
			// This is an int count read through GetInt32. No range or sign check is applied here.
			get { return m_PeriodoPesquisaEcf.GetInt32(); }
			set { m_PeriodoPesquisaEcf.Value = value; }
		}
		/// <summary>
		/// Field 'DataInicioServicoEcf'
		/// </summary>
		public System.DateTime DataInicioServicoEcf
		{
			// Read through GetDateTime into a non-nullable DateTime. The property itself has no
			// way to report an absent date.
			get { return m_DataInicioServicoEcf.GetDateTime(); }
			set { m_DataInicioServicoEcf.Value = value; }
		}
		/// <summary>
		/// Field 'HoraServicoEcf'
		/// </summary>
		public string HoraServicoEcf
		{
			// The time of day is kept as a string, and no format is enforced on assignment.
			get { return m_HoraServicoEcf.GetString(); }
			set { m_HoraServicoEcf.Value = value; }
		}
		/// <summary>
		/// Field 'UltimaConsultaEcf'
		/// </summary>
		public System.DateTime UltimaConsultaEcf
		{
			// This is non-nullable like DataInicioServicoEcf, so every read yields a DateTime
			// value.
			get { return m_UltimaConsultaEcf.GetDateTime(); }
			set { m_UltimaConsultaEcf.Value = value; }
		}
		/// <summary>
		/// Field 'ConsiderarChaveAcessoTripleOne'
		/// </summary>
		public bool ConsiderarChaveAcessoTripleOne
		{
			get { return m_ConsiderarChaveAcessoTripleOne.GetBoolean(); }
			set { m_ConsiderarChaveAcessoTripleOne.Value = value; }
		}
		/// <summary>
		/// Field 'NaoConsiderarContasReceberRegimeCaixa'
		/// </summary>
		public bool NaoConsiderarContasReceberRegimeCaixa
		{
			get { return m_NaoConsiderarContasReceberRegimeCaixa.GetBoolean(); }
			set { m_NaoConsiderarContasReceberRegimeCaixa.Value = value; }
		}
		/// <summary>
		/// Field 'PrioridadeUsoCreditoId'
		/// </summary>
		public int PrioridadeUsoCreditoId
		{
			get { return m_PrioridadeUsoCreditoId.GetInt32(); }
			set { m_PrioridadeUsoCreditoId.Value = value; }
		}
		/// <summary>
		/// Enum for Field 'PrioridadeUsoCreditoId'
		/// </summary>
		public GaldeZa.DI.PisCofins.Settings.PrioridadeUsoCreditoEnum PrioridadeUsoCreditoEnum
		{
			// The cast does not check the value against PrioridadeUsoCreditoEnum. An id with no
			// matching member is returned as that raw number, not rejected.
			get { return (GaldeZa.DI.PisCofins.Settings.PrioridadeUsoCreditoEnum) PrioridadeUsoCreditoId; }
			// This stores through PrioridadeUsoCreditoId, so the int and enum properties never
			// disagree.
			set { PrioridadeUsoCreditoId = value.To<int>(); }
		}
		/// <summary>
		/// Field 'GerarObservacaoDocEmissaoPropria'
		/// </summary>
		public bool GerarObservacaoDocEmissaoPropria
		{
			get { return m_GerarObservacaoDocEmissaoPropria.GetBoolean(); }
			set { m_GerarObservacaoDocEmissaoPropria.Value = value; }
		}
		/// <summary>
		/// Field 'NaoConsiderarComoTributavelCSTComIcmsSt'
		/// </summary>
		public bool NaoConsiderarComoTributavelCSTComIcmsSt
		{
			get { return m_NaoConsiderarComoTributavelCSTComIcmsSt.GetBoolean(); }
			set { m_NaoConsiderarComoTributavelCSTComIcmsSt.Value = value; }
		}
		/// <summary>
		/// Field 'CodigoBarrasItemCustomizado'
		/// </summary>
		public bool CodigoBarrasItemCustomizado
		{
			get { return m_CodigoBarrasItemCustomizado.GetBool(); }
			set { m_CodigoBarrasItemCustomizado.Value = value; }
		}
		/// <summary>
		/// Field 'CampoCodigoBarrasItemCustomizado'
		/// </summary>
		public string CampoCodigoBarrasItemCustomizado
		{
			get { return m_CampoCodigoBarrasItemCustomizado.GetString(); }
			set { m_CampoCodigoBarrasItemCustomizado.Value = value; }
		}
		/// <summary>
		/// Field 'FiltrarDocMvPorDataDeSaida'
		/// </summary>
		public bool FiltrarDocMvPorDataDeSaida
		{
			get { return m_FiltrarDocMvPorDataDeSaida.GetBoolean(); }
			set { m_FiltrarDocMvPorDataDeSaida.Value = value; }
		}
		/// <summary>
		/// Field 'ConsiderarBaseCalculoPisCofinsEmValor'
		/// </summary>
		public bool ConsiderarBaseCalculoPisCofinsEmValor
		{
			get { return m_ConsiderarBaseCalculoPisCofinsEmValor.GetBoolean(); }
			set { m_ConsiderarBaseCalculoPisCofinsEmValor.Value = value; }
		}
		/// <summary>
		/// Field 'CampoBaseCalculoValorPISCOFINS'
		/// </summary>
		public string CampoBaseCalculoValorPISCOFINS
		{
			get { return m_CampoBaseCalculoValorPISCOFINS.GetString(); }
			set { m_CampoBaseCalculoValorPISCOFINS.Value = value; }
		}
		/// <summary>
		/// Field 'NaoGerarCreditoICMSZFM'
		/// </summary>
		public bool NaoGerarCreditoICMSZFM
		{
			get { return m_NaoGerarCreditoICMSZFM.GetBoolean(); }
			set { m_NaoGerarCreditoICMSZFM.Value = value; }
		}
		/// <summary>
		/// Field 'ApuracaoDIFALRegistroC101'
		/// </summary>
		public int ApuracaoDIFALRegistroC101
		{
			// This is a plain int with no enum wrapper, so any int value is accepted and returned
			// unchanged.
			get { return m_ApuracaoDIFALRegistroC101.GetInt32(); }
			set { m_ApuracaoDIFALRegistroC101.Value = value; }
		}
#region Custom code
		/// <summary>
		/// Gets or sets the image content.
		/// </summary>
		/// <value>The image file name.</value>
		public string ImageFileName { get; set; }

		/// <summary>
		/// Gets or sets the remove archive.
		/// </summary>
		/// <value>The remove archive.</value>
		public bool RemoveArchive { get; set; }

		/// <summary>
		/// Gets or sets a value indicating if the entitie is a products producer.
		/// </summary>
		public bool EhProdutorRural { get; set; }

		/// <summary>
		///	Gets or sets a value indicating if in entities registration the assistant 
		/// was defined instead of natural/legal person
		/// </summary>
		public bool CadastroPorAssistente { get; set; }

		#region ConfigEmail
		/// <summary>
		/// Gets or sets EnderecoSMTPEmail field
		/// </summary>
		public string EnderecoSMTPEmail { get { return m_EnderecoSMTPEmail.GetString(); } set { m_EnderecoSMTPEmail.Value = value; } }

		/// <summary>
		/// Gets or sets PortaSMTPEmail field
		/// </summary>
		public string PortaSMTPEmail { get { return m_PortaSMTPEmail.GetString(); } set { m_PortaSMTPEmail.Value = value; } }

		/// <summary>
		/// Gets or sets EmailSMTPEmail field
		/// </summary>
		public string EmailSMTPEmail { get { return m_EmailSMTPEmail.GetString(); } set { m_EmailSMTPEmail.Value = value; } }

		/// <summary>
		/// Gets or sets EnviarCopiaEmail field
		/// </summary>
		public string EnviarCopiaEmail { get { return m_EnviarCopiaEmail.GetString(); } set { m_EnviarCopiaEmail.Value = value; } }

		/// <summary>
		/// Gets or sets UsuarioEmail field
		/// </summary>
		public string UsuarioEmail { get { return m_UsuarioEmail.GetString(); } set { m_UsuarioEmail.Value = value; } }

		/// <summary>
		/// Gets or sets ApurarDifalUfEntrega field
		/// </summary>
		public bool ApurarDifalUfEntrega { get { return m_ApurarDifalUfEntrega.GetBoolean(); } set { m_ApurarDifalUfEntrega.Value = value; } }

		/// <summary>
		/// Gets or sets OrdenarItensAnaliseFiscalConformeNF field
		/// </summary>
		public bool OrdenarItensAnaliseFiscalConformeNF { get { return m_OrdenarItensAnaliseFiscalConformeNF.GetBoolean(); } set { m_OrdenarItensAnaliseFiscalConformeNF.Value = value; } }

		/// <summary>
		/// Encrypt or decrypt the password. Don't change to an autoproperty
		/// </summary>
		public string SenhaEmail
		{
			get
			{
				// The try wraps both the field read and the decryption, so a failure in either one
				// is swallowed.
				try
				{
					// The stored field holds encrypted text, so every read decrypts it again.
					// There is no cached plain value, and the decryption cost is paid on each
					// access.
					return _passwordEncryptator.DescriptografarSenha(m_SenhaEmail.GetString());
				}
				catch (Exception)
				{

					// Any exception inside the try block lands here and becomes an empty string.
					// That includes a failed decryption and a null _passwordEncryptator. Callers
					// therefore cannot tell an unreadable stored password from one that was never
					// set.
					return string.Empty;
				}

			}
			// Only the encrypted result of EncryptData is stored, which is why this cannot become
			// an auto-property: one would keep the plain value and skip both conversions. Unlike
			// the getter, this has no try/catch, so an encryption failure reaches the caller and
			// leaves the field unchanged.
			set { m_SenhaEmail.Value = _passwordEncryptator.EncryptData(value); }
		}
		#endregion ConfigEmail

		/// <summary>
		/// Gets or sets UsarTLSSSL field
		/// </summary>
		public bool UsarTLSSSL { get { return m_UsarTLSSSL.GetBoolean(); } set { m_UsarTLSSSL.Value = value; } }

		/// <summary>
		/// Gets or sets ProcessamentoSimultaneoEntidades field
		/// </summary>
		public bool ProcessamentoSimultaneoEntidades { get { return m_ProcessamentoSimultaneoEntidades.GetBool(); } set { m_ProcessamentoSimultaneoEntidades.Value = value; } }

		/// <summary>
		/// Gets or sets AgruparRegistroD600 field
		/// </summary>
		public int AgruparRegistroD600 { get { return m_AgruparRegistroD600.GetInt32(); } set { m_AgruparRegistroD600.Value = value; } }

		/// <summary>
		/// Gets or sets UsarCalroTroNaFCI field
		/// </summary>
		public bool UsarCalroTroNaFCI { get { return m_UsarCalroTroNaFCI.GetBoolean(); } set { m_UsarCalroTroNaFCI.Value = value; } }

		/// <summary>
		/// Gets or sets ConsiderarIcmsMonofasico field
		/// </summary>
		public bool ConsiderarIcmsMonofasico { get { return m_ConsiderarIcmsMonofasico.GetBoolean(); } set { m_ConsiderarIcmsMonofasico.Value = value; } }

		/// <summary>
		/// Gets or sets CampoBcIcmsMonofasico field
		/// </summary>
		public string CampoBcIcmsMonofasico { get { return m_CampoBcIcmsMonofasico.GetString(); } set { m_CampoBcIcmsMonofasico.Value = value; } }

		/// <summary>
		/// Gets or sets CampoAliquotaIcmsMonofasico field
		/// </summary>
		public string CampoAliquotaIcmsMonofasico { get { return m_CampoAliquotaIcmsMonofasico.GetString(); } set { m_CampoAliquotaIcmsMonofasico.Value = value; } }

		/// <summary>
		/// Gets or sets Sigla field
		/// </summary>
		public string Sigla { get { return m_Sigla.GetString(); } set { m_Sigla.Value = value; } }

		/// <summary>
		/// Gets or sets GerarCamposDECRED field
		/// </summary>
		public bool GerarCamposDECRED { get { return m_GerarCamposDECRED.GetBool(); } set { m_GerarCamposDECRED.Value = value; } }

		/// <summary>
		/// Gets or sets NaoExecutarGeracaoDosBlocosEmParalelo field
		/// </summary>
		public bool NaoExecutarGeracaoDosBlocosEmParalelo { get { return m_NaoExecutarGeracaoDosBlocosEmParalelo.GetBool(); } set { m_NaoExecutarGeracaoDosBlocosEmParalelo.Value = value; } }

		/// <summary>
		/// Gets or sets BloquearDocPorPeriodo field
		/// </summary>
		public bool BloquearDocPorPeriodo { get { return m_BloquearDocPorPeriodo.GetBool(); } set { m_BloquearDocPorPeriodo.Value = value; } }
		/// <summary>
		/// Enum for Field 'AgruparRegistroD600'
		/// </summary>
		public GaldeZa.DI.PisCofins.Settings.AgruparRegistroD600Enum AgruparRegistroD600Enum
		{
			// The cast does not check the value against AgruparRegistroD600Enum. A stored value
			// with no defined member comes back as its raw number.
			get { return (GaldeZa.DI.PisCofins.Settings.AgruparRegistroD600Enum)AgruparRegistroD600; }
			// This writes through AgruparRegistroD600, keeping the int and enum views on the same
			// stored value.
			set { AgruparRegistroD600 = value.To<int>(); }
		}

		/// <summary>
		/// Campo que trabalha a quantidade do item na unidade tributada do IPI
		/// </summary>
		public string CampoQtUnPadraoTribIpi { get { return m_CampoQtUnPadraoTribIpi.GetString(); } set { m_CampoQtUnPadraoTribIpi.Value = value; } }

		/// <summary>
		/// Campo que trabalha o valor unitário da unidade tributada do IPI
		/// </summary>
		public string CampoValorUnTribIpi { get { return m_CampoValorUnTribIpi.GetString(); } set { m_CampoValorUnTribIpi.Value = value; } }

		/// <summary>
		/// Gets or sets DestacarValorDesoneracaoComGratuitoHabilitado field
		/// </summary>
		public bool DestacarValorDesoneracaoComGratuitoHabilitado { get { return m_DestacarValorDesoneracaoComGratuitoHabilitado.GetBool(); } set { m_DestacarValorDesoneracaoComGratuitoHabilitado.Value = value; } }

		/// <summary>
		/// Desconsiderar entrada de Insumos de empresa de outro estado para Estorno de ICMS dos Insumos
		/// </summary>
		public bool DesconsiderarEntradaInterestadual4EstCreditoICMSLei5005 { get { return m_DesconsiderarEntradaInterestadual4EstCreditoICMSLei5005.GetBool(); } set { m_DesconsiderarEntradaInterestadual4EstCreditoICMSLei5005.Value = value; } }

		/// <summary>
		/// Gets or sets LevarObservacaoCreditoIcmsProdutorRural field
		/// </summary>
		public bool LevarObservacaoCreditoIcmsProdutorRural { get { return m_LevarObservacaoCreditoIcmsProdutorRural.GetBool(); } set { m_LevarObservacaoCreditoIcmsProdutorRural.Value = value; } }

		/// <summary>
		/// Gets or sets NaoDestacarNotasCanceladasC100Contribuicoes field
		/// </summary>
		public bool NaoDestacarNotasCanceladasC100Contribuicoes { get { return m_NaoDestacarNotasCanceladasC100Contribuicoes.GetBool(); } set { m_NaoDestacarNotasCanceladasC100Contribuicoes.Value = value; } }

		/// <summary>
		/// Gets or sets ConsiderarNotasCanceladasForaPeriodo field
		/// </summary>
		public bool ConsiderarNotasCanceladasForaPeriodo { get { return m_ConsiderarNotasCanceladasForaPeriodo.GetBool(); } set { m_ConsiderarNotasCanceladasForaPeriodo.Value = value; } }

		/// <summary>
		/// Gets or sets BuscarPelaDataCompetencia field
		/// </summary>
		public bool BuscarPelaDataCompetencia { get { return m_BuscarPelaDataCompetencia.GetBool(); } set { m_BuscarPelaDataCompetencia.Value = value; } }

		/// <summary>
		/// Gets or sets UtilizarINSSReinfEvento2060 field
		/// </summary>
		public bool UtilizarINSSReinfEvento2060 { get { return m_UtilizarINSSReinfEvento2060.GetBool(); } set { m_UtilizarINSSReinfEvento2060.Value = value; } }

		/// <summary>
		/// Gets or sets PreencherNosRegistros4010e4020Scp field
		/// </summary>
		public bool PreencherNosRegistros4010e4020Scp { get { return m_PreencherNosRegistros4010e4020Scp.GetBool(); } set { m_PreencherNosRegistros4010e4020Scp.Value = value; } }

		/// <summary>
		/// Gets or sets ConsiderarTipoMatFonteProdPorItem field
		/// </summary>
		public bool ConsiderarTipoMatFonteProdPorItem { get { return m_ConsiderarTipoMatFonteProdPorItem.GetBool(); } set { m_ConsiderarTipoMatFonteProdPorItem.Value = value; } }

		/// <summary>
		/// Gets or sets ConsiderarReinfValorBaseIREvento4010 field
		/// </summary>
		public bool ConsiderarReinfValorBaseIREvento4010 { get { return m_ConsiderarReinfValorBaseIREvento4010.GetBool(); } set { m_ConsiderarReinfValorBaseIREvento4010.Value = value; } }

		/// <summary>
		/// Gets or sets NaturezaJuridicaREINF field
		/// </summary>
		public int NaturezaJuridicaREINF { get { return m_NaturezaJuridicaREINF.GetInt32(); } set { m_NaturezaJuridicaREINF.Value = value; } }

		/// <summary>
		/// Gets or sets Gerar0221DosItensComercializadosQueCompoemEstruturaDoProduto field
		/// </summary>
		public bool Gerar0221DosItensComercializadosQueCompoemEstruturaDoProduto { get { return m_Gerar0221DosItensComercializadosQueCompoemEstruturaDoProduto.GetBool(); } set { m_Gerar0221DosItensComercializadosQueCompoemEstruturaDoProduto.Value = value; } }

		/// <summary>
		/// Gets or sets NaoAlimentarBaseAliqValorC197DifCompra field
		/// </summary>
		public bool NaoAlimentarBaseAliqValorC197DifCompra { get { return m_NaoAlimentarBaseAliqValorC197DifCompra.GetBool(); } set { m_NaoAlimentarBaseAliqValorC197DifCompra.Value = value; } }

		/// <summary>
		/// Gets or sets GerarK120K125DocReferenciados field
		/// </summary>
		public bool GerarK120K125DocReferenciados { get { return m_GerarK120K125DocReferenciados.GetBool(); } set { m_GerarK120K125DocReferenciados.Value = value; } }

		/// <summary>
		/// Gets or sets LevarEmOperacoesInternasValoresBaseIcmsBaseStCst60 field
		/// </summary>
		public bool LevarEmOperacoesInternasValoresBaseIcmsBaseStCst60 { get { return m_LevarEmOperacoesInternasValoresBaseIcmsBaseStCst60.GetBool(); } set { m_LevarEmOperacoesInternasValoresBaseIcmsBaseStCst60.Value = value; } }

		/// <summary>
		/// Gets or sets ConsiderarTipoCTe field
		/// </summary>
		public bool ConsiderarTipoCTe { get { return m_ConsiderarTipoCTe.GetBool(); } set { m_ConsiderarTipoCTe.Value = value; } }

		/// <summary>
		/// Gets or sets NaoReduzirBaseCalculoDiferimentoICMS field
		/// </summary>
		public bool NaoReduzirBaseCalculoDiferimentoICMS { get { return m_NaoReduzirBaseCalculoDiferimentoICMS.GetBool(); } set { m_NaoReduzirBaseCalculoDiferimentoICMS.Value = value; } }

		/// <summary>
		/// Gets or sets CampoTipoCTe field
		/// </summary>
		public string CampoTipoCTe { get { return m_CampoTipoCTe.GetString(); } set { m_CampoTipoCTe.Value = value; } }
		/// <summary>
		/// Gets or sets ConsiderarDocumentosComCstNaoGeradoresDeCredito field
		/// </summary>
		public bool ConsiderarDocumentosComCstNaoGeradoresDeCredito { get { return m_ConsiderarDocumentosComCstNaoGeradoresDeCredito.GetBool(); } set { m_ConsiderarDocumentosComCstNaoGeradoresDeCredito.Value = value; } }

		/// <summary>
		/// Gets or sets ZerarValorTransferenciaICMS field
		/// </summary>
		public bool ZerarValorTransferenciaICMS { get { return m_ZerarValorTransferenciaICMS.GetBool(); } set { m_ZerarValorTransferenciaICMS.Value = value; } }

		/// <summary>
		/// Gets or sets C116ConsiderarDocumentosBases field
		/// </summary>
		public bool C116ConsiderarDocumentosBases { get { return m_C116ConsiderarDocumentosBases.GetBool(); } set { m_C116ConsiderarDocumentosBases.Value = value; } }

		/// <summary>
		/// Gets or sets C116ConsiderarReferenciaNF field
		/// </summary>
		public bool C116ConsiderarReferenciaNF { get { return m_C116ConsiderarReferenciaNF.GetBool(); } set { m_C116ConsiderarReferenciaNF.Value = value; } }

		/// <summary>
		/// Gets or sets RegimeCaixaConsiderarLCMeInformarNaDataPagamento field
		/// </summary>
		public bool RegimeCaixaConsiderarLCMeInformarNaDataPagamento { get { return m_RegimeCaixaConsiderarLCMeInformarNaDataPagamento.GetBool(); } set { m_RegimeCaixaConsiderarLCMeInformarNaDataPagamento.Value = value; } }

		/// <summary>
		/// Gets or sets CalcularFTISaidasTributadas field
		/// </summary>
		public bool CalcularFTISaidasTributadas { get { return m_CalcularFTISaidasTributadas.GetBool(); } set { m_CalcularFTISaidasTributadas.Value = value; } }

		/// <summary>
		/// Gets or sets AplicarCreditoSaidasInterestaduais field
		/// </summary>
		public bool AplicarCreditoSaidasInterestaduais { get { return m_AplicarCreditoSaidasInterestaduais.GetBool(); } set { m_AplicarCreditoSaidasInterestaduais.Value = value; } }

		/// <summary>
		/// Gets or sets ConsiderarNaLCDPRDocumentoEntregaFuturaConformeDataPgto field
		/// </summary>
		public bool ConsiderarNaLCDPRDocumentoEntregaFuturaConformeDataPgto { get { return m_ConsiderarNaLCDPRDocumentoEntregaFuturaConformeDataPgto.GetBool(); } set { m_ConsiderarNaLCDPRDocumentoEntregaFuturaConformeDataPgto.Value = value; } }

		/// <summary>
		/// Gets or sets CodEnquadrLegalDevolucaoCAT42MovFiscal field
		/// </summary>
		public bool CodEnquadrLegalDevolucaoCAT42MovFiscal { get { return m_CodEnquadrLegalDevolucaoCAT42MovFiscal.GetBool(); } set { m_CodEnquadrLegalDevolucaoCAT42MovFiscal.Value = value; } }
#endregion
	}
}
#pragma warning restore 1591

#endregion
